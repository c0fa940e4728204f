/*
 * Wraps AdMob banner and interstitial calls on Android behind a singleton MonoBehaviour. Awake
 * uses the google settings unless they are disabled; otherwise settings stays null, the component
 * is a dummy, and every public ad call returns false. Each public call checks the state flags,
 * calls a BEGIN helper that stores the caller's callback and sets a flag, subscribes handlers to
 * AdMobAndroidManager events, and then makes the SDK request. When a handler fires, it
 * unsubscribes itself and calls the matching END helper, which clears the flag and invokes the
 * stored callback. ShowInterstitial succeeds only once the SDK reports an interstitial ready, for
 * example after LoadInterstitial completes.
 */
using System;
using System.Collections.Generic;
using Prime31;
using UnityEngine;

namespace Common
{
	public class AM : MonoBehaviour
	{
		#region Sub-Classes

		[Serializable]
		public class EditorBehaviour
		{
			public bool loadBannerSuccess = true;

			public int loadBannerFramesDelay = 100;

			public bool loadInterstitialSuccess = true;

			public int loadInterstitialFramesDelay = 100;
		}

		[Serializable]
		public class TestDevice
		{
			[Tooltip("Name is for information only. It is not used.")]
			public string name;

			public string id;
		}

		[Serializable]
		public class Settings
		{
			public bool disabled;

			public string bannerId;

			public string interstitialId;

			public List<TestDevice> testDevices;

			public bool debugLogging = true;
		}

		public enum BannerPosition
		{
			Top,
			Bottom,
		}

		#endregion

		public EditorBehaviour editorBehaviour;

		public Settings editor;

		public Settings iOS;

		public Settings google;

		public Settings amazon;

		#region Non-Inspector Variables

		private Action<bool> loadAndShowBannerAction;

		private Action<bool> loadInterstitialAction;

		private Action showInterstitialAction;

		/// <summary>
		/// Set to smartBanner in Awake and passed to every createBanner call.
		/// </summary>
		private AdMobAndroidAd bannerType;

		#endregion

		#region Properties

		public static AM Instance { get; private set; }

		public bool isLoadingBanner { get; private set; }

		public bool isShowingBanner { get; private set; }

		public bool isLoadingInterstitial { get; private set; }

		public bool isShowingInterstitial { get; private set; }

		public bool isLoading
		{
			get { return this.isLoadingBanner || this.isLoadingInterstitial; }
		}

		/// <summary>
		/// True when google.disabled was set at Awake, since settings is then left null.
		/// </summary>
		public bool isDummy
		{
			get { return this.settings == null; }
		}

		public Settings settings { get; private set; }

		#endregion

		#region Startup

		private void Awake()
		{
			AM.Instance = this;
			this.settings = null;
			if (!this.google.disabled)
			{
				this.settings = this.google;
			}

			// All four flags start false, so the first load or show call passes the state guards.
			this.isLoadingBanner = this.isShowingBanner = this.isLoadingInterstitial = this.isShowingInterstitial = false;
			this.bannerType = AdMobAndroidAd.smartBanner;
		}

		private void Start()
		{
		}

		#endregion

		#region Ads

		#region Banners

		public bool LoadAndShowBanner(BannerPosition bannerPosition, Action<bool> onCompletionAction)
		{
			if (this.isDummy) return false;
			if (this.isLoadingBanner) return false;
			if (this.isShowingBanner) return false;

			this.LOAD_AND_SHOW_BANNER_BEGIN(bannerPosition, onCompletionAction);

			// Declared as null first so the two handlers below can capture it; it is assigned
			// before they are subscribed, so it is non-null whenever they run.
			Action done = null;

			Action onReceivedAdEvent = () => { done(); this.LOAD_AND_SHOW_BANNER_END(true); };
			Action<string> onFailedToReceiveAdEvent = error => { done(); this.LOAD_AND_SHOW_BANNER_END(false); };

			// Removes both handlers, so only the first success or failure event finishes this
			// request, and later banner events do not call LOAD_AND_SHOW_BANNER_END again.
			done = () =>
			{
				AdMobAndroidManager.receivedAdEvent -= onReceivedAdEvent;
				AdMobAndroidManager.failedToReceiveAdEvent -= onFailedToReceiveAdEvent;
			};

			AdMobAndroidManager.receivedAdEvent += onReceivedAdEvent;
			AdMobAndroidManager.failedToReceiveAdEvent += onFailedToReceiveAdEvent;
			// Top maps to TopCenter and Bottom maps to BottomCenter.
			AdMobAndroid.createBanner(this.settings.bannerId, this.bannerType,
				bannerPosition == BannerPosition.Top ? AdMobAdPlacement.TopCenter : AdMobAdPlacement.BottomCenter);

			return true;
		}

