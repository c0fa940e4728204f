using System;
using UnityEngine;
using Toolbox;

namespace Common
{
	public class AL : MonoBehaviour
	{
		#region Enums

		public enum BannerPosition
		{
			Top,
			Bottom,
		}

		#endregion

		#region Classes

		[Serializable]
		public class EditorBehaviour
		{
			public bool loadBannerSuccess = true;

			public int loadBannerFramesDelay = 100;

			public bool rewardedVideoCompleted = true;
		}

		[Serializable]
		public class Settings
		{
			public bool disabled;

			public bool debugLogging = true;
		}

		#endregion

		#region Inspector Variables

		[SerializeField] private EditorBehaviour editorBehaviour;

		[SerializeField] private Settings editor;

		[SerializeField] private Settings iOS;

		[SerializeField] private Settings google;

		[SerializeField] private Settings amazon;

		#endregion

		#region Non-Inspector Variables

		#region Actions

		private Action<bool> loadAndShowBannerAction;

		private Action showInterstitialAction;

		private Action<bool> showRewardedVideoAction;

		private bool rewardedVideoClosedEarly;

		#endregion

		#region Constants

		private const float LoadFailWaitTime = 30f;

		#endregion

		#endregion

		#region Events

		/// <summary>
		/// Called when [banner loaded event].
		/// </summary>
		public static event Action OnBannerLoadedEvent;

		/// <summary>
		/// Called when [interstitial loaded event].
		/// </summary>
		public static event Action OnInterstitialLoadedEvent;

		/// <summary>
		/// Called when [rewarded video loaded event].
		/// </summary>
		public static event Action OnRewardedVideoLoadedEvent;

		#endregion

		#region Properties

		public static AL Instance { get; private set; }

		public bool IsLoadingBanner { get; private set; }

		public bool IsShowingBanner { get; private set; }

		public bool IsShowingInterstitial { get; private set; }

		public bool IsShowingRewardedVideo { get; private set; }

		public bool IsShowingInterstitialOrRewardedVideo
		{
			get { return this.IsShowingInterstitial || this.IsShowingRewardedVideo; }
		}

		public bool IsDummy
		{
			get { return this.settings == null; }
		}

		public Settings settings { get; private set; }

		#endregion

		#region Startup

		private void Awake()
		{
			AL.Instance = this;
			this.settings = null;
			if (!this.google.disabled)
			{
				this.settings = this.google;
			}

			this.IsShowingInterstitial = false;
			this.IsShowingRewardedVideo = false;
		}

		private void Start()
		{
			if (this.IsDummy) return;

			// Initialize AppLovin SDK
			AppLovin.SetSdkKey( "YOUR_APPLOVIN_SDK_KEY" );
			AppLovin.SetVerboseLoggingOn( "false" );
			AppLovin.SetUnityAdListener( name );
			AppLovin.SetMuted( "false" );
			AppLovin.InitializeSdk();

#if UNITY_EDITOR
#else
				// Preload interstitial/rewarded-interstitial
			AppLovin.PreloadInterstitial();
			AppLovin.LoadRewardedInterstitial();
#endif
		}

		#endregion

		#region Ads

		#region Banners

		public bool LoadAndShowBanner(BannerPosition bannerPosition, Action<bool> onCompletionAction)
		{
			if (this.IsDummy) return false;
			if (this.IsLoadingBanner) return false;
			if (this.IsShowingBanner) return false;

			this.LOAD_AND_SHOW_BANNER_BEGIN(bannerPosition, onCompletionAction);
#if UNITY_EDITOR
#else
			float x = -10000;
			float y = (bannerPosition == BannerPosition.Top ? -40000 : -50000);

			AppLovin.ShowAd(x, y);
#endif
			return true;
		}

		public bool RemoveBanner()
		{
			if (this.IsDummy) return false;
			if (!this.IsShowingBanner) return false;

			this.REMOVE_BANNER();
#if UNITY_EDITOR
#else
			AppLovin.HideAd();
#endif
			return true;
		}

		#endregion

		#region Interstitials

		public bool IsInterstitialLoaded()
		{
			if (this.IsDummy) return false;
			return AppLovin.HasPreloadedInterstitial();
		}

		public bool ShowInterstitial(Action onCompletionAction)
		{
			return this.ShowInterstitial(null, onCompletionAction);
		}

		public bool ShowInterstitial(string placement, Action onCompletionAction)
		{
			if (this.IsDummy) return false;
			if (this.IsShowingInterstitialOrRewardedVideo) return false;
			if (!this.IsInterstitialLoaded()) return false;

			this.SHOW_INTERSTITIAL_BEGIN(placement, onCompletionAction);
#if UNITY_EDITOR
#else
			if (placement == null)
			{
				AppLovin.ShowInterstitial();
			}
			else
			{
				AppLovin.ShowInterstitial(placement);
			}
#endif
			return true;
		}

		#endregion

		#region Rewarded Videos

		public bool IsRewardedVideoLoaded()
		{
			if (this.IsDummy) return false;
			return AppLovin.IsIncentInterstitialReady();
		}

