/*
 * Sets up the bonus prize popup and bounces the grid's bonus gift icon once the popup has been
 * open for 1 second. The countdown lives in PopupController.comp.bounceTime and is shared with the
 * controller.
 */
using UnityEngine;
using UnityEngine.UI;
using Dravevia;

public class BonusHint : PopupHandler
{
	public Text TitleText;
	public Text ButtonText;

	void Start ()
	{
	}

	void Update ()
	{
		if (PopupController.comp.bounceTime > 0.0f)
		{
			PopupController.comp.bounceTime -= Time.deltaTime;
			// The countdown is clamped to 0 so the animation starts only once.
			if (PopupController.comp.bounceTime <= 0.0f)
			{
				PopupController.comp.bounceTime = 0.0f;
				
				StartCoroutine(Animations.BounceRotateObject(CrosswordGrid.comp.BonusGiftIcon, 0.0f));
			}
		}
	}
	
	public override void Setup(PopupController.WhichPopup whichPopup, bool comingOn)
	{
		PopupController.comp.bounceTime = 0.0f;
		PopupController.comp.bounceCount = 0;
		if (comingOn)
		{
			CrosswordGrid.comp.AwardBonusForWatchingMovieStatus = 0;
			PopupController.comp.bounceTime = 1.0f;
			PopupController.comp.bounceCount = 3;
		}

		TitleText.text = TextHandler.GetString("bonusprizeMess");
		
		// The watch-advert text appears only when a video ad is ready and the current word is past
		// 25; otherwise the collect text is shown.
		if (VideoAdCascade.instance.IsAVideoAdAvailable() && PlayerProgress.GetCurrentWord() > 25) 
			ButtonText.text = TextHandler.GetString("watchadvertprizeMess"); 
		else 
			ButtonText.text = TextHandler.GetString("collectprizeMess");
	}
}
