/*
 * Keeps Tapjoy placements loaded: once TJManager.system exists, is not a dummy and has
 * initialised, an endless coroutine walks the placement list, requests any placement that is not
 * yet available and pauses after each one. A successful request raises onPlacementAvailable with
 * the placement name.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class TapjoyAssistant : MonoBehaviour
{
	[Serializable]
	public class Placement
	{
		[Tooltip("Name of placement as set up in Tapjoy dashboard")]
		public string name;
		[Tooltip("Maximum number of requests (set to 0 for unlimited")]
		public int maxRequests;
		/// <summary>
		/// Not serialised, so the counts restart from zero on each run.
		/// </summary>
		[NonSerialized] public int requestCount;
		public bool enabled = true;
		[Tooltip("Time to wait after request success")]
		public float successWait = 1f;
		[Tooltip("Time to wait after request failure")]
		public float failWait = 30f;
	}

	[SerializeField] public List<Placement> placements;

	public static TapjoyAssistant instance { get; private set; }
	public static event Action<string> onPlacementAvailable;
	
	void Awake()
	{
		instance = this;
	}
	
	void Start()
	{
		StartCoroutine(StartCR());
	}
	
	IEnumerator StartCR()
	{
		while (!TJManager.system)
		{
			yield return null;
		}
		
		if (TJManager.system.isDummy)
		{
			yield break;
		}
		
		while (!TJManager.system.isInitialised)
		{
			yield return null;
		}

		StartCoroutine(PlacementCR());
		
		yield return null;
	}

	public void AddPlacement(string name, int maxRequests = 0, float successWait = 1f, float failWait = 60f)
	{
		Placement placement = new Placement();
		placement.name = name;
		placement.maxRequests = maxRequests;
		placement.successWait = successWait;
		placement.failWait = failWait;

		placements.Add(placement);
	}

	IEnumerator PlacementCR()
	{
		while (true)
		{
			for (int i = 0 ; i < placements.Count ; i++)
			{
				Placement placement = placements[i];

				float successWait = placement.successWait;
				float failWait = placement.failWait;
				float wait = 1f;

				// A maxRequests of 0 never disables the placement; e.g. with 3, the fourth pass
				// finds requestCount equal to 3 and turns the placement off for good.
				if (placement.maxRequests > 0 && placement.requestCount == placement.maxRequests && placement.enabled)
				{
					placement.enabled = false;
				}

				if (!placement.enabled)
				{
					continue;
				}	

				if (!TJManager.system.IsPlacementAvailable(placement.name))
				{
					placement.requestCount++;

                    TJManager.system.RequestPlacement(placement.name, (success, p) =>
                        {
                            // Runs when the request reports back; the chosen wait is used after
                            // the polling loop below ends.
                            wait = success ? successWait : failWait;

                            if (success && onPlacementAvailable != null)
                            {
                                onPlacementAvailable(placement.name);
                            }
                        }
                    );

					while (TJManager.system.isRequestingPlacement)
					{
						yield return null;
					}
				}
	
				// Placements are handled one after another, so a failWait of 30 holds up every
				// later placement for 30 seconds; a placement that is already available waits the
				// default 1 second.
				yield return new WaitForSeconds(wait);
			}

			yield return null;
		}

	}
}