		public bool RemoveBanner()
		{
			if (this.isDummy) return false;
			if (!this.isShowingBanner) return false;

			this.REMOVE_BANNER();
			AdMobAndroid.destroyBanner();
			return true;
		}

		#endregion

		#region Interstitials

		public bool LoadInterstitial(Action<bool> onCompletionAction)
		{
			if (this.isDummy) return false;
			if (this.isLoadingInterstitial) return false;
			// Returns false without invoking the callback when the SDK already has an interstitial
			// ready, because a new request is not needed.
			if (this.IsInterstitialLoaded()) return false;

			this.LOAD_INTERSTITIAL_BEGIN(onCompletionAction);

			Action done = null;

			// Uses the same one-shot pattern as the banner: whichever of received or failed fires
			// first unsubscribes both handlers and then reports its result.
			Action onInterstitialReceivedAdEvent = () => { done(); this.LOAD_INTERSTITIAL_END(true); };
			Action<string> onInterstitialFailedToReceiveAdEvent = error => { done(); this.LOAD_INTERSTITIAL_END(false); };

			done = () =>
			{
				AdMobAndroidManager.interstitialReceivedAdEvent -= onInterstitialReceivedAdEvent;
				AdMobAndroidManager.interstitialFailedToReceiveAdEvent -= onInterstitialFailedToReceiveAdEvent;
			};

			AdMobAndroidManager.interstitialReceivedAdEvent += onInterstitialReceivedAdEvent;
			AdMobAndroidManager.interstitialFailedToReceiveAdEvent += onInterstitialFailedToReceiveAdEvent;
			AdMobAndroid.requestInterstitial(this.settings.interstitialId);

			return true;
		}

		public bool IsInterstitialLoaded()
		{
			if (this.isDummy) return false;
			return AdMobAndroid.isInterstitialReady();
		}

		public bool ShowInterstitial(Action onCompletionAction)
		{
			if (this.isDummy) return false;
			if (this.isShowingInterstitial) return false;
			if (!this.IsInterstitialLoaded()) return false;

			this.SHOW_INTERSTITIAL_BEGIN(onCompletionAction);

			Action done = null;

			// The show ends only on the dismissing event. Until it fires, isShowingInterstitial
			// stays true and further ShowInterstitial calls return false.
			Action onInterstitialDismissingScreenEvent = () => { done(); this.SHOW_INTERSTITIAL_END(); };

			done = () => { AdMobAndroidManager.interstitialDismissingScreenEvent -= onInterstitialDismissingScreenEvent; };

			AdMobAndroidManager.interstitialDismissingScreenEvent += onInterstitialDismissingScreenEvent;

			AdMobAndroid.displayInterstitial();

			return true;
		}

		#endregion

		#endregion

		#region Implementation

		#region Banners

		/// <summary>
		/// Called only after the isDummy guard, so settings is non-null here.
		/// </summary>
		protected void LOAD_AND_SHOW_BANNER_BEGIN(BannerPosition position, Action<bool> action)
		{
			if (this.settings.debugLogging)
			{
			}

			this.loadAndShowBannerAction = action;
			this.isLoadingBanner = true;
		}

		protected void LOAD_AND_SHOW_BANNER_END(bool success)
		{
			if (this.settings.debugLogging)
			{
			}

			this.isLoadingBanner = false;
			// Storing the result means a failed load leaves isShowingBanner false, so
			// LoadAndShowBanner can be called again. A success blocks new loads until RemoveBanner
			// runs.
			this.isShowingBanner = success;
			if (this.loadAndShowBannerAction != null) this.loadAndShowBannerAction(success);
		}

		protected void REMOVE_BANNER()
		{
			if (this.settings.debugLogging)
			{
			}

			this.isShowingBanner = false;
		}

		#endregion

		#region Interstitials

		protected void LOAD_INTERSTITIAL_BEGIN(Action<bool> action)
		{
			if (this.settings.debugLogging)
			{
			}

			this.loadInterstitialAction = action;
			this.isLoadingInterstitial = true;
		}

		protected void LOAD_INTERSTITIAL_END(bool success)
		{
			if (this.settings.debugLogging)
			{
			}

			// Records no loaded state itself. IsInterstitialLoaded asks the SDK directly each
			// time.
			this.isLoadingInterstitial = false;
			if (this.loadInterstitialAction != null) this.loadInterstitialAction(success);
		}

		protected void SHOW_INTERSTITIAL_BEGIN(Action action)
		{
			if (this.settings.debugLogging)
			{
			}

			this.showInterstitialAction = action;
			this.isShowingInterstitial = true;
		}

		protected void SHOW_INTERSTITIAL_END()
		{
			if (this.settings.debugLogging)
			{
			}

			// The flag is cleared before the callback runs, so the callback can start another
			// ShowInterstitial.
			this.isShowingInterstitial = false;
			if (this.showInterstitialAction != null) this.showInterstitialAction();
		}

		#endregion

		#endregion
	}
}
