/*
 * Handles the level-up popup. Setup fills the title, level and next-level texts, picks the prize
 * button wording, and shows or hides the share buttons on CrosswordGrid.comp; Update plays a
 * delayed bounce of the level-up gift icon. When the popup opens, Setup also resets the
 * movie-bonus status and the Facebook-pressed flag before reading them. The bounce timer lives on
 * PopupController.comp and is also used by the daily reward popup.
 */
using UnityEngine;

using UnityEngine.UI;

using Dravevia;


public class LevelUp : PopupHandler {

    public Text TitleText; 
    public Text ButtonText; 
    public Text LevelText; 
    public Text NextLevelText; 

    void Start () {
	}

    public override void Setup(PopupController.WhichPopup whichPopup, bool comingOn) {

        PopupController.comp.bounceTime = 0;
        PopupController.comp.bounceCount = 0;
        // Clears PressedFacebookFlag before the check further down, so the Facebook button is
        // shown on opening; the Twitter flag is not cleared.
        if (comingOn) {

            CrosswordGrid.comp.AwardBonusForWatchingMovieStatus = 0;
            PopupController.comp.bounceTime = 1;
            PopupController.comp.bounceCount = 3;

            CrosswordGrid.comp.PressedFacebookFlag = false;
        }
        
        TitleText.text = Dravevia.TextHandler.GetString("levelupMess");

        LevelText.text = CrosswordGrid.comp.GetCurrentLevelText ();

        string str = Dravevia.TextHandler.GetString("nextLevelcolonMess") + " " + CrosswordGrid.comp.GetNextLevelNumber2 ();
        NextLevelText.text = str;

        // The video wording needs both an available video ad and a current word above 25; at
        // exactly 25 the plain collect wording is used.
        if (VideoAdCascade.instance.IsAVideoAdAvailable() && 
            PlayerProgress.GetCurrentWord () > 25) {
            
            ButtonText.text = Dravevia.TextHandler.GetString("watchadvertprizeMess");

        } else {
            ButtonText.text = Dravevia.TextHandler.GetString("collectprizeMess");

        }

        // Each share button is shown, then hidden if its pressed flag is set. Its lower text is
        // also hidden when the matching allow-reward value is 0, even if the button stays visible.
        CrosswordGrid.comp.FacebookButton.SetActive(true);
        CrosswordGrid.comp.FacebookButtonLowerText.SetActive(true);
        if(CrosswordGrid.comp.PressedFacebookFlag) {
            CrosswordGrid.comp.FacebookButton.SetActive(false);
            CrosswordGrid.comp.FacebookButtonLowerText.SetActive(false);
        }
        if(PlayerProgress.GetAllowFacebookReward () == 0) {
            CrosswordGrid.comp.FacebookButtonLowerText.SetActive(false);
        }


        CrosswordGrid.comp.TwitterButton.SetActive(true);
        CrosswordGrid.comp.TwitterButtonLowerText.SetActive(true);
        if(CrosswordGrid.comp.PressedTwitterFlag) {
            CrosswordGrid.comp.TwitterButton.SetActive(false);
            CrosswordGrid.comp.TwitterButtonLowerText.SetActive(false);
        }
        if(PlayerProgress.GetAllowTwitterReward () == 0) {
            CrosswordGrid.comp.TwitterButtonLowerText.SetActive(false);
        }

        Text component = CrosswordGrid.comp.ShareUpperText.GetComponent<Text> ();
        component.text  =  Dravevia.TextHandler.GetString("tellyourfriendsMess");
        component = CrosswordGrid.comp.ShareLowerText.GetComponent<Text> ();
        component.text  = Dravevia.TextHandler.GetString("sharefreehintsMess");
        
    }
    
    // Update is called once per frame
    void Update () {
        // Counts the one-second timer down by frame time and starts the bounce once, setting the
        // timer to 0 so later frames skip it.
        if (PopupController.comp.bounceTime > 0) {
            PopupController.comp.bounceTime -= Time.deltaTime;
            if (PopupController.comp.bounceTime <= 0) {
                PopupController.comp.bounceTime = 0;
                StartCoroutine(Animations.BounceRotateObject (CrosswordGrid.comp.BonusGiftIconLevelup, 0.0f));
            }
        }
	}
}