		public bool ShowRewardedVideo(Action<bool> onCompletionAction)
		{
			return this.ShowRewardedVideo(null, onCompletionAction);
		}

		public bool ShowRewardedVideo(string placement, Action<bool> onCompletionAction)
		{
			if (this.IsDummy) return false;
			if (this.IsShowingInterstitialOrRewardedVideo) return false;
			if (!this.IsRewardedVideoLoaded()) return false;

			this.SHOW_REWARDED_VIDEO_BEGIN(placement, onCompletionAction);
#if UNITY_EDITOR
#else
			if (placement == null)
			{
				AppLovin.ShowRewardedInterstitial();
			}
			else
			{
				AppLovin.ShowRewardedInterstitial(placement);
			}
#endif
			return true;
		}

		#endregion

		#endregion

		#region Unity Listener

		// This is a special method that will be called from the AppLovin Unity plugin when events in the SDK occur
		private void onAppLovinEventReceived(string e)
		{
			// Banners
			if (e.Contains("DISPLAYEDBANNER"))
			{
				if (this.IsLoadingBanner)
				{
					if (OnBannerLoadedEvent != null) OnBannerLoadedEvent();
					this.LOAD_AND_SHOW_BANNER_END(true);
				}
			}

			if (e.Contains("LOADBANNERFAILED"))
			{
				if (this.IsLoadingBanner) this.LOAD_AND_SHOW_BANNER_END(false);
			}

			if (e.Contains("DISPLAYFAILED"))
			{
				if (this.IsLoadingBanner) this.LOAD_AND_SHOW_BANNER_END(false);
			}

			// Interstitials
			if (e.Contains("LOADEDINTER"))
			{
				if (OnInterstitialLoadedEvent != null) OnInterstitialLoadedEvent();
			}
			else if (e.Contains("LOADINTERFAILED"))
			{
				StartCoroutine(Coroutines.WaitForSecondsThenDoAction(LoadFailWaitTime, () =>
					{
						AppLovin.PreloadInterstitial();
					},
					() =>
					{
						return Time.unscaledDeltaTime;
					}
				));
			}

			if (e.Contains("HIDDENINTER"))
			{
				// An ad was shown and closed - Preloading next ad
				this.SHOW_INTERSTITIAL_END();
				AppLovin.PreloadInterstitial();
			}

			// Rewarded Videos
			if (e.Contains("LOADEDREWARDED"))
			{
				if (OnRewardedVideoLoadedEvent != null) OnRewardedVideoLoadedEvent();
			}
			else if (e.Contains("LOADREWARDEDFAILED"))
			{
				StartCoroutine(Coroutines.WaitForSecondsThenDoAction(LoadFailWaitTime, () =>
					{
						AppLovin.LoadRewardedInterstitial();
					},
					() =>
					{
						return Time.unscaledDeltaTime;
					}
				));
			}

			if (e.Contains("USERCLOSEDEARLY"))
			{
				this.rewardedVideoClosedEarly = true;
			}

			if (e.Contains("HIDDENREWARDED"))
			{
				// A rewarded ad was shown and closed - Preloading next ad
				this.SHOW_REWARDED_VIDEO_END(!this.rewardedVideoClosedEarly);
				AppLovin.LoadRewardedInterstitial();
			}
		}

		#endregion

		#region Implementation

		#region Banners

		protected void LOAD_AND_SHOW_BANNER_BEGIN(AL.BannerPosition position, Action<bool> action)
		{
			if (this.settings.debugLogging)
			{
			}

			this.loadAndShowBannerAction = action;
			this.IsLoadingBanner = true;
		}

		protected void LOAD_AND_SHOW_BANNER_END(bool success)
		{
			if (this.settings.debugLogging)
			{
			}

			this.IsLoadingBanner = false;
			this.IsShowingBanner = success;
			if (this.loadAndShowBannerAction != null) this.loadAndShowBannerAction(success);
		}

		protected void REMOVE_BANNER()
		{
			if (this.settings.debugLogging)
			{
			}

			this.IsShowingBanner = false;
		}

		#endregion

		#region Interstitials

		protected void SHOW_INTERSTITIAL_BEGIN(string placement, Action action)
		{
			if (this.settings.debugLogging)
			{
			}

			this.showInterstitialAction = action;
			this.IsShowingInterstitial = true;
		}

		protected void SHOW_INTERSTITIAL_END()
		{
			if (this.settings.debugLogging)
			{
			}

			this.IsShowingInterstitial = false;
			if (this.showInterstitialAction != null) this.showInterstitialAction();
		}

		#endregion

		#region Rewarded Videos

		protected void SHOW_REWARDED_VIDEO_BEGIN(string placement, Action<bool> action)
		{
			if (this.settings.debugLogging)
			{
			}

			this.showRewardedVideoAction = action;
			this.rewardedVideoClosedEarly = false;
			this.IsShowingRewardedVideo = true;
		}

		protected void SHOW_REWARDED_VIDEO_END(bool completed)
		{
			if (this.settings.debugLogging)
			{
			}

			this.IsShowingRewardedVideo = false;
			if (this.showRewardedVideoAction != null) this.showRewardedVideoAction(completed);
		}

		#endregion

		#endregion
	}
}
