/*
 * Handles the daily reward popup. Setup fills the title and button text from the string table and,
 * when the popup is opening, arms a one-second timer on PopupController.comp; Update counts that
 * timer down and starts one bounce-rotate of the daily reward gift icon when it reaches zero.
 */
using UnityEngine;

using UnityEngine.UI;

using Dravevia;


public class DailyReward : PopupHandler {
    public Text TitleText; 
    public Text ButtonText; 
    void Start () {
	}

    public override void Setup(PopupController.WhichPopup whichPopup, bool comingOn)
    {
        PopupController.comp.bounceTime = 0;
        PopupController.comp.bounceCount = 0;
        // Closing leaves both counters at zero, so Update starts no bounce.
        if (comingOn) {
            PopupController.comp.bounceTime = 1;
            PopupController.comp.bounceCount = 3;
        }

        TitleText.text = Dravevia.TextHandler.GetString("dailyrewardMess");
        ButtonText.text = Dravevia.TextHandler.GetString("collectrewardMess");
        
    }
    
    // Update is called once per frame
    void Update () {
        if (PopupController.comp.bounceTime > 0) {
            PopupController.comp.bounceTime -= Time.deltaTime;
            if (PopupController.comp.bounceTime <= 0) {
                PopupController.comp.bounceTime = 0;
                StartCoroutine(Animations.BounceRotateObject (CrosswordGrid.comp.BonusGiftIconDailyReward, 0.0f));
            }
        }
	}
}
