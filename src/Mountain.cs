/*
 * Shows the mountain progress popup. Setup works out from the player's word count which of 13
 * peaks they are on, and fills the level, count, button and share texts. When the popup is coming
 * on, it also builds the tiled mountain, places the climber and shows the flags of passed peaks.
 * Setup leaves a request in MountainStatus, which Update turns into a single zoom or climb
 * coroutine before resetting it to 0. Update also moves PopupController's NearSummit from 2 to 3
 * and back to 1 to run the new-peak and flag animations in order, using the zoom data and
 * WhichMountain that Setup filled.
 */
using UnityEngine;
using UnityEngine.UI;

public class Mountain : PopupHandler
{
	public Sprite[] MountainImages;
	public GameObject[] MountainTiles;
	public GameObject MountainObj;
	public GameObject MountainBackground;
	public int MountainStatus;
	public int currentMountain;
	public GameObject[] Markers;
	public GameObject[] Flags;
	public GameObject Climber;
	public GameObject xButton;
	public Text LevelText;
	public Text ButtonText;
	public Text ToSummitText;
	private Vector2 StartClimberPos;
	private Vector2 EndClimberPos;

	/// <summary>
	/// Filled by SetUpMountain with the peak each used tile belongs to (cell value divided by 64);
	/// its size matches the 187 pooled tiles SetUpMountain switches off.
	/// </summary>
	public int [] WhichMountain = new int[187];

	//each row is 9 tiles, each row adds 256 to the y position
	//if the row is odd then the x position starts at 0, otherwise it starts at 128
	
	private int [] MountainData = new int[576]
	{
	0, 0, 0, 22, 0, 0, 55, 0, 0,
	87, 0, 0, 0, 14, 0, 48, 119, 0,
	70, 0, 0, 0, 13, 47, 103, 0, 0,
	0, 69, 0, 0, 0, 17, 104, 0, 0,
	0, 68, 0, 0, 0, 105, 0, 0, 0,
	0, 0, 67, 0, 0, 106, 0, 0, 0,
	0, 151, 66, 0, 107, 0, 0, 0, 183,
	0, 0, 137, 66, 108, 0, 0, 0, 166,
	0, 0, 135, 82, 0, 0, 0, 164, 0,
	0, 0, 0, 140, 0, 0, 0, 161, 0,
	0, 0, 0, 144, 0, 0, 174, 0, 0,
	215, 0, 0, 0, 139, 0, 162, 247, 0,
	200, 0, 0, 0, 143, 173, 229, 0, 0,
	0, 202, 0, 0, 0, 147, 227, 0, 0,
	0, 193, 0, 0, 0, 236, 0, 0, 0,
	0, 0, 194, 0, 0, 233, 0, 0, 0,
	0, 279, 206, 0, 240, 0, 0, 0, 311,
	0, 0, 260, 198, 232, 0, 0, 0, 295,
	0, 0, 259, 212, 0, 0, 0, 303, 0,
	0, 0, 0, 261, 0, 0, 0, 298, 0,
	0, 0, 0, 269, 0, 0, 299, 0, 0,
	343, 0, 0, 0, 271, 0, 301, 375, 0,
	329, 0, 0, 0, 272, 302, 358, 0, 0,
	0, 328, 0, 0, 0, 305, 355, 0, 0,
	0, 327, 0, 0, 0, 357, 0, 0, 0,
	0, 0, 331, 0, 0, 353, 0, 0, 0,
	0, 407, 332, 0, 356, 0, 0, 0, 439,
	0, 0, 390, 330, 354, 0, 0, 0, 432,
	0, 0, 386, 370, 0, 0, 0, 423, 0,
	0, 0, 0, 387, 0, 0, 0, 424, 0,
	0, 0, 0, 398, 0, 0, 431, 0, 0,
	471, 0, 0, 0, 388, 0, 425, 503, 0,
	453, 0, 0, 0, 397, 427, 492, 0, 0,
	0, 449, 0, 0, 0, 435, 490, 0, 0,
	0, 462, 0, 0, 0, 496, 0, 0, 0,
	0, 0, 464, 0, 0, 495, 0, 0, 0,
	0, 535, 461, 0, 494, 0, 0, 0, 567,
	0, 0, 514, 463, 493, 0, 0, 0, 551,
	0, 0, 523, 500, 0, 0, 0, 552, 0,
	0, 0, 0, 518, 0, 0, 0, 553, 0,
	0, 0, 0, 516, 0, 0, 554, 0, 0,
	599, 0, 0, 0, 522, 0, 549, 631, 0,
	585, 0, 0, 0, 517, 550, 619, 0, 0,
	0, 583, 0, 0, 0, 529, 612, 0, 0,
	0, 584, 0, 0, 0, 620, 0, 0, 0,
	0, 0, 577, 0, 0, 609, 0, 0, 0,
	0, 663, 588, 0, 611, 0, 0, 0, 695,
	0, 0, 649, 579, 610, 0, 0, 0, 675,
	0, 0, 655, 594, 0, 0, 0, 686, 0,
	0, 0, 0, 652, 0, 0, 0, 678, 0,
	0, 0, 0, 655, 0, 0, 676, 0, 0,
	727, 0, 0, 0, 647, 0, 673, 759, 0,
	714, 0, 0, 0, 648, 685, 738, 0, 0,
	0, 713, 0, 0, 0, 659, 741, 0, 0,
	0, 720, 0, 0, 0, 739, 0, 0, 0,
	0, 0, 715, 0, 0, 750, 0, 0, 0,
	0, 791, 706, 0, 747, 0, 0, 0, 823,
	0, 0, 773, 710, 743, 0, 0, 0, 809,
	0, 0, 772, 724, 0, 0, 0, 812, 0,
	0, 0, 0, 769, 0, 0, 0, 810, 0,
	0, 0, 0, 771, 0, 0, 808, 0, 0,
	0, 0, 0, 0, 782, 0, 816, 0, 0,
	0, 0, 0, 0, 781, 815, 0, 0, 0,
	0, 0, 0, 0, 0, 789, 0, 0, 0
	};

