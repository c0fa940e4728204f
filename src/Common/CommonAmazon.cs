/*
 * Allows only one Amazon banner request at a time. LoadAndShowBanner refuses while a banner is
 * loading or showing; otherwise it stores the callback and sets the loading flag. The load result
 * decides isShowingBanner, and RemoveBanner hides only a banner that is showing.
 */
using System;
using UnityEngine;

namespace Common
{
	/// <summary>
	/// Amazon banner adverts.
	/// </summary>
	public class CommonAmazon : MonoBehaviour
	{
		private Action<bool> loadAndShowBannerAction;

		public bool isLoadingBanner { get; private set; }

		public bool isShowingBanner { get; private set; }

		public bool LoadAndShowBanner(Amazon.BannerPosition bannerPosition, Action<bool> onCompletionAction)
		{
			if (this.isLoadingBanner) return false;
			// A refused call returns false and never calls onCompletionAction, so callers must
			// check the result.
			if (this.isShowingBanner) return false;

			this.loadAndShowBannerAction = onCompletionAction;
			this.isLoadingBanner = true;

			AmazonAds.LoadBanner(bannerPosition == Amazon.BannerPosition.Top, success =>
			{
				// Cleared before the callback so it can start another banner request.
				this.isLoadingBanner = false;
				this.isShowingBanner = success;
				if (this.loadAndShowBannerAction != null) this.loadAndShowBannerAction(success);
			});

			return true;
		}

		public bool RemoveBanner()
		{
			if (!this.isShowingBanner) return false;

			this.isShowingBanner = false;
			AmazonAds.RemoveBanner();
			return true;
		}
	}
}
