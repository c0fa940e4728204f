/*
 * Shows a banner ad at the top of the screen, replacing it every 30 seconds after a first wait of
 * 1 second, and alternates which of two providers is tried first. The load callbacks set toggle so
 * the next cycle starts with the other provider. On a failed load they fall back to the other
 * provider at most once per cycle, and the shared retries counter limits this. Update removes any
 * banner on every frame while no-adverts or suppression is set or MoreGames is visible.
 */
using UnityEngine;
using Dravevia;

public class BannerAds : MonoBehaviour
{
	/// <summary>
	/// Set by Awake, so comp returns the most recently awakened instance.
	/// </summary>
	static BannerAds m_component = null;
	
	/// <summary>
	/// 0 means the next cycle tries AdMobBannersOn first, and 1 means it tries AmazonBannersOn
	/// first.
	/// </summary>
	int toggle = 0;
	/// <summary>
	/// Reset to 0 at the start of each cycle. A failure callback only falls back while it is still
	/// 0.
	/// </summary>
	int retries = 0;

	float timeToAdd;

	public static BannerAds comp { get { return m_component; } }
	
	void Awake ()
	{
		m_component = this;
	}
	
	void Start ()
	{
		toggle = 0;
		timeToAdd = 1.0f;
		StartCoroutine(LoadAndDisplayBanners());
	}
	
	void Update ()
	{
		if (PlayerProgress.GetNoAdverts() == 1) RemoveBanners();
		if (PlayerProgress.GetSuppressBanners() == 1) RemoveBanners();
		if (Common.MoreGames.IsVisible()) RemoveBanners();
	}
	
	public void RemoveBanners()
	{
		int amazonOn = ConfigHandler.GetInt("AmazonBannersOn");
		int admobOn = ConfigHandler.GetInt("AdMobBannersOn");
			
		// Setting retries to 2 stops any load callback that fails later from starting a fallback
		// banner.
		retries = 2;
		// A provider whose object is null counts as off, so the calls below never dereference it.
		if (AmazonManager.system == null) amazonOn = 0;
		if (Common.AM.Instance == null) admobOn = 0;
			
		if (amazonOn == 1 && AmazonManager.system.isShowingBanner) AmazonManager.system.RemoveBanner();
		if (admobOn == 1 && Common.AM.Instance.isShowingBanner) Common.AM.Instance.RemoveBanner();
	}
	
	System.Collections.IEnumerator LoadAndDisplayBanners ()
	{
		while (true)
		{
			yield return new WaitForSeconds(timeToAdd); // initial grace period
			timeToAdd = 30.0f;
		
			// Breaking ends the coroutine, so no more banners load for the life of this component.
			if (PlayerProgress.GetNoAdverts() == 1) break;
			if (Common.MoreGames.IsVisible()) break;
		
			retries = 0;
			int amazonOn = ConfigHandler.GetInt("AmazonBannersOn");
			int admobOn = ConfigHandler.GetInt("AdMobBannersOn");
			
			if (AmazonManager.system == null) amazonOn = 0;
			if (Common.AM.Instance == null) admobOn = 0;
			
			// Any banner that is showing is removed before a new one is requested, so each cycle
			// starts from a fresh load.
			if (amazonOn == 1 && AmazonManager.system.isShowingBanner) AmazonManager.system.RemoveBanner();
			if (admobOn == 1 && Common.AM.Instance.isShowingBanner) Common.AM.Instance.RemoveBanner();
						
			// While suppression is set, the cycle still removes banners but loads none.
			if (PlayerProgress.GetSuppressBanners() == 0)
			{
				if (toggle == 0)
				{
					if (admobOn == 1)
					{
						if (!Common.AM.Instance.isShowingBanner)
		    				Common.AM.Instance.LoadAndShowBanner(Common.AM.BannerPosition.Top, AdmobAdLoaded);
					}
					else if (amazonOn == 1)
					{
						// AmazonManager.system is guarded on isLoadingBanner, while the AdMob
						// branch is guarded on isShowingBanner.
						if (AmazonManager.system.isLoadingBanner == false)
		    				AmazonManager.system.LoadAndShowBanner(Amazon.BannerPosition.Top, AmazonAdLoaded);
					}
				}
			
				if (toggle == 1)
				{
					if (amazonOn == 1)
					{
						if (AmazonManager.system.isLoadingBanner == false)
		    				AmazonManager.system.LoadAndShowBanner(Amazon.BannerPosition.Top, AmazonAdLoaded);
					}
					else if (admobOn == 1)
					{
						if (!Common.AM.Instance.isShowingBanner)
		    				Common.AM.Instance.LoadAndShowBanner(Common.AM.BannerPosition.Top, AdmobAdLoaded);
					}
				}
			}
		}
	}

	void AdmobAdLoaded(bool success)
	{
		int amazonOn = ConfigHandler.GetInt("AmazonBannersOn");
		if (AmazonManager.system == null) amazonOn = 0;
		
		if (success)
		{
			toggle = 1;
		}
		else
		{
			// Falls back to Amazon once per cycle, and only if Amazon is idle. amazonOn is read from
			// config again here, with the null check used in the loop.
			if (amazonOn == 1 && retries == 0 && AmazonManager.system.isLoadingBanner == false && AmazonManager.system.isShowingBanner == false)
		    	AmazonManager.system.LoadAndShowBanner(Amazon.BannerPosition.Top, AmazonAdLoaded);
			
			// For example, AdMob fails with retries 0, which starts Amazon and makes retries 1. If
			// Amazon then fails, it does not retry AdMob and retries becomes 2, so the two
			// providers never ping-pong within one cycle.
			retries++;
		}
	}
	
	void AmazonAdLoaded(bool success)
	{
		int admobOn = ConfigHandler.GetInt("AdMobBannersOn");
		if (Common.AM.Instance == null) admobOn = 0;
		
		if (success)
		{
			toggle = 0;
		}
		else
		{
			// This mirrors the AdMob fallback: it runs once per cycle and only when no AdMob
			// banner is showing.
			if (admobOn == 1 && retries == 0 && Common.AM.Instance.isShowingBanner == false)
		    	Common.AM.Instance.LoadAndShowBanner(Common.AM.BannerPosition.Top, AdmobAdLoaded);
			
			retries++;
		}
	}
}