	/// <summary>
	/// One close-up x, y, scale triple per peak, 13 in all, read in threes by Setup into
	/// ZoomedInData and ZoomedInData2.
	/// </summary>
	private float[] LevelUpZoomPositions = new float[]
	{
		-1235.0f, -577.0f, 1.2f,
		-1004.0f, -1262.0f, 0.85f,
		-834.0f, -2354.0f, 0.85f, 
		-966.0f, -3447.0f, 0.85f, 
		-852.0f, -4540.0f, 0.85f,
		-1000.0f, -5610.0f, 0.85f,
		-806.0f, -6710.0f, 0.85f,
		-950.0f, -7582.0f, 0.825f,
		-850.0f, -8880.0f, 0.85f,
		-980.0f, -9979.0f, 0.85f,
		-820.0f, -11070.0f, 0.85f,
		-1032.0f, -12165.0f, 0.85f,
		-820.0f, -13240.0f, 0.85f,
	};


	/// <summary>
	/// Zoomed-out x, y, scale triple per peak, copied into ZoomedOutData; the scale shrinks for
	/// higher peaks so more of the mountain fits on screen.
	/// </summary>
	private float[] StartZoomedOutPositions = new float[]
	{
		-920f, -607.0f, 0.75f,
		-710f, -612f, 0.55f,
		-417f, -621.0f, 0.325f, 
		-322f, -621.0f, 0.25f, 
		-255f, -619.0f, 0.2f,
		-210f, -622f, 0.165f,
		-180f, -622f, 0.14f,
		-147f, -615f, 0.12f,
		-130f, -612f, 0.105f,
		-117f, -605f, 0.095f,
		-110f, -612f, 0.089f,
		-100f, -612f, 0.08f,
		-92f, -618f, 0.075f,
	};


	/// <summary>
	/// Word counts at which each of the 13 peaks is reached; Setup picks the first entry above the
	/// current word, so word 450 is on peak 1 (500).
	/// </summary>
	private int [] PeakValues = new int[]{90, 500, 1000,1500,2100, 2700, 3300, 4000, 4700, 5400, 6100, 6800, 7500};
    private float[] ZoomedOutData = new float[3];
    private float[] ZoomedInData = new float[3];
    /// <summary>
    /// The next peak's close-up triple, passed with ZoomedInData to the new-peak animation; for the
    /// last peak Setup leaves it as it was.
    /// </summary>
    private float[] ZoomedInData2 = new float[3];

    // Use this for initialization
    void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		int marker = 0;

		// The current peak's marker is every tenth one from 7, so peak 3 uses marker 37; peak 12
		// would give 127, which falls back to marker 0.
		if (currentMountain == 0)
		{ 
			marker = 7;
		}
		else
		{
			marker = 7 + currentMountain*10;
		}

		if (marker >= 127)
			marker = 0;

