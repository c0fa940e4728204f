/*
 * Drives the settings popup: each time it is shown or hidden, Setup refills every label from the
 * localised text table and current progress, and then reloads both volume sliders from saved
 * progress. The volume callbacks save each new value to PlayerProgress at once and set
 * audioChangeFlag, so closing the popup saves both volumes together. Update runs a countdown
 * shared through PopupController.comp that triggers one unread-message request, and it keeps the
 * exclamation icon in step with the unread count every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class Settings : PopupHandler
{
	public static string data_key = "2BfzME77tF3Su03RTDWrZQ15krCaS5bp";

	public GameObject WordCount;
	public GameObject MusicVolumeObject;
	public GameObject SFXVolumeObject;

	/// <summary>
	/// Last slider values seen by Setup or the change callbacks; these are the values saved when
	/// the popup closes.
	/// </summary>
	float musicSliderVal = 0;
	float sfxSliderVal = 0;
	/// <summary>
	/// Set by either volume callback and cleared on open; it decides whether closing the popup
	/// saves the volumes.
	/// </summary>
	bool audioChangeFlag = false;

	public Text WordsFoundText = null;
	public Text MusicVolumeText = null;
	public Text SFXVolumeText = null;
	public Text HowToPlayText = null;
	public Text MoreGamesText = null;
	public Text HelpText = null;
	public Text StoreText = null;
	public Text CreditsHeaderText = null;
	public Text CreditsBody = null;	
    public Text NextLevelText = null;
    public Text NextLevelCount = null;
    public Text LevelHeaderText = null;
    public Text LevelText = null;
 	public Image ExclamationIcon = null;

	// Use this for initialization
	void Start () {
	
	
	}

	// Update is called once per frame
	void Update () {

        // help poll 
        if (PopupController.comp.HelpPollDelay > 0.0f)
        {
            // Counts down by frame time only while positive; e.g. a delay of 0.5 at 60 frames per
            // second runs out after about 30 frames.
            PopupController.comp.HelpPollDelay -= Time.deltaTime;
            if (PopupController.comp.HelpPollDelay <= 0.0f)
            {
                // if it's not hidden behind MoreGames, then update the help button - sometimes too early is too soon :-)
                if (Common.MoreGames.IsVisible() == false)
                {
                    Common.HS.Instance.RequestUnreadMessagesCount(false);
                }
                // Clamping to exactly zero keeps this block from running again until something
                // sets a new positive delay, so at most one request goes out per delay.
                PopupController.comp.HelpPollDelay = 0.0f;
            }
        }

        if (PopupController.comp.UnreadMessageCount > 0)
        {
            ExclamationIcon.gameObject.SetActive(true);
        }
        else
        {
            ExclamationIcon.gameObject.SetActive(false);
        }
	}

    public override void Setup(PopupController.WhichPopup whichPopup, bool comingOn)
	{
		WordsFoundText.text = Dravevia.TextHandler.GetString("wordsfoundMess");
		Text PlayerWordCount = WordCount.GetComponent<Text>();
		PlayerWordCount.text = "" + PlayerProgress.GetCurrentWord();
		NextLevelText.text = Dravevia.TextHandler.GetString("nextlevelMess");
		NextLevelCount.text = "" + CrosswordGrid.comp.GetNextLevelNumber();
		// Once the current word reaches the clue total there is no next level, so both next-level
		// labels are blanked.
		if (PlayerProgress.GetCurrentWord() >= CrosswordGrid.comp.goData.TotalWordClues)
		{
			NextLevelText.text = "";
			NextLevelCount.text = "";
		}
		LevelHeaderText.text = Dravevia.TextHandler.GetString("levelMess");
		LevelText.text = CrosswordGrid.comp.GetNextLevelString();
		MusicVolumeText.text = Dravevia.TextHandler.GetString("musicvolumeMess");
		SFXVolumeText.text = Dravevia.TextHandler.GetString("sfxvolumeMess");
		HelpText.text = Dravevia.TextHandler.GetString("helpMess");
		MoreGamesText.text = Dravevia.TextHandler.GetString("moregamesMess");
		StoreText.text = Dravevia.TextHandler.GetString("storeMess");
		CreditsHeaderText.text = Dravevia.TextHandler.GetString("creditsheaderMess");
		string BuildVersionString = string.Empty;
		BuildVersionString = AndroidUtils.version + " - " + Data.instance.GetVersion();
		CreditsBody.text = Dravevia.TextHandler.GetString("credits1Mess") + "\n" +
			Dravevia.TextHandler.GetString("credits2Mess") + "\n" +
			Dravevia.TextHandler.GetString("credits3Mess") + "\n\n" +
			BuildVersionString;
	
		// The flag check must come before the sliders are reloaded below, because reloading
		// overwrites musicSliderVal and sfxSliderVal.
		if (comingOn == true)	// if we're turning the popup on rather than off, then...
        {
			audioChangeFlag = false;
        }
		else if (audioChangeFlag == true)	// if we're turning it off, and audio has been changed
        {
			PlayerProgress.SetMusicAndSfxVolume(musicSliderVal, sfxSliderVal);	// save music and sfx settings
        }

		Slider MusicVolumeSlider = MusicVolumeObject.GetComponent<Slider>();
		musicSliderVal = MusicVolumeSlider.value = PlayerProgress.GetMusicVolume();
		Slider SFXVolumeSlider = SFXVolumeObject.GetComponent<Slider>();
		sfxSliderVal = SFXVolumeSlider.value = PlayerProgress.GetSFXVolume();
		// Hidden during setup; Update shows it again on the next frame if unread messages remain.
		ExclamationIcon.gameObject.SetActive(false);
    }

    public void MusicVolumeChanged()
    {
		Slider MusicVolumeSlider = MusicVolumeObject.GetComponent<Slider>();
		musicSliderVal = MusicVolumeSlider.value;
		// Music volume is saved and pushed to Music at once, so the change is heard while the
		// slider moves.
		PlayerProgress.SetMusicVolume(musicSliderVal);
		Music.instance.SetVolume();
		audioChangeFlag = true;
    }

    public void SFXVolumeChanged()
    {
		Slider SFXVolumeSlider = SFXVolumeObject.GetComponent<Slider>();
		sfxSliderVal = SFXVolumeSlider.value;
		// Only saved here; Sfx reads the saved volume on every play, so the next sound uses the
		// new value.
		PlayerProgress.SetSFXVolume(sfxSliderVal);
		audioChangeFlag = true;
    }
}
