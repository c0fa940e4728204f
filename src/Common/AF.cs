using System.Collections.Generic;
using UnityEngine;

namespace Common
{
	public class AF : MonoBehaviour
	{
		#region Classes

		[System.Serializable]
		private class Credentials
		{
			[Header("Dev key (found under SDK Integration in dashboard)")]
			public string key = string.Empty;

			[Header("App store id (iOS) / Package name (Android)")]
			public string id = string.Empty;
		}

		#endregion

		#region Inspector Variables

		[SerializeField] private Credentials iOS;

		[SerializeField] private Credentials amazon;

		[SerializeField] private Credentials google;

		#endregion

		#region Non-Inspector Variables

		private Dictionary<string, string> dic;

		#endregion

		#region Properties

		public static AF Instance { get; private set; }

		public bool IsInitialised { get; private set; }

		public string Key
		{
			get { return this.google.key; }
		}

		#endregion

		#region Messages

		private void Awake()
		{
			AF.Instance = this;
			this.dic = new Dictionary<string, string>();
			this.IsInitialised = false;
		}

		#endregion

		#region AF

		public void Init(bool isDebug, bool isSandbox)
		{
			AppsFlyer.init(google.key);
			AppsFlyer.setAppID(google.id);
			AppsFlyer.setIsDebug(isDebug);
			AppsFlyer.createValidateInAppListener("AppsFlyerTrackerCallbacks", "onInAppBillingSuccess",
				"onInAppBillingFailure");
			this.IsInitialised = true;
		}

		public void ValidateReceipt(string product, string purchaseData, string signature, string price, string currency,
			Dictionary<string, string> parameters)
		{
			if (this.IsInitialised)
			{
				AppsFlyer.validateReceipt(AndroidUtils.licenseKey, purchaseData, signature, price, currency, parameters);
			}
		}

		private void onInAppBillingSuccess()
		{
			Debug.Log("AW OUT Appsflyer validation success");
		}

		private void onInAppBillingFailure()
		{
			Debug.Log("AW OUT Appsflyer validation failure");
		}

		public void TrackRichEvent(string name, Dictionary<string, string> parameters)
		{
			if (this.IsInitialised)
			{
				if (parameters == null)
				{
					this.dic.Clear();
					parameters = dic;
				}
				else if (parameters.Count > 0)
				{
#if UNITY_EDITOR || DEVELOPMENT_BUILD
				this.DumpDic(parameters);
#endif
				}

				AppsFlyer.trackRichEvent(name, parameters);
			}
		}

		[System.Diagnostics.Conditional("UNITY_EDITOR")]
		[System.Diagnostics.Conditional("DEVELOPMENT_BUILD")]
		private void DumpDic(Dictionary<string, string> dic)
		{
			Prime31.Utils.logObject(dic);
		}

		public void TrackRichEvent(string name, params object[] parameters)
		{
			if (this.IsInitialised)
			{
				int n = parameters == null ? 0 : parameters.Length / 2;
				if (n == 0)
				{
					this.dic.Clear();
					this.TrackRichEvent(name, this.dic);
				}
				else
				{
					this.dic.Clear();
					for (int i = 0; i < n; i++)
					{
						object key = parameters[i * 2];
						object value = parameters[i * 2 + 1];
						this.dic.Add(key as string, value.ToString());
					}

					this.TrackRichEvent(name, this.dic);
				}
			}
		}

		#endregion
	}
}