		if (PopupController.comp.PulseClimberFlag == true)
		{
			// The pulse runs once: the flag is cleared after the coroutine starts, so it does not
			// restart every frame; SetClimberPos raises it.
			StartCoroutine(Animations.PulseClimber(Climber));
			PopupController.comp.PulseClimberFlag = false;
		}


		if (PopupController.comp.NearSummit == 2)
		{
			// The next peak's marker, ten further on, with the same fallback to 0.
			int m2 = marker + 10;

			if (m2 >= 127)
				m2 = 0;

			StartCoroutine(Animations.NewPeak(MountainObj, MountainTiles, WhichMountain, currentMountain, ZoomedInData, ZoomedInData2, Markers[marker], Markers[m2]));
			// Moving to 3 stops this block from restarting next frame and queues the flag
			// animation below, which runs in this same frame.
			PopupController.comp.NearSummit = 3;

		}

		if (PopupController.comp.NearSummit == 3)
		{
			StartCoroutine(Animations.ShowFlag(Flags[currentMountain], ToSummitText));
			// Back to 1, so neither animation repeats.
			PopupController.comp.NearSummit = 1;
		}

		if (MountainStatus == 1)
		{
			//go to zoomed out position
			StartCoroutine(Animations.ZoomMountain(MountainObj, ZoomedOutData, ZoomedInData, MountainBackground, currentMountain, MountainTiles, WhichMountain, Markers[marker], 1.0f));
			// Cleared so the zoom coroutine starts only once per Setup.
			MountainStatus = 0;
		}

