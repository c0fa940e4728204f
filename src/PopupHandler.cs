/*
 * Base popup behaviour whose SetAnimFinished passes animation completion to the static
 * PopupController.comp instance.
 */
using UnityEngine;

public class PopupHandler : MonoBehaviour
{

	void Start ()
	{
	}
	
	void Update ()
	{
	}

	/// <summary>
	/// Empty by default, so only an override does anything here.
	/// </summary>
	public virtual void Setup(PopupController.WhichPopup whichPopup, bool comingOn)
	{
	}

	public void SetAnimFinished()
	{
		PopupController.comp.SetAnimFinished();
	}
}