		if (MountainStatus == 2)
		{
			// Status 2, set in the peak view, animates the climber between the two marker
			// positions stored by SetClimberPos.
			StartCoroutine(Animations.ClimbMountain(StartClimberPos, EndClimberPos, Climber, currentMountain));
			MountainStatus = 0;
		}
		

	}


    /// <summary>
    /// ShownMountain selects the level-up view (false) or the peak-reached view (true); comingOn
    /// decides whether the mountain is rebuilt and an animation queued.
    /// </summary>
    public override void Setup(PopupController.WhichPopup whichPopup, bool comingOn)
    {
		MountainStatus = 0;
		xButton.SetActive(true);

		if (CrosswordGrid.comp.ShownMountain == true)
			LevelText.text = CrosswordGrid.comp.GetCurrentLevelText();
		else
		{
			// In the level-up view the next level is shown and the close button is hidden.
			LevelText.text = CrosswordGrid.comp.GetNextLevelString();
			xButton.SetActive(false);
		}


		//get currentmountain value
		int MountainPosToShow = 0;
		int toSummitValue = 0;

		int currentLevel = PlayerProgress.GetCurrentWord();

		//currently climbing on a mountain, which mountain should it appear on?
		currentMountain = 0;

		// Walks the peaks until one lies above the current word, loading that peak's zoom triples
		// on each pass. Example: word 450 stops at i = 1 with toSummitValue 500 - 451 = 49. If no
		// peak is higher, the loop ends on peak 12 with MountainPosToShow 0 and toSummitValue
		// 7500.
		for (int i = 0; i < 13; i++)
		{
			currentMountain = i;
			MountainPosToShow = toSummitValue = PeakValues[i];
			// set up the positions for this level up
			ZoomedOutData[0] = StartZoomedOutPositions[i*3];
			ZoomedOutData[1] = StartZoomedOutPositions[i*3+1];
			ZoomedOutData[2] = StartZoomedOutPositions[i*3+2];

			ZoomedInData[0] = LevelUpZoomPositions[i*3];
			ZoomedInData[1] = LevelUpZoomPositions[i*3+1];
			ZoomedInData[2] = LevelUpZoomPositions[i*3+2];

			int j = i + 1;
			if (j < 13)
			{
				ZoomedInData2[0] = LevelUpZoomPositions[j * 3];
				ZoomedInData2[1] = LevelUpZoomPositions[j * 3 + 1];
				ZoomedInData2[2] = LevelUpZoomPositions[j * 3 + 2];
			}


			if (MountainPosToShow > currentLevel)
			{
				toSummitValue = MountainPosToShow - (currentLevel+1);
				break;
			}
			// Cleared on every pass that does not break, so it is nonzero only when a higher peak
			// was found.
			MountainPosToShow = 0;
		}

		//not near summit
		PopupController.comp.NearSummit = 0;
		// NearSummit becomes 1 only when the next level falls exactly on the chosen peak.
		if (MountainPosToShow == CrosswordGrid.comp.GetNextLevelNum())
		{
			PopupController.comp.NearSummit = 1;
		}

		// The count is words left to the next level by default, and words left to the peak in the
		// peak view.
		int ValueToDisplay  = CrosswordGrid.comp.GetNextLevelNum() - PlayerProgress.GetCurrentWord();
		if (CrosswordGrid.comp.ShownMountain == true)
			ValueToDisplay = toSummitValue;

		string s = Dravevia.TextHandler.GetString("toSummit2Mess");
		// A count of 1 picks the singular message keys; summit wording is used near a peak or in
		// the peak view, next-level wording otherwise.
		if (ValueToDisplay == 1)
		{
			if (PopupController.comp.NearSummit == 1 || CrosswordGrid.comp.ShownMountain == true)
				s = Dravevia.TextHandler.GetString("toSummitMess");
			else
				s = Dravevia.TextHandler.GetString("toNextLevelMess");
		}
		else
		{
			if (PopupController.comp.NearSummit == 1 || CrosswordGrid.comp.ShownMountain == true)
				s = Dravevia.TextHandler.GetString("toSummit2Mess");
			else
				s = Dravevia.TextHandler.GetString("toNextLevel2Mess");
		}

		var numAsString = "" + ValueToDisplay;
		// Every "0" character in the localized message is replaced by the count.
		s = s.Replace("0", numAsString);
		ToSummitText.text = s;

		// In the peak view, a peak exactly one word ahead means it has just been reached, so the
		// message changes and the peak bonus flag is raised.
		if (CrosswordGrid.comp.ShownMountain == true && MountainPosToShow == currentLevel+1)
		{
			ToSummitText.text = Dravevia.TextHandler.GetString("reachedpeakMess");
			CrosswordGrid.comp.ReachedPeakBonus = true;
		}

		//what does this button say depends on situation
		if (CrosswordGrid.comp.ShownMountain == false)
			ButtonText.text = Dravevia.TextHandler.GetString("continueMess");
		else
		{
			// The ad-reward label appears only when an ad is available and the player is past word
			// 25.
			if (VideoAdCascade.instance.IsAVideoAdAvailable() == true  && PlayerProgress.GetCurrentWord() > 25)
				ButtonText.text = Dravevia.TextHandler.GetString("watchadvertprizeMess");
			else
				ButtonText.text = Dravevia.TextHandler.GetString("collectprizeMess");
		}


		if (comingOn == true)
		{
			//climb the mountain

			if (CrosswordGrid.comp.ShownMountain == false)
			{
				MountainStatus = 1;
			}
			else
			{
				MountainStatus = 2;
			}

			// These must follow the loop: they read currentMountain and the zoom data it set, and
			// SetClimberPos raises PulseClimberFlag for Update.
			SetUpMountain();
			SetClimberPos();
			SetFlags();

			//maybe the watch video option button is active so set this to false
			CrosswordGrid.comp.AwardBonusForWatchingMovieStatus = 0;

			CrosswordGrid.comp.PressedFacebookFlag = false;

		}

		//reached summit
		if (CrosswordGrid.comp.ShownMountain == false && currentLevel == 7500)
		{
			// Word 7500 is the last PeakValues entry. SetFlags only shows flags below
			// currentMountain, so the final flag, Flags[12], is switched on here.
			ToSummitText.text = Dravevia.TextHandler.GetString("reachedsummitMess");

			Flags[12].SetActive(true);
		}

		//reached summit
		if ( CrosswordGrid.comp.ShownMountain == true && currentLevel == 7499)
		{
			// The peak view checks 7499, one word earlier, matching the peak test above that
			// compares against currentLevel + 1.
			ToSummitText.text = Dravevia.TextHandler.GetString("reachedsummitMess");
		}





		//change the facebook button
		if (CrosswordGrid.comp.ShownMountain == false)
		{
			// In the level-up view the share button is hidden and the share area shows the word
			// count in large type.
			CrosswordGrid.comp.FacebookButton.SetActive(false);

			UnityEngine.UI.Text upperMessText = CrosswordGrid.comp.ShareUpperText.GetComponent<UnityEngine.UI.Text>();
			upperMessText.text = Dravevia.TextHandler.GetString("wordsMess");

			upperMessText.fontSize = 88;


			UnityEngine.UI.Text lowerMessText = CrosswordGrid.comp.ShareLowerText.GetComponent<UnityEngine.UI.Text>();
			lowerMessText.text = "" + currentLevel;

			lowerMessText.fontSize = 64;
			
			
		}
		else
		{
			CrosswordGrid.comp.FacebookButton.SetActive(true);
			CrosswordGrid.comp.FacebookButtonLowerText.SetActive(true);


			// After a share press the button and its caption are hidden; when the Facebook reward
			// is not allowed, only the caption is hidden.
			if (CrosswordGrid.comp.PressedFacebookFlag == true)
			{
				CrosswordGrid.comp.FacebookButton.SetActive(false);
				CrosswordGrid.comp.FacebookButtonLowerText.SetActive(false);
			}
			
			if (PlayerProgress.GetAllowFacebookReward() == 0)
			{
				CrosswordGrid.comp.FacebookButtonLowerText.SetActive(false);
			}
			

			UnityEngine.UI.Text upperMessText = CrosswordGrid.comp.ShareUpperText.GetComponent<UnityEngine.UI.Text>();
			upperMessText.text = Dravevia.TextHandler.GetString("tellyourfriendsMess");
			upperMessText.fontSize = 58;


			UnityEngine.UI.Text lowerMessText = CrosswordGrid.comp.ShareLowerText.GetComponent<UnityEngine.UI.Text>();
			lowerMessText.text = Dravevia.TextHandler.GetString("sharefreehintsMess");
			lowerMessText.fontSize = 40;

		}

	}

	/// <summary>
	/// Places the climber between the current level's marker and the next one, in proportion to the
	/// words done since the previous level. It keeps both marker positions for the climb animation.
	/// </summary>
	private void SetClimberPos()
	{
		// something like the current level say 4, might be up in the air, so lets use the position of the peak below it
		PopupController.comp.PulseClimberFlag = true;

		Vector3 localScale = Vector3.one;

		int whichMarker = CrosswordGrid.comp.GetLevelFromWordNum();

		//we want to know where we are on the mountain between the last level and the next level

		RectTransform rectTransform;

		rectTransform = (RectTransform)Markers[whichMarker].transform;
		StartClimberPos = rectTransform.anchoredPosition;


		// On the last marker there is no next one, so start and end are the same and the climber
		// sits on it.
		if (whichMarker + 1 < Markers.Length)
		{
			rectTransform = (RectTransform)Markers[whichMarker + 1].transform;
			EndClimberPos = rectTransform.anchoredPosition;
		}
		else
		{
			//this may go over the current mountain to the next one
			EndClimberPos = StartClimberPos;
		}


		int levelsToClimbUp = CrosswordGrid.comp.GetNextLevelNum() - CrosswordGrid.comp.PrevLevelNum;
		int amountToClimb = PlayerProgress.GetCurrentWord() - CrosswordGrid.comp.PrevLevelNum;
		// Example: previous level 20, next level 30 and current word 25 give 5 / 10 = 0.5, halfway
		// between the markers.
		float amount = (float)amountToClimb / levelsToClimbUp;
		if (CrosswordGrid.comp.ShownMountain == true)
		{
			// In the peak view the climber starts on the start marker without pulsing; the climb
			// coroutine started from Update then moves it.
			amount = 0;
			PopupController.comp.PulseClimberFlag = false;
		}

		Vector2 pos = Vector2.Lerp(StartClimberPos, EndClimberPos, amount);

		// On even peaks the climber is offset left and up. On odd peaks it is offset right and up
		// and mirrored with a negative x scale.
		if (currentMountain % 2 == 0)
		{
			pos.x += -150;
			pos.y += 45;
		}
		else
		{
			pos.x += 145;
			pos.y += 45;
			localScale.x = -1;
		}


		rectTransform = (RectTransform)Climber.transform;
		rectTransform.anchoredPosition = pos;
		rectTransform.localScale = localScale;


	}

	/// <summary>
	/// Shows the flag of every peak below currentMountain and hides the rest; it expects at least
	/// 13 Flags.
	/// </summary>
	private void SetFlags()
	{
		//need to know which flags to show
		for (int i = 0; i < 13; i++)
		{
			Flags[i].SetActive(false);

			if (i < currentMountain)
			{
				Flags[i].SetActive(true);
			}
		}


	}

	/// <summary>
	/// Lays the 576-cell grid from MountainData onto the pooled tiles and tints them by peak. In
	/// the peak view it also hides the current marker. It then sets the mountain's starting
	/// position and scale.
	/// </summary>
	private void SetUpMountain()
	{
		int row = 0;
		int xpos = 128;
		int ypos = 0;
		Vector3 localScale = Vector3.one;
		localScale.x = -1;
		int normalImageIndex = 0;

		RectTransform rectTransform;
		Vector2 pos = Vector2.one;

		//set all mountain tiles to inactive
		for (int i = 0; i < 576; i++)
		{
			// Only the 187 pooled tiles exist, so only those are switched off, while the loop
			// covers every grid cell.
			if (i < 187)
				MountainTiles[i].SetActive(false);

			// Every ninth cell starts a row 256 higher. For example, cell 9 (row 1) sits at (0,
			// 256), and cell 3 in row 0 sits at 128 + 3 × 256 = 896.
			if (i % 9 == 0 && i > 0)
			{
				row++;
				ypos += 256;
				if (row % 2 == 0)
				{
					xpos = 128;
				}
				else
				{
					xpos = 0;
				}
			}

			// Zero cells stay empty, and each nonzero cell takes the next pooled tile, so tiles
			// are used in grid reading order.
			if (MountainData[i] > 0)
			{
				//show the sprite
				MountainTiles[normalImageIndex].SetActive(true);

				int a = MountainData[i];
				// A cell packs the peak index as value / 64 and a sprite code as value % 64: 87
				// gives peak 1 and code 23.
				WhichMountain[normalImageIndex] = a / 64;
				a = a % 64;
				//sort out the position
				//to do this we need to know row
				//printing out 9 across then we know we are at the end
				rectTransform = (RectTransform)MountainTiles[normalImageIndex].transform;

				pos.x = xpos;
				pos.y = ypos;

				rectTransform.anchoredPosition = pos;

				Image anImage = MountainTiles[normalImageIndex].GetComponent<Image>();

				// Codes above 32 reuse sprite code - 32, mirrored with x scale -1. So 48 shows
				// MountainImages[15] flipped, and 22 shows MountainImages[21] unflipped.
				if (a > 32)
				{
					anImage.sprite = MountainImages[a - 32 - 1];
					rectTransform.localScale = localScale;
				}
				else
					anImage.sprite = MountainImages[a - 1];




				normalImageIndex++;
			}

			xpos += 256;

		}

		//maybe also set up the marker sprites
		Color c = Color.white;
		Color cb = Color.white;

		// Fully transparent white, used to hide tiles and markers while they stay active.
		cb.a = 0;

		
		for (int j = 0; j < 187; j++)
		{
			Image anImage = MountainTiles[j].GetComponent<Image>();

			if (CrosswordGrid.comp.ShownMountain == false)
			{
				anImage.color = c;
			}
			else
			{
				// In the peak view, tiles of peaks above the current one are invisible, so only
				// the climbed part shows.
				if (currentMountain >= WhichMountain[j])
				{
					anImage.color = c;
				}
				else
				{
					anImage.color = (cb);
				}
			}


		}


		if (CrosswordGrid.comp.ShownMountain == true)
		{
			// The same marker choice as in Update; its image and label are made transparent.
			int whichMarker = 0;

			if (currentMountain == 0)
			{
				whichMarker = 7;
			}
			else
			{
				whichMarker = 7 + currentMountain*10;
			}

			if (whichMarker >= 127)
				whichMarker = 0;

			//take it off the marker
			Image anImage = Markers[whichMarker].GetComponent<Image>();
			anImage.color = cb;

			Text aText = Markers[whichMarker].GetComponentInChildren<Text>();
			aText.color = cb;


		}


		//set the mountain to the correct position
		rectTransform = (RectTransform)MountainObj.transform;

		// The level-up view starts zoomed out, and the peak view starts at the current peak's
		// close-up.
		if (CrosswordGrid.comp.ShownMountain == false)
		{
			pos.x = ZoomedOutData[0];
			pos.y = ZoomedOutData[1];
			localScale.x = localScale.y = ZoomedOutData[2];
		}
		else
		{
			pos.x = ZoomedInData[0];
			pos.y = ZoomedInData[1];
			localScale.x = localScale.y = ZoomedInData[2];
		}
		
		rectTransform.anchoredPosition = pos;
		rectTransform.localScale = localScale;
		

		// The background shows only in the zoomed-out view from peak 2 upward.
		if (currentMountain > 1 && CrosswordGrid.comp.ShownMountain == false)
		{
			MountainBackground.SetActive(true);
		}
		else
		{
			MountainBackground.SetActive(false);
		}

	}//end of SetUpMountain()




}
