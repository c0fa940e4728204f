/*
 * Runs the whole crossword play screen as a single MonoBehaviour reached through the static comp.
 * Start restores saved progress and builds grid tiles for the current word and the words around
 * it, keyed by clue Index in WordLetterObjects. The player then fills the current word from twelve
 * selection buttons, optionally helped by paid hints. Each solve either advances at once or waits
 * behind a popup, level box or video, using integer status fields that Update polls every frame.
 * Update also slides every tile to centre the next word, plays the startup "big scroll" on a
 * separate tile pool, and animates the star and diamond outlines. Level boundaries come from the
 * LevelGaps table.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Purchasing;
using UnityEngine.PostProcessing;
using Facebook.Unity;
using Random = UnityEngine.Random;

public class CrosswordGrid : MonoBehaviour {
/// <summary>
/// Template for every grid tile. Start, GetNewWordsAboveCurrent and GetNewWordsBelowCurrent
/// instantiate it and parent each copy to gridPanel; RemoveWordsFromBottom destroys the copies
/// again once they fall below the screen.
/// </summary>
public CrosswordLetter prefabGridLetter;
/// <summary>
/// Parent of all live grid tiles. Its CanvasGroup alpha is set to 0 while the big scroll draws the
/// pooled BigScrollLetters instead, and back to 1 when that animation ends.
/// </summary>
public GameObject gridPanel;
 public GameObject BigScrollPanel;

    /// <summary>
    /// Clue source. GetWordClue takes a sequence number from 0 to TotalWordClues - 1, so nearly
    /// every lookup here first clamps the saved current word, which reaches TotalWordClues once the
    /// last word is solved.
    /// </summary>
    public GoData goData;

 public Text ClueText;
 public Text HintsText;
 public Text ClapperboardTimerText;
 
public GameObject ClapperLid;
  public GameObject ClapperLidStore;
 /// <summary>
 /// The loops here index entries 0 to 11 and ButtonDown0 to ButtonDown11 map onto them, so the list
 /// needs at least twelve selection buttons.
 /// </summary>
 public List<CrosswordSelectionLetter> SelectionLetterList;
 public GameObject solveLetterButton;
 public GameObject solveLetterBacksideButton;
 public GameObject removeLettersButton;
 public GameObject removeLettersBacksideButton;
 public GameObject hintsBackgroundButton;
 public GameObject hintsBackgroundBacksideButton;
 
 public GameObject BonusWordParticles;
 public ParticleSystem BonusWordParticlesSystem;
 public Text LevelText;
 public Text WordAmountText;
 public Text NextLevelAmountText;
 public Text NextLevelNumText;
 public Text NumWordsText;
  /// <summary>
  /// Word count at which the current level ends, e.g. 30 for a player on word 25. Only
  /// GetLevelFromWordNum writes it, so any method that reads it relies on that having run first.
  /// </summary>
  private int NextLevelNum;
  /// <summary>
  /// Word count at which the current level began, e.g. 20 for word 25, written as a side effect of
  /// GetLevelFromWordNum.
  /// </summary>
  public int PrevLevelNum;
  public GameObject NextLevelDiamonds;
 /// <summary>
 /// Pool of star markers drawn around the bonus word. The loops touch indices 0 to 51, so it needs
 /// 52 entries.
 /// </summary>
 public GameObject[] BonusStars;
 public GameObject BonusText;
 /// <summary>
 /// Pool of diamond markers drawn around the last word of the level. It is sized and indexed the
 /// same way as BonusStars.
 /// </summary>
 public GameObject[] LevelDiamonds;

public GameObject ProgressionBox;
public GameObject CanvasObject;
/// <summary>
/// Enlarged copy of a selection letter, shown above the button while it is held (ButtonDown) and
/// hidden on ButtonUp or ButtonExit.
/// </summary>
public CrosswordSelectionLetter TouchedLetter;

//big scroll
public CrosswordLetter[] BigScrollLetters;
/// <summary>
/// First clue index DrawBigScrollTiles starts from. After each draw it is reset to the lowest word
/// that was still on screen, so words that have scrolled off are not visited again.
/// </summary>
public int currentScrollWord;
/// <summary>
/// Screen position of clue 0 during the big scroll. Every pooled tile is placed at its grid offset
/// from clue 0, times 94, plus this value, so moving it moves the whole grid.
/// </summary>
public Vector2 ReferenceCoordsForBigScroll;
/// <summary>
/// Starting Y of the big scroll. For players below word 50 it is used to work out what fraction of
/// the vertical distance has been covered.
/// </summary>
public float StoreReferenceCoordsForBigScrollY;
float ElapsedTimeBigScroll;
/// <summary>
/// Big scroll phase: 0 speeds up, 2 lasts one frame after the halfway point while the braking speed
/// is computed, and 1 slows down to the end.
/// </summary>
int BigScrollStatus;

/// <summary>
/// Tile width in anchored units. With tileGap it gives the 94-unit step (90 + 4) that is hard-coded
/// throughout for moving from one tile to the next.
/// </summary>
public const int tileSize = 90;
public const int tileGap = 4;
/// <summary>
/// Vertical limit in anchored units. Building new words stops beyond it, RemoveWordsFromBottom
/// deletes words whose first tile is below -ScreenEnd, and the big scroll skips or hides tiles
/// outside it.
/// </summary>
public const int ScreenEnd = 1300;
/// <summary>
/// Y at which the current word is centred after a scroll, and the base height of the first word
/// built in Start.
/// </summary>
public const int StartYOffset = 200;
/// <summary>
/// Background alpha for words above the current one, which are still blank.
/// </summary>
public const float BackgroundAlpha = 0.15f;
/// <summary>
/// Background alpha for words already solved, which sit below the current one.
/// </summary>
public const float BackgroundAlphaBelowCurrentWord = 0.45f;
/// <summary>
/// Spacing of bonus words, read from config key "BonusEveryXWords" in Start. GetNextBonusNum
/// divides by it, so a value of 0 would throw.
/// </summary>
public int BonusWordNumber;
/// <summary>
/// Size of the BigScrollLetters pool. DrawBigScrollTiles stops once it has used this many slots, so
/// the array needs at least this many tiles.
/// </summary>
public static int numBigScrollLetterPrefabs = 100;

/// <summary>
/// Analytics event kinds. setUpFlurryAnalyticsEvent logs each one under its own enum name, with
/// extra parameters for some of them.
/// </summary>
public enum flurryEvent
   {
   FE_MORE_GAMES_CLICKED = 0,
   FE_HUNDRED_WORDS_SOLVED = 1,
   FE_PURCHASE_MADE = 2,
   FE_HINTS_PURCHASED_ITEM0 = 3,
   FE_HINTS_PURCHASED_ITEM1 = 4,
   FE_HINTS_PURCHASED_ITEM2 = 5,
   FE_WATCH_MOVIE_CLICKED = 6,
   FE_USED_REMOVE_EXTRA_LETTERS = 7,
   FE_USED_REVEAL_NEXT_LETTER = 8,
   FE_HINTS_HUD_CLICKED = 9,
   FE_STORE_CLICKED = 10,
   FE_BUY_MORE_HINTS_CLICKED = 11,
   };

//how we make the bonus stars run proccessing.
bool UpdateBonusStars;
/// <summary>
/// When true, the next Update repositions the bonus stars fully once, even if the grid is not
/// scrolling; it is cleared right after use.
/// </summary>
bool UpdateStarsThisFrame;
bool UpdateDiamondsThisFrame;
int WhichBonusStar;
  /// <summary>
  /// Set when the next star in the ring may be revealed. doUpdateBonusStars clears it after
  /// revealing one star and starts Animations.BonusStarTimer.
  /// </summary>
  public bool StartNewBonusStar;
  /// <summary>
  /// Level-up state polled by Update. 0 is idle; 1 means the next-level box has been brought on; 2
  /// opens the Mountain popup and becomes 3; 4 advances with any social bonus; 5 starts a video;
  /// 255 waits for that video; 6 advances with the video bonus.
  /// </summary>
  public int NextLevelStatus;
  public bool AwardRateThisAppBonus;
  public bool AllowRateThisApp;
  /// <summary>
  /// Index of the word whose solve opens the BonusHint popup instead of advancing directly.
  /// GetNextBonusNum computes it.
  /// </summary>
  public int bonusWordNum;
  bool AwardVideoWatchedBonus;

/// <summary>
/// Turns the bonus-star ring on only when the bonus word's tiles exist in WordLetterObjects, and
/// turns it off once every word is done. A fresh start (stars hidden, counter reset, first reveal
/// requested) happens only on the change from off to on, so calling it again while the ring runs
/// does not restart it.
/// </summary>
void SetBonusStarsFlag()
   {
   if (bonusWordNum >= goData.TotalWordClues)
      {
      //stop doing the animation
      UpdateBonusStars = false;

      for (int f = 0; f < 52; f++)
         {
         BonusStars[f].SetActive(false);
         }
      return;
      }
   GoWordClue wordClue = goData.GetWordClue(bonusWordNum);

   CrosswordLetter[] letters;

   if (WordLetterObjects.TryGetValue(wordClue.Index, out letters))
      {
      //added this check in as when we get the bottom level we could be chopped off screen
      if (UpdateBonusStars == false)
         {
         UpdateBonusStars = true;
         WhichBonusStar = 0;
         StartNewBonusStar = true;

         for (int f = 0; f < 52; f++)
            {
            BonusStars[f].SetActive(false);
            }
         }
      }
   else
      {
      //stop doing the animation
      UpdateBonusStars = false;

      for (int f = 0; f < 52; f++)
         {
         BonusStars[f].SetActive(false);
         }
      }
   }

/// <summary>
/// Chooses the next bonus word as the last index of a block of BonusWordNumber words. Any candidate
/// whose following index is a multiple of 10 is pushed 5 further on, because those slots are where
/// levels tend to end. With BonusWordNumber 7 and current word 23, the result is (23/7+1)*7-1 = 27;
/// 28 is not a multiple of 10, so it stays 27.
/// </summary>
void GetNextBonusNum(bool firstRun)
   {
   int currentWord = PlayerProgress.GetCurrentWord();

   if (firstRun)
      {
      // On the first run, take the end of the block just passed so a pending bonus the player has
      // not reached yet is kept. With BonusWordNumber 10 and word 23 this gives 19, which moves on
      // to 24; since 23 <= 24 the bonus stays 24.
      int thisBonusWordNum = currentWord / BonusWordNumber * BonusWordNumber - 1;

      if (thisBonusWordNum < 0)
         thisBonusWordNum = 0;
      if ((thisBonusWordNum + 1) % 10 == 0)
         {
         thisBonusWordNum = thisBonusWordNum + 5;

         // The early return skips the final shift below, which has already been applied in this
         // branch.
         if (currentWord <= thisBonusWordNum)
            {
            bonusWordNum = thisBonusWordNum;
            return;
            }
         else 
            {
            // The shifted bonus is already behind the player, so take the end of the next block
            // instead.
            bonusWordNum = (currentWord / BonusWordNumber + 1) * BonusWordNumber - 1;
            }
         }
      else
         {
         bonusWordNum = (currentWord / BonusWordNumber + 1) * BonusWordNumber - 1;
         }
      }
   else
      {
      // Later runs always jump to the end of the block after the current word. For example, word
      // 30 with spacing 10 gives 39, and the check below turns it into 44.
      bonusWordNum = (currentWord / BonusWordNumber + 1) * BonusWordNumber - 1;
      }
   // Example: a candidate of 29 gives 30 % 10 == 0, so the bonus becomes word 34.
   if ((bonusWordNum + 1) % 10 == 0)
      {
      bonusWordNum = bonusWordNum + 5;
      }
   }

/// <summary>
/// True while the level-diamond ring is shown and updated each frame in Update.
/// </summary>
bool UpdateLevelDiamonds;
int WhichLevelDiamond;
/// <summary>
/// Set when the next diamond may appear. doUpdateLevelDiamonds clears it and starts
/// Animations.LevelDiamondTimer.
/// </summary>
public bool StartNewLevelDiamond;
/// <summary>
/// Index of the selection button last pressed. ButtonDown records it and ButtonUp and ButtonExit
/// use it to restore that button.
/// </summary>
int whichButtonNum;

/// <summary>
/// Same gating as SetBonusStarsFlag, for the diamonds around the last word of the current level
/// (NextLevelNum - 1, or the last clue when the level ends past it). NextLevelNum must already be
/// set by GetLevelFromWordNum.
/// </summary>
void SetNextLevelFlag()
   {
   if (PlayerProgress.GetCurrentWord() >= goData.TotalWordClues)
      {
      UpdateLevelDiamonds = false;
      for (int f = 0; f < 52; f++) { LevelDiamonds[f].SetActive(false); }
      return;
      }

   // Index NextLevelNum - 1 is the last word of the level, because NextLevelNum counts words (for
   // example 30 words end at index 29).
   GoWordClue wordClue = goData.GetWordClue(Math.Min(NextLevelNum, goData.TotalWordClues) - 1);

   CrosswordLetter[] letters;

   if (WordLetterObjects.TryGetValue(wordClue.Index, out letters))
      {
      if (UpdateLevelDiamonds == false)
         {
         UpdateLevelDiamonds = true;
         WhichLevelDiamond = 0;
         StartNewLevelDiamond = true;

         for (int f = 0; f < 52; f++) { LevelDiamonds[f].SetActive(false); }
         }
      }
   else
      {
      UpdateLevelDiamonds = false;

      for (int f = 0; f < 52; f++) { LevelDiamonds[f].SetActive(false); }
      }
   }

/// <summary>
/// Active text colours for the chosen background profile. SetBackground copies them from the
/// matching lists, so they must be set before any tile is coloured.
/// </summary>
public Color GridTextColour;
public Color GridFadedTextColour;
public Color PanelTextColour;

/// <summary>
/// Indexed by PlayerProgress.GetProfileNumber() in SetBackground, so each list needs one entry per
/// background in BackgroundList.
/// </summary>
public Color[] GridTextColourList;
public Color[] GridFadedTextColourList;
public Color[] PanelTextColourList;

/// <summary>
/// True while Update slides every tile to centre the new current word. GoToNextWord sets it, and
/// Update clears it once both axes are done.
/// </summary>
bool puzzleScrolling;
   /// <summary>
   /// Start and target positions of the tracked tile (LetterToCheckY) on the Y axis, set by
   /// GoToNextWord.
   /// </summary>
   int StartPointY;
   int EndPointY;
   /// <summary>
   /// Direction flags used only to decide which side of the target counts as overshoot while
   /// clamping the sine motion in Update.
   /// </summary>
   bool ScrollDown;
   int StartPointX;
   int EndPointX;
   bool ScrollLeft;
   bool XScrollDone;
   bool YScrollDone;
   /// <summary>
   /// First tile of the new current word. The scroll measures its progress by this tile and applies
   /// the same shift to every other tile.
   /// </summary>
   CrosswordLetter LetterToCheckY;
/// <summary>
/// Indices inside the new current word of the tiles that share a cell with the previous word and
/// with the word before that. DehighlightWord sets them and HighlightWord reads them, so
/// DehighlightWord must run first.
/// </summary>
int NewPosMatch, NewPosMatch2;

/// <summary>
/// Remaining wait until the next free video, as mm:ss, e.g. 125 seconds gives "02:05".
/// </summary>
public string TimeLeftToAllowMovieString;
/// <summary>
/// Index of the first empty tile in the current word. It equals the word length when every tile is
/// filled, or after a solve, and placing letters is blocked in that state.
/// </summary>
int currentLetterIndex;
/// <summary>
/// Set by ClickedSolveLetter just before it calls ClickedSelectionLetter, so the hinted tile stays
/// non-interactive and cannot be taken back. ClickedSelectionLetter clears it on every exit path.
/// </summary>
bool makePermanent = false;
/// <summary>
/// Seconds since the current small scroll began. It drives the sine curve in Update.
/// </summary>
float ElapsedTime;

/// <summary>
/// Tiles of every word currently built, in letter order, keyed by clue Index. A key is present
/// exactly while its tiles exist. A cell shared by two words has one tile in each array, and one of
/// the two is kept hidden.
/// </summary>
Dictionary<int, CrosswordLetter[]> WordLetterObjects = new Dictionary<int, CrosswordLetter[]>();

/// <summary>
/// Singleton backing field, assigned in Awake.
/// </summary>
private static CrosswordGrid m_component;
//for showing up buy more hints
int BuyMoreHintsStatus = 0;
int NextMoveTime;
/// <summary>
/// Frame time carried over between once-per-second checks of the free-video timer.
/// </summary>
float filmAvailableTimeDelta = 0;
/// <summary>
/// True once the free-video wait has run out. Only checkNewMovieAvailableTime sets it, and the two
/// video callbacks clear it after a clapperboard video.
/// </summary>
public bool CanShowAMovieFlag = false;

public string userID;

public bool MoreGamesAvailable;

/// <summary>
/// Kept static so MoreGamesPressed can retry loading with the same settings.
/// </summary>
public static Common.MoreGames.Config MGconfig;

//big scroll coords
int BigScrollStartX;
int BigScrollEndX;
int BigScrollStartY;
int BigScrollEndY;
int BigScrollEndHalfY;
/// <summary>
/// 0 when no big scroll runs; 1 while the startup scroll animates, with input ignored; 2 while it
/// is held back behind the Mountain popup. Update returns early for any non-zero value.
/// </summary>
public int DoingBigScroll;
/// <summary>
/// Vertical distance between clue 0's start position and the position at which the current word is
/// centred.
/// </summary>
int BigScrollDistY;
int BigScrollDistHalfY;
int BigScrollDistX;
public GameObject BodgeObject;
public GameObject ScrollBlur;
public Text NumSolvedwordsText;
public PostProcessingProfile[] ProfileArray;

public Text SolveLetterText;
public Text SolveLetterBacksideText;
public Text RemoveLettersText;
public Text RemoveLettersBacksideText;
public Text HintsBackgroundText;
public Text HintsBackgroundBacksideText;
public Text HintsBackgroundBacksideTextNum;

public Sprite[] BackgroundList;
public GameObject Background;
public Sprite[] SelectionPanelList;
public GameObject SelectionPanel;

/// <summary>
/// Bonus-popup video state polled by Update: 1 advances, 2 starts a video, 255 waits for it, 3
/// advances and grants the bonus animation.
/// </summary>
public int AwardBonusForWatchingMovieStatus;
/// <summary>
/// Code telling Animations.AwardBonus which bonus to show. Update sets values 0 to 10 depending on
/// the source and on the social flags.
/// </summary>
public int WhichBonusGiven;
/// <summary>
/// Set to 1 when the daily reward popup is closed either way. Update then plays the bonus animation
/// once no popup is open.
/// </summary>
public int AwardBonusForDailyReward;
public GameObject BonusGiftIcon;
public GameObject BonusGiftIconDailyReward;
public GameObject BonusGiftIconLevelup;

public GameObject FacebookButton;
public GameObject TwitterButton;
public GameObject FacebookButtonLowerText;
public GameObject TwitterButtonLowerText;
public GameObject ShareUpperText;
public GameObject ShareLowerText;
/// <summary>
/// Set when the share buttons are pressed, at which point they are hidden until reset elsewhere.
/// </summary>
public bool PressedFacebookFlag;
public bool PressedTwitterFlag;
/// <summary>
/// True if the latest Facebook or Twitter share used that day's reward allowance. Update adds it to
/// the level-up bonus code and then clears it.
/// </summary>
public bool AwardFacebookHint;
public bool AwardTwitterHint;
public GameObject WhiteOut;

/// <summary>
/// Words per level, in order: the first levels end at 10, 20 and 30 words, the next three step by
/// 20, and so on. Past the end of the table every level is 70 words long.
/// </summary>
public int[] LevelGaps = new int[] { 10, 10, 10, 20, 20, 20, 30, 30, 30, 40, 40, 40, 50, 50, 50, 50, 50, 50, 50, 50, 50, 50, 50, 50, 50, 50, 50, 50, 50, 50, 50, 50, 50, 50, 50, 50, 60, 60, 60, 60, 60, 60, 60, 60, 60, 60, 60, 60, 60, 60, 60, 60, 60, 60, 60, 60, 60, 60, 60, 60, 60, 60, 60, 60, 60, 60, 70 };

/// <summary>
/// Big scroll duration limit in seconds. The animation also ends earlier if the reference reaches
/// BigScrollEndY.
/// </summary>
float TotalTimeBigScroll = 10.0f;
/// <summary>
/// Current big scroll speed in anchored units per frame. Start sets it to 10.
/// </summary>
float BigScrollAcceleration = 1.0f;
/// <summary>
/// Per-frame speed multiplier while the big scroll speeds up.
/// </summary>
float Acceleration1 = 1.15f;
/// <summary>
/// Growth rate used both to plan the braking and to divide the speed while slowing down, so the
/// slowdown retraces the planned series.
/// </summary>
float Acceleration2 = 1.05f;

public static CrosswordGrid comp
   {
   get { return m_component; }
   }

/// <summary>
/// Volumes saved before a video mutes the game, and restored by ExitedVideo or OnVideoAdPlayed.
/// </summary>
float StoreMusicVolume;     //for storeing music volume while playing a movine
float StoreSFXVolume;

/// <summary>
/// Runs before any Start, so other components can use CrosswordGrid.comp from their own Start.
/// </summary>
void Awake()
   {
   m_component = this;
   Application.targetFrameRate = 60;
   }

/// <summary>
/// Order matters here. Text and config are loaded before anything reads ConfigHandler. Progress is
/// loaded before any word index is used. SetBackground runs before tiles are coloured. The level is
/// computed before the diamond and star flags are set.
/// </summary>
void Start()
   {
    // OnVideoAdPlayed becomes the completion callback for every video shown through
    // VideoAdCascade, including the clapperboard, bonus-popup and level-up videos.
    VideoAdCascade.instance.SetVideoOnCompleteAction(OnVideoAdPlayed);
   //More Games stuff
   MGconfig = new Common.MoreGames.Config();
   MGconfig.gameId = "crosswordclimber";
   MGconfig.language = SystemLanguage.English;
   MGconfig.live = true;
   MoreGamesAvailable = false;
   Common.MoreGames.Load(MGconfig);
   // The success and failure handlers only flip MoreGamesAvailable, which MoreGamesPressed checks
   // to decide between retrying the load and showing the list.
   Common.MoreGames.onLoadSucceeded += () =>
   {
      MoreGamesAvailable = true;
   };

   Common.MoreGames.onLoadFailed += () => 
   {
      MoreGamesAvailable = false;
   };

   Common.MoreGames.onClose += () => 
   {
   };
   //end More Games stuff

var isLive = false;
// Whether the bundle id contains the given prefix decides the flags passed to Common.AF below.
string bundleIdNow = AndroidUtils.bundleid;
if (bundleIdNow.Contains("com.valterix"))
	isLive = true;

// The debug and sandbox flags are the inverse of the bundle check, so both are off for bundles
// containing that prefix.
var isDebug = !isLive;
var isSandbox = !isLive;
Common.AF.Instance.Init(isDebug,isSandbox);

    // The text and config files must be parsed here, because ReloadConfig sets up the
    // ConfigHandler values read later in this method (for example BonusEveryXWords).
    string TheTextFile = Data.instance.GetText("Text");
    Dravevia.TextHandler.SetUpTextFile(TheTextFile,"ENGLISH");

    //I need to set up the game config now
    ReloadConfig();
    Exchange.comp.setupExchange();

    //player progress
    PlayerProgress.LoadProgress();

    // When the saved version is older, the twelve per-letter hint flags of the current word are
    // cleared before the version is updated.
    if (PlayerProgress.GetCurrentVersion() < PlayerProgress.GetNewVersion())
        {
        for (int f = 0; f < 12; f++)
            {
            PlayerProgress.SetSolvedLetters(f, 0);
            }
        PlayerProgress.SetCurrentVersion();
        }

    // userID stays unset until this coroutine runs about two seconds later, so analytics events
    // logged before then carry no player id.
    StartCoroutine(FAABootStuff());
    Purchases.comp.StartIAP();

    StartCoroutine(VungleInit());
    StartCoroutine(TapJoyInit());
    
       // Must come before any tile is coloured, because it sets GridTextColour,
       // GridFadedTextColour and PanelTextColour from the saved profile.
       SetBackground();

       // Uses PanelTextColour, which SetBackground has just set.
       SetUpTextObjects();

       StartCoroutine(HSExtra());

       AwardRateThisAppBonus = false;
       // After the player rates the app, the prompt is switched off for good and Update grants a
       // bonus on the next frame.
       RateThisApp.onRateNowOk += () =>
       {
           PlayerProgress.SetNoMoreRateThisApp();

           AwardRateThisAppBonus = true;
       };
       // Once notifications have been set up, any pending ones are cancelled here, and
       // OnApplicationFocus schedules them again when focus is lost.
       if (PlayerProgress.GetAskedAboutNotifications() == 1)
           {
           //cancel all their notifications so we can reset them
           LocalNotifications.instance.CancelAll();
           }

   Facebook.Unity.FB.Init();
   //init movie available time
   checkNewMovieAvailableTime();
   // Read before GetNextBonusNum runs at the end of Start, which divides by this value.
   BonusWordNumber = Dravevia.ConfigHandler.GetInt("BonusEveryXWords");

   int NumHintsFromPlayerPrefs = PlayerProgress.GetNumHints();
   HintsText.text = ("" + NumHintsFromPlayerPrefs);

   // The scroll blur image is used only on devices that AndroidUtils reports as having decent
   // shader support.
   AllowScrollBlur = true;
   if (AndroidUtils.decentShaderSupport() == false)
      {
      AllowScrollBlur = false;
      }

   int WordInCluesNow = PlayerProgress.GetCurrentWord();

   int PlayerProgWordInClues = WordInCluesNow;
   bool ScrollInToLimit = false;
   // Once every word is solved, the last word is shown instead and all of its letters are drawn
   // faded.
   if (PlayerProgWordInClues >= goData.TotalWordClues)
      {
      PlayerProgWordInClues = goData.TotalWordClues - 1;
      ScrollInToLimit = true;
      }

   GoWordClue initialClue = goData.GetWordClue(PlayerProgWordInClues);

   // The first word is laid out from fixed screen coordinates. Every other word is then positioned
   // from a tile it crosses.
   int initialLength = initialClue.Word.Length;

   int initialClueX = initialClue.X;
   int initialClueY = initialClue.Y;
   bool initialDown = initialClue.Down;

   int PreviousX = -1;
   int PreviousY = -1;

   // Offset of the previous word's start within this word. For a down word, Y decreases downward,
   // so initialY - prevY is the tile index where the previous word crosses; for an across word,
   // prevX - initialX is. That tile shows its letter already.
   if (PlayerProgWordInClues > 0)
      {
      GoWordClue PreviousClue = goData.GetWordClue(PlayerProgWordInClues - 1);
      PreviousX = PreviousClue.X - initialClueX;
      PreviousY = initialClueY - PreviousClue.Y;
      }

   int PreviousX2 = -1;
   int PreviousY2 = -1;

   // Checks whether the word three back overlaps this word's span on both axes. If it does, the
   // shared tile is filled in too.
   if (PlayerProgWordInClues > 2)
      {
      GoWordClue PreviousClue = goData.GetWordClue(PlayerProgWordInClues - 3);

      bool ClueIsTouching = true;

      // When the three-back word is across, this word is down: the X check uses that word's
      // horizontal span and the Y check this word's vertical span.
      if (PreviousClue.Down == false)
         {
         int prevX = PreviousClue.X + PreviousClue.Word.Length;

         if (initialClueX < PreviousClue.X)
            ClueIsTouching = false;
         if (initialClueX > prevX)
            ClueIsTouching = false;

         // The variable is reused to hold the lowest row this down word reaches.
         prevX = initialClueY - initialClue.Word.Length;      //prev y is the plus/up

         if (PreviousClue.Y > initialClueY)
            ClueIsTouching = false;

         if (PreviousClue.Y < prevX)
            ClueIsTouching = false;
         }
      else
         {
         int prevX = initialClueX + initialClue.Word.Length;

         if (PreviousClue.X < initialClueX)
            ClueIsTouching = false;
         if (PreviousClue.X > prevX)
            ClueIsTouching = false;

         prevX = PreviousClue.Y - PreviousClue.Word.Length;      //prev y is the plus/up

         if (initialClueY > PreviousClue.Y)
            ClueIsTouching = false;

         if (initialClueY < prevX)
            ClueIsTouching = false;
         }

      // If the test fails, PreviousX2/Y2 stay -1, which matches no tile index.
      if (ClueIsTouching == true)
         {
         PreviousX2 = PreviousClue.X - initialClueX;
         PreviousY2 = initialClueY - PreviousClue.Y;
         }
      }

   
      // Centres the word on x = 0 for across and shifts it up for down. A 5-letter across word
      // gives (5*90 + 4*4)/2 = 233, and -45 + 233 = 188, so xShift = -188; the tiles then run from
      // -188 to -188 + 4*94 = 188.
      int xShift = 0;
      int yShift = 0;
      if (initialDown)
         {
         yShift = -45 + ((initialLength * (tileSize) + (initialLength - 1) * tileGap) / 2);
         }
      else
         {
         xShift = -45 + (((initialLength) * (tileSize) + (initialLength - 1) * tileGap) / 2);
         xShift = -xShift;
         }

      // Down words start StartYOffset higher than the centring alone would put them.
      yShift = yShift + StartYOffset;

      int defaultX = xShift;
      int defaultY = yShift;

      CrosswordLetter[] tempCrossArray = new CrosswordLetter[initialLength];
      //creating the letters
      for (int F = 0; F < initialLength; F++)
         {
      // Each letter gets its own tile. A cell shared with another word also has a tile in that
      // word, and only one of the two is shown.
      CrosswordLetter gridLetterObject = Instantiate(prefabGridLetter);

      RectTransform rt = gridLetterObject.gameObject.transform as RectTransform;
      rt.SetParent(gridPanel.transform, false);
      rt.anchoredPosition = new Vector2(defaultX, defaultY);

      //now activate it
      gridLetterObject.gameObject.SetActive(true);
      gridLetterObject.SolutionLetter = initialClue.Word[F];
      tempCrossArray[F] = gridLetterObject;

      int buttonNum = F;
      // The lambda captures a fresh copy (buttonNum) per loop pass, so each tile reports its own
      // index rather than the final loop value.
      UnityAction buttonFunction = () => ClickedGridLetter(buttonNum);
      gridLetterObject.GetComponent<Button>().onClick.RemoveAllListeners();
      gridLetterObject.GetComponent<Button>().onClick.AddListener(buttonFunction);

      // Tiles start non-interactive. They become clickable only after the player places a letter
      // that is not a hint.
      gridLetterObject.ButtonInteraction(false);

      if (initialDown)
         {
         defaultY = defaultY - 94;

         // Crossing cells and letters already revealed by a hint are shown in full colour. All
         // other tiles stay blank for the player to fill.
         if (F == PreviousY || F == PreviousY2 || IsThisASolvedLetter(F))
            {
            gridLetterObject.SetLetterAnim(initialClue.Word[F], false);
            gridLetterObject.SetLetterColour(GridTextColour);
            }

         // In the finished state every letter is drawn faded with the solved-word background. This
         // runs after the block above, so it overrides the full colour.
         if (ScrollInToLimit == true)
            {
            gridLetterObject.SetLetterAnim(initialClue.Word[F], false);
            gridLetterObject.SetLetterColour(GridFadedTextColour);
            gridLetterObject.SetBackgroundStartColourAlpha(BackgroundAlphaBelowCurrentWord);
            }
         }
      else
         {
         defaultX = defaultX + 94;

         if (F == PreviousX || F == PreviousX2 || IsThisASolvedLetter(F))
            {
            gridLetterObject.SetLetterAnim(initialClue.Word[F], false);
            gridLetterObject.SetLetterColour(GridTextColour);
            }

         if (ScrollInToLimit == true)
            {
            gridLetterObject.SetLetterAnim(initialClue.Word[F], false);
            gridLetterObject.SetLetterColour(GridFadedTextColour);
            gridLetterObject.SetBackgroundStartColourAlpha(BackgroundAlphaBelowCurrentWord);
            }
         }
         }

      // Registering the current word first lets the neighbour builders find it as their starting
      // point.
      WordLetterObjects.Add(initialClue.Index, tempCrossArray);

      // Words below are built first. EndPointY is zeroed before building above because
      // GetNewWordsAboveCurrent subtracts it in its off-screen test, and here no scroll target is
      // pending yet.
      GetNewWordsBelowCurrent();
      EndPointY = 0;
      GetNewWordsAboveCurrent();

      // Passing true sets the clue text and selection letters at once, with no animation.
      SetUpNextClue(true);

      // If the discard hint was used on this word before quitting, the extra letters are removed
      // again so the panel matches the saved state.
      if (PlayerProgress.GetUsedDiscardLetters() == 1)
         {
         RemoveExcessLetters();
         }

   // SetCurrentLevelText runs GetLevelFromWordNum, which sets NextLevelNum. SetNextLevelFlag
   // depends on that value.
   SetCurrentLevelText();
   SetNextLevelNumber();
   UpdateLevelDiamonds = false;
   StartNewLevelDiamond = false;
   // Makes the first Update place every diamond, even though nothing is scrolling.
   UpdateDiamondsThisFrame = true;
   SetNextLevelFlag();
   // true keeps a bonus inside the current block that the player has not reached yet.
   GetNextBonusNum(true);
   UpdateStarsThisFrame = true;
   StartNewBonusStar = false;
   UpdateBonusStars = false;
   SetBonusStarsFlag();
   BonusText.SetActive(false);
   AwardVideoWatchedBonus = false;

   TouchedLetter.gameObject.SetActive(false);
   // The solved-words counter stays hidden until a solve animation shows it.
   NumSolvedwordsText.gameObject.SetActive(false);

   //scroll up all letters
   if (PlayerProgress.GetCurrentWord() > 0 && WordInCluesNow < goData.TotalWordClues)
      {
      // The startup scroll runs only for a returning player with words still left. It animates the
      // pooled tiles from clue 0 up to the current word.
      DoingBigScroll = 1;
      TotalTimeBigScroll = 10.0f;
      ElapsedTimeBigScroll = 0;
      BigScrollAcceleration = 10;
      BigScrollStatus = 0;

      //we need to turn off the canvasgroup - it has more letters in it
      CanvasGroup canvasGroup = gridPanel.GetComponent<CanvasGroup>();
      // Hides the real grid while the pooled tiles draw the scroll, because the real grid would
      // show a second copy of the current area.
      canvasGroup.alpha = 0;

      //and disable the big scroll letters
      for (int f = 0; f < numBigScrollLetterPrefabs; f++)
         {
         // The pool is cleared first. DrawBigScrollTiles switches on only the slots it fills.
         BigScrollLetters[f].gameObject.SetActive(false);
         }

      //now set up the various word coords
      currentScrollWord = 0;

      // The scroll starts with clue 0 on screen and every other word placed relative to it.
      GoWordClue wordClue = goData.GetWordClue(0);

      int jInitLength = wordClue.Word.Length;

      int jInitClueX = wordClue.X;
      int jInitClueY = wordClue.Y;
      bool jDown = wordClue.Down;

      // For a down first word the column is centred on grid X 6. For example, X = 8 gives xShift =
      // 2 * 94 = 188, and X = 4 gives -188.
      if (wordClue.Down)
         {
         xShift = 0;

         if (jInitClueX == 6)
            {
            xShift = 0;
            }
         else if (jInitClueX > 6)
            {
            xShift = (jInitClueX - 6) * 94;
            }
         else
            {
            xShift = (6 - jInitClueX) * 94;
            xShift = -xShift;
            }

         // Shifts a down first word up by half its height, less one half-tile, so it sits near the
         // middle.
         yShift = -47 + ((jInitLength * (tileSize) + jInitLength * tileGap) / 2);
         }
      else
         {
         yShift = 0;
         // An across first word starts at a fixed left offset at the base height.
         xShift = -517;
         yShift = yShift + StartYOffset;
         }

      ReferenceCoordsForBigScroll.x = xShift;
      ReferenceCoordsForBigScroll.y = yShift;
      StoreReferenceCoordsForBigScrollY = ReferenceCoordsForBigScroll.y;

      BigScrollStartX = xShift;
      BigScrollStartY = yShift;

      // The current word's position relative to clue 0 in grid steps decides where the scroll must
      // end.
      GoWordClue wordClue2 = goData.GetWordClue(PlayerProgress.GetCurrentWord());

      int kInitClueX = wordClue2.X;
      int kInitClueY = wordClue2.Y;
      int kInitLength = wordClue2.Word.Length;

      xShift = (kInitClueX - jInitClueX) * 94;
      yShift = (kInitClueY - jInitClueY) * 94;

      // Adds the same half-length centring used in Start, along the word's own direction.
      if (wordClue2.Down)
         {
         yShift = yShift - (-45 + ((kInitLength * (tileSize) + (kInitLength - 1) * tileGap) / 2));
         }
      else
         {
         xShift = xShift - -(int)-45 + ((kInitLength * (tileSize) + (kInitLength - 1) * tileGap) / 2);
         }

      yShift = yShift + (int)ReferenceCoordsForBigScroll.y;

      // X is negated because the grid moves the opposite way to bring the current word to the
      // centre.
      BigScrollEndX = -xShift;

      BigScrollDistX = BigScrollEndX - BigScrollStartX;

      // The vertical distance is measured from the starting reference, so BigScrollEndY lies that
      // far below the start. Moving the grid down by that much brings the current word to where
      // clue 0 started.
      BigScrollDistY = yShift - (int)ReferenceCoordsForBigScroll.y;
      BigScrollEndY = (int)ReferenceCoordsForBigScroll.y - BigScrollDistY;
      // The halfway height is where Update switches from speeding up to braking.
      BigScrollEndHalfY = (int)ReferenceCoordsForBigScroll.y - BigScrollDistY / 2;

      // The blur overlay is shown only when the device allows it. Update drives its alpha from the
      // scroll speed.
      ScrollBlur.SetActive(AllowScrollBlur);

      // Draws the first frame at the starting position before Update starts moving it.
      DrawBigScrollTiles();

      ElapsedTimeBigScroll = 0;
      }
      else
      {
      // No startup scroll, so input is accepted at once.
      DoingBigScroll = 0;
      }

   NextLevelStatus = 0;
   // From word 10 onward the Mountain popup opens at startup. ShownMountain false marks it as the
   // startup case, and the big scroll is held at state 2 while the popup is open.
   if (PlayerProgress.GetCurrentWord() >= 10)
      {
      ShownMountain = false;
      PopupController.comp.AddPopup(PopupController.WhichPopup.Mountain, 0);
      DoingBigScroll = 2;
      }
   }

/// <summary>
/// Reads the saved flag for position num of the current word. The flag is set when a hint reveals
/// that letter and cleared when the word is solved.
/// </summary>
bool IsThisASolvedLetter(int num)
   {
   if (PlayerProgress.GetSolvedLetters(num) == 1)
      return true;
      
   return false;
   }
   
/// <summary>
/// Shows either the free-video message or the remaining wait, and tilts both clapperboard lids to
/// match. With the video available the lid sits at 25 degrees; otherwise it sits at 25 - 25 *
/// remaining / timetowait, e.g. 150 of 300 seconds left gives 12.5 degrees, closing toward 0 as the
/// wait grows.
/// </summary>
void SetClapperBoardTimerText(uint time)
   {
   float initAngle = 25.0f;

   if (CanShowAMovieFlag == true)
      {
      ClapperboardTimerText.text = Dravevia.TextHandler.GetString("freehintMess");
      }
   else
      {
      uint remainingTime = time;

      // Example: 125 seconds gives 2 minutes and 5 seconds, both zero-padded to "02:05".
      uint numMins = remainingTime / 60;
      uint numSecs = remainingTime % 60;

      string numMinsString;
      if (numMins < 10)
         numMinsString = "0" + numMins;
      else
         numMinsString = "" + numMins;

      string numSecsString;
      if (numSecs < 10)
         numSecsString = "0" + numSecs;
      else
         numSecsString = "" + numSecs;

      TimeLeftToAllowMovieString = numMinsString + ":" + numSecsString;

      ClapperboardTimerText.text = "" + TimeLeftToAllowMovieString;

      //amount we need to remove
      uint totalTime = PlayerProgress.timetowait;
      // Fraction of the full wait still left. This is 1 just after a video is watched and near 0
      // just before the next one is allowed.
      float percentComplete = (float)remainingTime / (float)totalTime;

      percentComplete = percentComplete * 25.0f;
      initAngle = initAngle - percentComplete;
      }

   Vector3 tempRotVector = Vector3.zero;

   tempRotVector.z = initAngle;

   // The lid on the game screen and the copy in the store are both set to the same angle.
   RectTransform rt = ClapperLid.transform as RectTransform;

   rt.localEulerAngles = tempRotVector;

   rt = ClapperLidStore.transform as RectTransform;

   rt.localEulerAngles = tempRotVector;
   }

/// <summary>
/// Called once a second from Update and once in Start. It only ever sets the flag to true; the
/// video callbacks clear it. When the time has passed, the unsigned difference below is not used as
/// a time, because the flag makes SetClapperBoardTimerText show the message and a fixed angle
/// instead.
/// </summary>
public void checkNewMovieAvailableTime()
   {
   uint curTime = PlayerProgress.GetTimeStamp();
   uint nextMoveTime = PlayerProgress.GetNextMovieAvailableTimeStamp();

   if (curTime >= nextMoveTime)
      {
      //allow animation and allow to show a movine
      CanShowAMovieFlag = true;
      }

   SetClapperBoardTimerText(nextMoveTime - curTime);
   }

/// <summary>
/// Passes val to PlayerProgress.SetNumHints and shows the count read back from it. The hint actions
/// here call it with -1 to spend a hint.
/// </summary>
public void SetNumHintsText(int val)
   {
   PlayerProgress.SetNumHints(val);

   int NumHints = PlayerProgress.GetNumHints();

   HintsText.text = "" + NumHints;
   }

/// <summary>
/// Picks a random capital letter, excluding Q, by rejection. Random.Range(0, 26) returns 0 to 25,
/// and adding 65 maps that onto 'A' to 'Z'.
/// </summary>
char GetRandomLetter()
   {
   char returnChar = 'A';

   bool loop = true;

   while (loop == true)
      {
      //get random rounded num between 0 and 25
      returnChar = (char)(Random.Range(0, 26));

      returnChar = (char)(returnChar + 65);

      if (returnChar != 'Q')
         loop = false;
      }

   return returnChar;
   }

/// <summary>
/// Fills the twelve selection buttons with the current word's letters plus random filler, then
/// shuffles them. The generator is seeded with word index * 100, so a given word always gets the
/// same letters in the same order, even after a restart; this keeps saved hint and discard state in
/// line with the panel. The caller's Random.state is saved and restored, so other random use is
/// unaffected.
/// </summary>
public void SetUpNextClueSelectionLetters(bool doReturn)
   {
   int WordInClue = PlayerProgress.GetCurrentWord();

   // In the finished state the last word is used, so the panel still shows something.
   if (WordInClue >= goData.TotalWordClues)
      WordInClue = goData.TotalWordClues - 1;

   Random.State temp = Random.state;

   //seed Random based on the word number
   int seed = (WordInClue * 100);
   Random.InitState(seed);

   //should be currWord that player is on
   GoWordClue wordClue = goData.GetWordClue(WordInClue);

   // clear all previous text and put in the new text
   int wordLength = wordClue.Word.Length;

   // The first wordLength buttons get the answer letters in order and the rest get filler. The
   // shuffle below then hides which is which.
   for (int F = 0; F < 12; F++)
      {
      CrosswordSelectionLetter tempCS = SelectionLetterList[F];

      if (F < wordLength)
         {
         tempCS.SelectedLetter = wordClue.Word[F];
         }
      else
         {
         //random letter
         tempCS.SelectedLetter = GetRandomLetter();
         }

      tempCS.gameObject.SetActive(true);
      // Every button is re-enabled here. Buttons whose letter is already in the grid are switched
      // off again below.
      tempCS.ButtonInteraction(true);        //enable button interaction

      tempCS.ButtonColourNonTransparent();
      }

   //now rotate
   for (int PP = 0; PP < 12; PP++)
      {
      // Each of the twelve buttons swaps with a random partner, which may be itself.
      int val = Random.Range(0,12);

      CrosswordSelectionLetter tempCS = SelectionLetterList[PP];
      CrosswordSelectionLetter tempCS2 = SelectionLetterList[val];

      char tempLetter = tempCS.SelectedLetter;
      tempCS.SelectedLetter = tempCS2.SelectedLetter;
      tempCS2.SelectedLetter = tempLetter;
      }

   //also turn off buttons that are already down
   CrosswordLetter[] letters;
   // Assumes the current word's tiles have been built. They are always added to WordLetterObjects
   // before this runs.
   WordLetterObjects.TryGetValue(wordClue.Index, out letters);
   for (int F = 0; F < letters.Length; F++)
      {

      CrosswordLetter tempCL = letters[F];

      // For each tile that already holds a letter, the first still-enabled button with that same
      // letter is disabled and linked to the tile. With duplicate letters, each filled tile
      // therefore claims a different button.
      if (tempCL.IsActive() == true)
         {
         char Letter = tempCL.PlayerLetter;
         for (int PP = 0; PP < 12; PP++)
            {
            CrosswordSelectionLetter tempCS = SelectionLetterList[PP];
            if (tempCS.isInteractable() == true)
               {
               char Letter2 = tempCS.SelectedLetter;
               if (Letter == Letter2)
                  {
                  //this is the selection letter that is no longer there
                  tempCS.ButtonInteraction(false);
                  tempCS.TextColourDisabled();

                  //now store the index for when you touch a letter in the crossword
                  tempCL.WhichSelectionButtonTouched = PP;

                  break;
                  }
               }
            }
         }
      }
   // Recomputes the first empty tile now that the panel is rebuilt.
   GetNewIndex();

   Random.state = temp;
   }

/// <summary>
/// On startup the clue and buttons are set immediately. After a solve, the Animations coroutines
/// change them on screen.
/// </summary>
void SetUpNextClue(bool startup)
   {
   int initWord = PlayerProgress.GetCurrentWord();

   if (startup == true)
      {
      GetClueText();
      SetUpNextClueSelectionLetters(true);
      }
   else
      {
      StartCoroutine(Animations.ChangeClueText(ClueText));
      StartCoroutine(Animations.ChangeSelectionLetters(SelectionLetterList));
      }
   }

/// <summary>
/// Sets currentLetterIndex to the first tile that is not filled, or to the word length if all are
/// filled. Example: tiles A, B, empty, D give index 2. When a gap exists, error marks are cleared
/// from every tile of the word.
/// </summary>
void GetNewIndex()
   {
   int WordInClue = PlayerProgress.GetCurrentWord();

   if (WordInClue >= goData.TotalWordClues)
      WordInClue = goData.TotalWordClues - 1;

   GoWordClue wordClue = goData.GetWordClue(WordInClue);

   CrosswordLetter[] letters;
   WordLetterObjects.TryGetValue(wordClue.Index, out letters);

   currentLetterIndex = 0;
   while (currentLetterIndex < wordClue.Word.Length)
      {
      CrosswordLetter tempCL = letters[currentLetterIndex];

      if (tempCL.IsActive() == false)
         {
            break;
         }

      currentLetterIndex++;
      }

   if (currentLetterIndex < wordClue.Word.Length)
      {
      for (int F = 0; F < letters.Length; F++)
         {
         CrosswordLetter tempCL = letters[F];
         tempCL.HideError();
         }                                       //end F loop
      }                                          //end if
   }

/// <summary>
/// Returns the answer letter of the next empty tile, or char 0 when the game is finished or the
/// word has no gap. Callers must treat 0 as "nothing to reveal".
/// </summary>
public char GetNextLetterChar()
   {
   int WordInClue = PlayerProgress.GetCurrentWord();

   if (WordInClue >= goData.TotalWordClues)
      {
      return (char)0;
      }

   GoWordClue wordClue = goData.GetWordClue(WordInClue);

   if (currentLetterIndex >= wordClue.Word.Length)
      {
      return (char)0;
      }

   CrosswordLetter[] letters;
   WordLetterObjects.TryGetValue(wordClue.Index, out letters);

   char temp = letters[currentLetterIndex].SolutionLetter;

   return temp;
   }

/// <summary>
/// Index of the next tile to fill. It equals the word length when none is open.
/// </summary>
public int GetNextLetterCharIndex()
   {
   return currentLetterIndex;
   }

public int GetNextLevelNum()
   {
   return NextLevelNum;
   }

/// <summary>
/// Shares a level page link. The zero-based level from GetLevelFromWordNum is padded to three
/// digits (level 7 gives "007.php") and replaces every "x" in the text template. Only the first
/// share per allowance marks AwardFacebookHint; DealWithGivingDailyRewards restores the allowance
/// each new day.
/// </summary>
public void ClickedFacebook()
   {
   string postURL = "";
   postURL = Dravevia.TextHandler.GetString("facebooklinkURLMess");

   string pageName = "";
   int curLevel = GetLevelFromWordNum();

   if (curLevel < 10)
      pageName = "00" + curLevel + ".php";
   else if (curLevel < 100)
      pageName = "0" + curLevel + ".php";
   else
      pageName = "" + curLevel + ".php";

   // String.Replace swaps every lower-case "x" in the template, so the template must contain that
   // character only where the page name goes.
   postURL = postURL.Replace("x", pageName);

   FacebookCC.comp.Post(postURL);

   if (PlayerProgress.GetAllowFacebookReward() == 1)
      {
      PlayerProgress.SetAllowFacebookReward(0);
      AwardFacebookHint = true;
      }
   else
      {
      AwardFacebookHint = false;
      }

   // The button and its caption are hidden after one use.
   PressedFacebookFlag = true;
   FacebookButton.SetActive(false);
   FacebookButtonLowerText.SetActive(false);
   }

/// <summary>
/// Tweets the level text from GetCurrentLevelText, which counts the word just solved. It consumes
/// the daily Twitter allowance in the same way as ClickedFacebook.
/// </summary>
public void ClickedTwitter()
   {
   string tweetText = "";
   tweetText = Dravevia.TextHandler.GetString("twitterMess") + " ";
   tweetText = tweetText + comp.GetCurrentLevelText() + ".";
   tweetText = tweetText + "\n\r\n\r" + Dravevia.TextHandler.GetString("twitterURLMess");

   Twitter.comp.PostTweet(tweetText);

   if (PlayerProgress.GetAllowTwitterReward() == 1)
      {
      PlayerProgress.SetAllowTwitterReward(0);
      AwardTwitterHint = true;
      }
   else
      {
      AwardTwitterHint = false;
      }

   PressedTwitterFlag = true;
   TwitterButton.SetActive(false);
   TwitterButtonLowerText.SetActive(false);
   }

/// <summary>
/// Handles a tap on a filled grid tile. It empties the tile, makes it non-interactive and
/// re-enables the selection button it came from, then recomputes the next empty tile. Since
/// currentLetterIndex is the lowest gap, the next letter placed fills this gap if it is the
/// earliest one.
/// </summary>
public void ClickedGridLetter(int buttonNum)
   {
   // Ignored during the big scroll, when the real grid is hidden.
   if (DoingBigScroll > 0)
      {
      return;
      }

   Sfx.instance.Play("selectletter");
   Sfx.instance.Play("selectletter");

   int WordInClue = PlayerProgress.GetCurrentWord();
   GoWordClue wordClue = goData.GetWordClue(WordInClue);

   CrosswordLetter[] letters;
   WordLetterObjects.TryGetValue(wordClue.Index, out letters);

   // char 0 is the empty value that IsActive and the solve checks treat as no letter.
   letters[buttonNum].PlayerLetter = (char)0;
   letters[buttonNum].ButtonInteraction(false);

   //give the letter back to the selection panel
   int whichSelection = letters[buttonNum].WhichSelectionButtonTouched;
   // WhichSelectionButtonTouched is written whenever a letter is placed in a tile, so this is the
   // button that letter came from.
   CrosswordSelectionLetter tempCS = SelectionLetterList[whichSelection];
   tempCS.ButtonInteraction(true);
   tempCS.TextColourEnabled();
   tempCS.PulseLetter();

   GetNewIndex();
   }

/// <summary>
/// When the pointer leaves the held button, the enlarged letter is hidden and the button restored.
/// A button already used up is left as it is.
/// </summary>
public void ButtonExit()
   {
   CrosswordSelectionLetter tempCS = SelectionLetterList[whichButtonNum];

   if (tempCS.isInteractable() == false)
      return;

   TouchedLetter.gameObject.SetActive(false);
   tempCS.ButtonColourNonTransparent();
   }

/// <summary>
/// Releasing a button undoes what ButtonDown showed. The tap itself is handled by
/// ClickedSelectionLetter.
/// </summary>
public void ButtonUp()
   {
   if (PlayerProgress.GetCurrentWord() >= goData.TotalWordClues)
      return;

   CrosswordSelectionLetter tempCS = SelectionLetterList[whichButtonNum];

   if (tempCS.isInteractable() == false)
      return;

   TouchedLetter.gameObject.SetActive(false);
   tempCS.ButtonColourNonTransparent();
   }

/// <summary>
/// ButtonDown0 to ButtonDown11 are parameterless entry points for button events. Each forwards its
/// fixed button index to ButtonDown.
/// </summary>
public void ButtonDown0()
   {
   ButtonDown(0);
   }

public void ButtonDown1()
   {
   ButtonDown(1);
   }

public void ButtonDown2()
   {
   ButtonDown(2);
   }

public void ButtonDown3()
   {
   ButtonDown(3);
   }

public void ButtonDown4()
   {
   ButtonDown(4);
   }

public void ButtonDown5()
   {
   ButtonDown(5);
   }

public void ButtonDown6()
   {
   ButtonDown(6);
   }

public void ButtonDown7()
   {
   ButtonDown(7);
   }

public void ButtonDown8()
   {
   ButtonDown(8);
   }

public void ButtonDown9()
   {
   ButtonDown(9);
   }

public void ButtonDown10()
   {
   ButtonDown(10);
   }

public void ButtonDown11()
   {
   ButtonDown(11);
   }

/// <summary>
/// Shows the enlarged letter above the pressed button. whichButtonNum is recorded before the
/// interactable check, so ButtonUp and ButtonExit look at the button last pressed even when it was
/// disabled.
/// </summary>
public void ButtonDown(int butNum)
   {
   if (DoingBigScroll > 0)
      return;

   if (PlayerProgress.GetCurrentWord() >= goData.TotalWordClues)
      return;

   // The selection sound is triggered several times in the same frame.
   Sfx.instance.Play("selectletter");
   Sfx.instance.Play("selectletter");
   Sfx.instance.Play("selectletter");

   whichButtonNum = butNum;

   CrosswordSelectionLetter tempCS = SelectionLetterList[butNum];

   if (tempCS.isInteractable() == false)
      return;

   TouchedLetter.gameObject.SetActive(true);
   TouchedLetter.TouchedSelectedLetter = tempCS.SelectedLetter;

   //move the touched letter above the selection letter
   RectTransform rt = tempCS.gameObject.transform as RectTransform;
   // Only X is copied, so the enlarged letter keeps its own height and sits above whichever button
   // is pressed.
   Vector2 tempVector2 = rt.anchoredPosition;
   float posX = tempVector2.x;

   rt = TouchedLetter.gameObject.transform as RectTransform;
   tempVector2 = rt.anchoredPosition;
   tempVector2.x = posX;
   rt.anchoredPosition = tempVector2;

   // The pressed button turns transparent so the enlarged letter appears to have lifted off it.
   tempCS.ButtonColourTransparent();
   }

/// <summary>
/// Places the tapped button's letter in the next empty tile of the current word, then checks the
/// word. When every tile matches the answer, it starts the solve sequence and schedules
/// WaitScrollToNextClue. Otherwise it moves the gap pointer, and if the word is full but wrong it
/// shakes every tile. ClickedSolveLetter also enters here with makePermanent set.
/// </summary>
public void ClickedSelectionLetter(int buttonNum)
   {
   if (PlayerProgress.GetCurrentWord() >= goData.TotalWordClues)
      return;

   if (DoingBigScroll > 0)
      return;

   int WordInClue = PlayerProgress.GetCurrentWord();
   GoWordClue wordClue = goData.GetWordClue(WordInClue);

   // A full word accepts no more letters. The hint flag is still cleared, so it cannot carry over
   // to a later tap.
   if (currentLetterIndex >= wordClue.Word.Length)
      {
      makePermanent = false;
      return;
      }

   CrosswordSelectionLetter tempCS = SelectionLetterList[buttonNum];
   tempCS.ButtonInteraction(false);
   tempCS.TextColourDisabled();

   char Letter = tempCS.SelectedLetter;

   CrosswordLetter[] letters;
   WordLetterObjects.TryGetValue(wordClue.Index, out letters);

   letters[currentLetterIndex].SetLetterAnim(Letter, true);

   // A letter placed by a hint stays non-interactive, so it cannot be tapped out, and
   // RemoveExcessLetters treats it as fixed.
   if (makePermanent == false)
      letters[currentLetterIndex].ButtonInteraction(true);

   // Records the source button so the letter can be given back to it.
   letters[currentLetterIndex].WhichSelectionButtonTouched = buttonNum;

   bool wordSolved = true;
   // Stops at the first tile whose letter differs from the answer. Empty tiles hold char 0, so any
   // gap fails the check.
   for (int F = 0; F < letters.Length; F++)
      {
      if (letters[F].PlayerLetter != letters[F].SolutionLetter)
         {
         wordSolved = false;
         break;
         }
      }

   if (wordSolved == true)
      {
      GoWordClue solvedClue = goData.GetWordClue(PlayerProgress.GetCurrentWord());
      CrosswordLetter[] solvedLetters;
      WordLetterObjects.TryGetValue(solvedClue.Index, out solvedLetters);

      // The following word's tiles go to the solved-count animation too; on the last word there is
      // none, so null is passed.
      CrosswordLetter[] nextLetters = null;
      if (PlayerProgress.GetCurrentWord() < goData.TotalWordClues - 1)
         {
         solvedClue = goData.GetWordClue(PlayerProgress.GetCurrentWord() + 1);
         WordLetterObjects.TryGetValue(solvedClue.Index, out nextLetters);
         }

      StartCoroutine(Animations.DisplayNumSolvedWordsText(solvedLetters, nextLetters));

      // The saved index has not been incremented yet (GoToNextWord does that), so +1 gives the
      // number of words solved, e.g. solving index 14 shows 15 and, with NextLevelNum 20, 5 words
      // to go.
      WordAmountText.text = "" + (PlayerProgress.GetCurrentWord() + 1);
      NextLevelAmountText.text = "" + (NextLevelNum - (PlayerProgress.GetCurrentWord() + 1));

      // Logs an analytics event on every hundredth solved word.
      if ((PlayerProgress.GetCurrentWord() + 1) % 100 == 0)
         {
         setUpFlurryAnalyticsEvent(flurryEvent.FE_HUNDRED_WORDS_SOLVED);
         }

      // Marks the word as full, so further taps are ignored during the delay before scrolling.
      currentLetterIndex = wordClue.Word.Length;

      Sfx.instance.Play("fanfare2_2");

      float delay = 0.4f;
      // Each tile pulses 0.05 seconds after the previous one, starting at 0.4 seconds.
      for (int F = 0; F < letters.Length; F++)
         {
         letters[F].ButtonInteraction(false);
         letters[F].letterPulse(delay);
         delay = delay + 0.05f;
         }

      // Hint and discard flags belong to the word just solved, so they are cleared for the next
      // one.
      for (int f = 0; f < 12; f++)
         {
         PlayerProgress.SetSolvedLetters(f, 0);
         }
      PlayerProgress.SetUsedDiscardLetters(0);

      // The scroll waits for the last pulse plus 0.75 seconds. For a 5-letter word this is 0.4 +
      // 5*0.05 + 0.75 = 1.4 seconds.
      delay = delay + 0.75f;
      StartCoroutine(WaitScrollToNextClue(delay));
      }
   else
      {
      // Moves the pointer to the next gap; placing a letter may have filled a gap that was not the
      // last.
      GetNewIndex();

      // When every tile is filled and the check above failed, the word is wrong, so an error plays
      // with a 0.05-second stagger per tile.
      bool allFilled = true;
      for (int F = 0; F < wordClue.Word.Length; F++)
         {
         if (letters[F].IsActive() == false)
            {
            allFilled = false;
            break;
            }
         }

      if (allFilled == true)
         {
         Sfx.instance.Play("InCorrect1");

         float delay = 0;
         for (int F = 0; F < letters.Length; F++)
            {
            CrosswordLetter tempCL = letters[F];
            tempCL.ShowError(delay);
            delay = delay + 0.05f;
            }
         }
      }

   makePermanent = false;
   }

/// <summary>
/// Paid hint that reveals the answer letter of the next empty tile. With no hints it opens the
/// store instead. Otherwise it spends one hint, finds a source for the letter, records the reveal
/// in the saved per-letter flags and places it through ClickedSelectionLetter with makePermanent
/// set, so it becomes a fixed tile.
/// </summary>
public void ClickedSolveLetter()
   {
   if (PlayerProgress.GetCurrentWord() >= goData.TotalWordClues)
      return;

   if (DoingBigScroll > 0)
      return;

   Sfx.instance.Play("select");

   if (PlayerProgress.GetNumHints() == 0)
      {
      PopupController.comp.AddPopup(PopupController.WhichPopup.Store, 0);
      setUpFlurryAnalyticsEvent(flurryEvent.FE_BUY_MORE_HINTS_CLICKED);
      return;
      }

   setUpFlurryAnalyticsEvent(flurryEvent.FE_USED_REVEAL_NEXT_LETTER);

   int WordInClue = PlayerProgress.GetCurrentWord();
   GoWordClue wordClue = goData.GetWordClue(WordInClue);

   CrosswordLetter[] letters;
   WordLetterObjects.TryGetValue(wordClue.Index, out letters);

   // A full word has no tile to reveal, so nothing is spent.
   if (currentLetterIndex >= letters.Length)
      return;

   // The hint is deducted before the letter is searched for.
   SetNumHintsText(-1);

   CrosswordLetter tempCL = letters[currentLetterIndex];
   char Letter = tempCL.SolutionLetter;

   //look in the selection panel first
   for (int PP = 0; PP < 12; PP++)
      {
      CrosswordSelectionLetter tempCS = SelectionLetterList[PP];
      if (tempCS.isInteractable() == true)
         {
         char Letter2 = tempCS.SelectedLetter;
         if (Letter == Letter2)
            {
            // The saved flag lets Start and DrawBigScrollTiles show this letter again after a
            // restart.
            PlayerProgress.SetSolvedLetters(currentLetterIndex, 1);
            makePermanent = true;
            ClickedSelectionLetter(PP);
            return;
            }
         }
      }

   //otherwise take it back from a letter already placed in the grid
   for (int F = 0; F < letters.Length; F++)
      {
      if (letters[F].isInteractable() && letters[F].PlayerLetter == Letter)
         {
         letters[F].PlayerLetter = (char)0;
         letters[F].ButtonInteraction(false);

         int whichSelection = letters[F].WhichSelectionButtonTouched;
         CrosswordSelectionLetter tempCS = SelectionLetterList[whichSelection];
         tempCS.ButtonInteraction(true);
         tempCS.TextColourEnabled();

         PlayerProgress.SetSolvedLetters(currentLetterIndex, 1);
         makePermanent = true;
         ClickedSelectionLetter(whichSelection);
         return;
         }
      }
   }

/// <summary>
/// Paid hint that hides every selection button not needed for the answer. It may be used once per
/// word: if any button is already hidden, it returns before playing a sound or charging.
/// </summary>
public void ClickedRemoveLetters()
   {
   if (PlayerProgress.GetCurrentWord() >= goData.TotalWordClues)
      return;

   if (DoingBigScroll > 0)
      return;

   //already removed
   for (int PP = 0; PP < 12; PP++)
      {
      CrosswordSelectionLetter tempCS = SelectionLetterList[PP];
      if (tempCS.gameObject.activeSelf == false)
         return;
      }

   Sfx.instance.Play("select");

   if (PlayerProgress.GetNumHints() == 0)
      {
      PopupController.comp.AddPopup(PopupController.WhichPopup.Store, 0);
      setUpFlurryAnalyticsEvent(flurryEvent.FE_BUY_MORE_HINTS_CLICKED);
      return;
      }

   setUpFlurryAnalyticsEvent(flurryEvent.FE_USED_REMOVE_EXTRA_LETTERS);

   SetNumHintsText(-1);
   RemoveExcessLetters();
   // The saved flag makes Start repeat the removal after a restart. It is cleared when the word is
   // solved.
   PlayerProgress.SetUsedDiscardLetters(1);
   }

/// <summary>
/// Keeps exactly the buttons the answer needs and hides the rest. Fixed tiles (filled and
/// non-interactive) first reserve their source buttons. Every other answer letter then reserves the
/// first unreserved button with that letter, so repeated letters each claim separate buttons.
/// Player letters whose button gets hidden are removed from the grid. For example, with the answer
/// "TOOT", two T buttons and two O buttons stay visible and the other eight are hidden.
/// </summary>
void RemoveExcessLetters()
   {
   int[] keepSelection = new int[12];
   int[] placedLetter = new int[12];

   for (int f = 0; f < 12; f++)
      {
      keepSelection[f] = 0;
      placedLetter[f] = 0;
      }

   int WordInClue = PlayerProgress.GetCurrentWord();
   GoWordClue wordClue = goData.GetWordClue(WordInClue);

   CrosswordLetter[] letters;
   WordLetterObjects.TryGetValue(wordClue.Index, out letters);

   //letters that are fixed in place keep their selection letter
   for (int F = 0; F < letters.Length; F++)
      {
      CrosswordLetter tempCL = letters[F];
      // Filled but non-interactive tiles in the current word are those placed by a hint or
      // restored from one, and these must keep their button.
      if (tempCL.IsActive() && tempCL.isInteractable() == false)
         {
         keepSelection[tempCL.WhichSelectionButtonTouched] = 1;
         placedLetter[F] = 1;
         }
      }

   //find a selection letter for every other solution letter
   for (int F = 0; F < letters.Length; F++)
      {
      // Tiles already covered by a fixed letter are skipped so their letter is not reserved twice.
      if (placedLetter[F] == 0)
         {
         char Letter = letters[F].SolutionLetter;
         for (int PP = 0; PP < 12; PP++)
            {
            char Letter2 = SelectionLetterList[PP].SelectedLetter;
            if (Letter == Letter2 && keepSelection[PP] == 0)
               {
               keepSelection[PP] = 1;
               break;
               }
            }
         }
      }

   //hide the rest
   for (int PP = 0; PP < 12; PP++)
      {
      if (keepSelection[PP] == 0)
         {
         CrosswordSelectionLetter tempCS = SelectionLetterList[PP];
         tempCS.gameObject.SetActive(false);
         }
      }

   //clear grid letters that came from a hidden selection letter
   for (int F = 0; F < letters.Length; F++)
      {
      CrosswordLetter tempCL = letters[F];
      // Only letters the player placed can have come from a button that is now hidden.
      if (tempCL.IsActive() && tempCL.isInteractable())
         {
         int whichSelection = tempCL.WhichSelectionButtonTouched;
         if (keepSelection[whichSelection] == 0)
            {
            letters[F].PlayerLetter = (char)0;
            letters[F].ButtonInteraction(false);
            }
         }
      }

   // Clearing tiles can open earlier gaps, so the pointer is recomputed.
   GetNewIndex();
   }

public void ClickedSettings()
   {
   if (DoingBigScroll > 0)
      return;

   Sfx.instance.Play("select");
   PopupController.comp.AddPopup(PopupController.WhichPopup.Settings, 0);
   }

public void ClickedCloseSettings()
   {
   Sfx.instance.Play("xbutton");
   PopupController.comp.ClosePopup();
   }

/// <summary>
/// Closing the bonus popup without a video sets state 1, so Update advances to the next word
/// without a bonus once no popup is open.
/// </summary>
public void ClickedCloseBonus()
   {
   Sfx.instance.Play("xbutton");
   AwardBonusForWatchingMovieStatus = 1;
   PopupController.comp.ClosePopup();
   }

/// <summary>
/// Closing and accepting the daily reward both set the same flag, so Update plays the bonus
/// animation either way.
/// </summary>
public void ClickedCloseDailyReward()
   {
   Sfx.instance.Play("xbutton");
   AwardBonusForDailyReward = 1;
   PopupController.comp.ClosePopup();
   }

/// <summary>
/// Closing the level-up popup sets state 4, so Update advances with only the social share bonus.
/// </summary>
public void ClickedCloseLevelUp()
   {
   Sfx.instance.Play("xbutton");
   NextLevelStatus = 4;
   PopupController.comp.ClosePopup();
   }

public void ClickedDailyRewardBonus()
   {
   Sfx.instance.Play("select");
   AwardBonusForDailyReward = 1;
   PopupController.comp.ClosePopup();
   }

/// <summary>
/// A video is played only when one is available and the player is past word 25. Otherwise state 3
/// advances and grants the bonus directly.
/// </summary>
public void ClickedPlayMovieBonus()
   {
   Sfx.instance.Play("select");
   PopupController.comp.ClosePopup();

   if (VideoAdCascade.instance.IsAVideoAdAvailable() && PlayerProgress.GetCurrentWord() > 25)
      AwardBonusForWatchingMovieStatus = 2;
   else
      AwardBonusForWatchingMovieStatus = 3;
   }

/// <summary>
/// At startup (ShownMountain false) this button only closes the popup. After a level-up it also
/// chooses between a video (5) and a direct bonus (6), using the same rule as
/// ClickedPlayMovieBonus.
/// </summary>
public void ClickedMountainButton()
   {
   if (ShownMountain == false)
      {
      Sfx.instance.Play("select");
      PopupController.comp.ClosePopup();
      return;
      }

   Sfx.instance.Play("select");
   PopupController.comp.ClosePopup();

   if (VideoAdCascade.instance.IsAVideoAdAvailable() && PlayerProgress.GetCurrentWord() > 25)
      NextLevelStatus = 5;
   else
      NextLevelStatus = 6;
   }

/// <summary>
/// Runs after the solve animation delay. The last word of a level brings in the level box, and the
/// bonus word opens its popup; in both cases the advance happens later from Update through the
/// status fields. Any other word advances at once.
/// </summary>
public IEnumerator WaitScrollToNextClue(float delay)
   {
   if (delay > 0)
      {
      yield return new WaitForSeconds(delay);
      }

   // The index has not been incremented yet, so current + 1 equal to NextLevelNum means the word
   // just solved closes the level.
   if (PlayerProgress.GetCurrentWord() + 1 == NextLevelNum)
      {
      StartCoroutine(Animations.NextLevelBox(ProgressionBox));
      yield break;
      }

   if (PlayerProgress.GetCurrentWord() == bonusWordNum)
      {
      PopupController.comp.AddPopup(PopupController.WhichPopup.BonusHint, 0);
      Sfx.instance.Play("achievement");
      yield break;
      }

   GoToNextWord();
   }

/// <summary>
/// Builds tiles for the unbuilt words after the current one, each placed from the tile where it
/// crosses the word before it, until a word would lie above the screen or the clues run out.
/// Upcoming words are blank, with a faint background and non-interactive tiles. The cell shared
/// with the word before, and with the word two back when they overlap, is created hidden so each
/// cell shows only one tile.
/// </summary>
void GetNewWordsAboveCurrent()
   {
   int currentWord = PlayerProgress.GetCurrentWord();
   int newWord = currentWord;
   newWord++;

   if (newWord >= goData.TotalWordClues)
      return;

   //find the first word above that isn't created yet
   bool foundNewWord = false;
   // Skips words already built, so a second call continues where the last one stopped.
   while (foundNewWord == false)
      {
      GoWordClue wordClue = goData.GetWordClue(newWord);
      CrosswordLetter[] existingLetters;
      if (WordLetterObjects.TryGetValue(wordClue.Index, out existingLetters) == false)
         {
         foundNewWord = true;
         }
      else
         {
         newWord++;
         if (newWord >= goData.TotalWordClues)
            return;
         }
      }

   int prevWord = newWord - 1;
   bool finished = false;
   while (finished == false)
      {
      GoWordClue prevClue = goData.GetWordClue(prevWord);
      int prevX = prevClue.X;
      int prevY = prevClue.Y;

      GoWordClue newClue = goData.GetWordClue(newWord);
      int newX = newClue.X;
      int newY = newClue.Y;

      int twoBackX = -1;
      int twoBackY = -1;
      int twoBackMatchX = -1;
      int twoBackMatchY = -1;
      GoWordClue twoBackClue = null;

      // The word two before the previous one may cross the new word as well, so its cell must also
      // be hidden.
      if (prevWord - 2 > -1)
         {
         twoBackClue = goData.GetWordClue(prevWord - 2);
         twoBackX = twoBackClue.X;
         twoBackY = twoBackClue.Y;
         }

      int crossIndex = 0;
      int matchX = 0;
      int matchY = 0;

      CrosswordLetter[] prevLetters;
      WordLetterObjects.TryGetValue(prevClue.Index, out prevLetters);

      // When the previous word is down, the new word is across. Walking down the previous word row
      // by row (Y decreasing) finds the crossing, and matchX = prevX - newX is the index of that
      // cell in the new word.
      if (prevClue.Down)
         {
         for (int F = 0; F < prevClue.Word.Length; F++)
            {
            if (newY == prevY)
               {
               crossIndex = F;
               matchX = prevX - newX;
               break;
               }
            prevY--;
            }

         if (twoBackClue != null)
            {
            for (int F = 0; F < twoBackClue.Word.Length; F++)
               {
               if (newY == twoBackY)
                  {
                  twoBackMatchX = twoBackX - newX;
                  break;
                  }
               twoBackY--;
               }
            }

         // Position of the crossing tile in the previous word, used as the anchor for laying out
         // the new word.
         RectTransform rtCross = prevLetters[crossIndex].gameObject.transform as RectTransform;
         int posX = (int)rtCross.anchoredPosition.x;
         int posY = (int)rtCross.anchoredPosition.y;

         int newLength = newClue.Word.Length;
         CrosswordLetter[] newLetters = new CrosswordLetter[newLength];

         // Moves left by matchX steps of 94. For example, with matchX 2 the new word starts 188
         // units left of the crossing tile, which lands the crossing on its third tile.
         posX -= matchX * tileSize + matchX * tileGap;

         for (int F = 0; F < newLength; F++)
            {
            CrosswordLetter gridLetterObject = Instantiate(prefabGridLetter);

            RectTransform rt = gridLetterObject.gameObject.transform as RectTransform;
            rt.SetParent(gridPanel.transform, false);
            rt.anchoredPosition = new Vector2(posX, posY);

            // The crossing cells stay hidden because the tiles of the other word show them.
            if (F != matchX && F != twoBackMatchX)
               gridLetterObject.gameObject.SetActive(true);
            else
               gridLetterObject.gameObject.SetActive(false);

            gridLetterObject.SetBackgroundStartColourAlpha(BackgroundAlpha);

            // Each tile's click handler gets its own copy of the index, as in Start.
            int buttonNum = F;
            UnityAction buttonFunction = () => ClickedGridLetter(buttonNum);
            gridLetterObject.GetComponent<Button>().onClick.RemoveAllListeners();
            gridLetterObject.GetComponent<Button>().onClick.AddListener(buttonFunction);

            gridLetterObject.ButtonInteraction(false);

            newLetters[F] = gridLetterObject;

            posX += 94;
            }

         // Adding the key marks the word as built for later calls and for the stop conditions
         // elsewhere.
         WordLetterObjects.Add(newClue.Index, newLetters);
         }
      else
         {
         // When the previous word is across, the new word is down. Walking right along the
         // previous word finds the crossing column, and matchY = newY - prevY is how many tiles
         // down from the new word's start the crossing lies.
         for (int F = 0; F < prevClue.Word.Length; F++)
            {
            if (newX == prevX)
               {
               crossIndex = F;
               matchY = newY - prevY;
               break;
               }
            prevX++;
            }

         if (twoBackClue != null)
            {
            for (int F = 0; F < twoBackClue.Word.Length; F++)
               {
               if (newX == twoBackX)
                  {
                  twoBackMatchY = newY - twoBackY;
                  break;
                  }
               twoBackX++;
               }
            }

         RectTransform rtCross = prevLetters[crossIndex].gameObject.transform as RectTransform;
         int posX = (int)rtCross.anchoredPosition.x;
         int posY = (int)rtCross.anchoredPosition.y;

         //stop once the new word is above the screen
         int lettersBelow = newClue.Word.Length - (matchY + 1);
         // Combines the crossing tile's Y, the number of letters below the crossing, the tile size
         // and the gap into a Y for the new word. That Y is compared, relative to the pending
         // scroll target EndPointY, against ScreenEnd to decide when building stops.
         lettersBelow = posY - lettersBelow * tileSize + lettersBelow * tileGap;

         if (lettersBelow - EndPointY > ScreenEnd)
            {
            finished = true;
            continue;
            }

         int newLength = newClue.Word.Length;
         CrosswordLetter[] newLetters = new CrosswordLetter[newLength];

         // Moves up by matchY steps so the crossing cell lands on the anchor tile, and the loop
         // then lays the tiles downward.
         posY += matchY * tileSize + matchY * tileGap;

         for (int F = 0; F < newLength; F++)
            {
            CrosswordLetter gridLetterObject = Instantiate(prefabGridLetter);

            RectTransform rt = gridLetterObject.gameObject.transform as RectTransform;
            rt.SetParent(gridPanel.transform, false);
            rt.anchoredPosition = new Vector2(posX, posY);

            if (F != matchY && F != twoBackMatchY)
               gridLetterObject.gameObject.SetActive(true);
            else
               gridLetterObject.gameObject.SetActive(false);

            gridLetterObject.SetBackgroundStartColourAlpha(BackgroundAlpha);

            int buttonNum = F;
            UnityAction buttonFunction = () => ClickedGridLetter(buttonNum);
            gridLetterObject.GetComponent<Button>().onClick.RemoveAllListeners();
            gridLetterObject.GetComponent<Button>().onClick.AddListener(buttonFunction);

            gridLetterObject.ButtonInteraction(false);

            newLetters[F] = gridLetterObject;

            posY -= 94;
            }

         WordLetterObjects.Add(newClue.Index, newLetters);
         }

      newWord++;
      // Building stops at the last clue. Otherwise the word just built becomes the anchor for the
      // next.
      if (newWord > goData.TotalWordClues - 1)
         finished = true;

      prevWord = newWord - 1;
      }
   }

/// <summary>
/// Mirror of GetNewWordsAboveCurrent that walks backward from the current word. Solved words are
/// built with their letters, a faded colour and the solved-word background, and building stops once
/// a word would lie below -ScreenEnd. Crossing cells are created hidden in the same way.
/// </summary>
void GetNewWordsBelowCurrent()
   {
   int currentWord = PlayerProgress.GetCurrentWord();
   int newWord = currentWord;

   // In the finished state the walk starts below the last clue instead of below an index that does
   // not exist.
   if (newWord >= goData.TotalWordClues)
      newWord = goData.TotalWordClues - 1;

   newWord--;

   if (newWord < 0)
      return;

   //find the first word below that isn't created yet
   bool foundNewWord = false;
   while (foundNewWord == false)
      {
      GoWordClue wordClue = goData.GetWordClue(newWord);
      CrosswordLetter[] existingLetters;
      if (WordLetterObjects.TryGetValue(wordClue.Index, out existingLetters) == false)
         foundNewWord = true;
      else
         newWord--;
      }

   // Here the anchor is the word after the new one, since words are built in reverse order.
   int prevWord = newWord + 1;
   bool finished = false;
   while (finished == false)
      {
      GoWordClue prevClue = goData.GetWordClue(prevWord);
      int prevX = prevClue.X;
      int prevY = prevClue.Y;

      GoWordClue newClue = goData.GetWordClue(newWord);
      int newX = newClue.X;
      int newY = newClue.Y;

      int crossIndex = 0;
      int matchX = 0;
      int matchY = 0;

      int twoAheadX = -1;
      int twoAheadY = -1;
      int twoAheadMatchX = -1;
      int twoAheadMatchY = -1;
      GoWordClue twoAheadClue = null;

      // The second word after is checked for a shared cell only when it is not beyond the current
      // word.
      if (prevWord + 2 < goData.TotalWordClues && prevWord + 2 <= currentWord)
         {
         twoAheadClue = goData.GetWordClue(prevWord + 2);
         twoAheadX = twoAheadClue.X;
         twoAheadY = twoAheadClue.Y;
         }

      CrosswordLetter[] prevLetters;
      WordLetterObjects.TryGetValue(prevClue.Index, out prevLetters);

      if (prevClue.Down)
         {
         for (int F = 0; F < prevClue.Word.Length; F++)
            {
            if (newY == prevY)
               {
               crossIndex = F;
               matchX = prevX - newX;
               break;
               }
            prevY--;
            }

         if (twoAheadClue != null)
            {
            for (int F = 0; F < twoAheadClue.Word.Length; F++)
               {
               if (newY == twoAheadY)
                  {
                  twoAheadMatchX = twoAheadX - newX;
                  break;
                  }
               twoAheadY--;
               }
            }

         RectTransform rtCross = prevLetters[crossIndex].gameObject.transform as RectTransform;
         int posX = (int)rtCross.anchoredPosition.x;
         int posY = (int)rtCross.anchoredPosition.y;

         //stop once we are below the screen
         if (posY < -ScreenEnd)
            {
            // The crossing tile is already below the screen, so this word and every earlier one
            // would be too.
            finished = true;
            continue;
            }

         int newLength = newClue.Word.Length;
         CrosswordLetter[] newLetters = new CrosswordLetter[newLength];

         posX -= matchX * tileSize + matchX * tileGap;

         for (int F = 0; F < newLength; F++)
            {
            CrosswordLetter gridLetterObject = Instantiate(prefabGridLetter);

            RectTransform rt = gridLetterObject.gameObject.transform as RectTransform;
            rt.SetParent(gridPanel.transform, false);
            rt.anchoredPosition = new Vector2(posX, posY);

            if (F != matchX && F != twoAheadMatchX)
               {
               gridLetterObject.gameObject.SetActive(true);
               // Tiles below the current word are solved, so they show their answer letter at
               // once, without animation.
               gridLetterObject.SetLetterAnim(newClue.Word[F], false);
               gridLetterObject.SetBackgroundStartColourAlpha(BackgroundAlphaBelowCurrentWord);
               gridLetterObject.SetLetterColour(GridFadedTextColour);
               }
            else
               {
               gridLetterObject.gameObject.SetActive(false);
               }

            newLetters[F] = gridLetterObject;

            posX += 94;
            }

         WordLetterObjects.Add(newClue.Index, newLetters);
         }
      else
         {
         for (int F = 0; F < prevClue.Word.Length; F++)
            {
            if (newX == prevX)
               {
               crossIndex = F;
               matchY = newY - prevY;
               break;
               }
            prevX++;
            }

         if (twoAheadClue != null)
            {
            for (int F = 0; F < twoAheadClue.Word.Length; F++)
               {
               if (newX == twoAheadX)
                  {
                  twoAheadMatchY = newY - twoAheadY;
                  break;
                  }
               twoAheadX++;
               }
            }

         RectTransform rtCross = prevLetters[crossIndex].gameObject.transform as RectTransform;
         int posX = (int)rtCross.anchoredPosition.x;
         int posY = (int)rtCross.anchoredPosition.y;

         //stop once the top of the new word is below the screen
         int topY = matchY;
         // Y of the top tile of the new down word. The word is skipped once even its top lies
         // below the screen.
         topY = posY + topY * tileSize + topY * tileGap;

         if (topY < -ScreenEnd)
            {
            finished = true;
            continue;
            }

         int newLength = newClue.Word.Length;
         CrosswordLetter[] newLetters = new CrosswordLetter[newLength];

         posY += matchY * tileSize + matchY * tileGap;

         for (int F = 0; F < newLength; F++)
            {
            CrosswordLetter gridLetterObject = Instantiate(prefabGridLetter);

            RectTransform rt = gridLetterObject.gameObject.transform as RectTransform;
            rt.SetParent(gridPanel.transform, false);
            rt.anchoredPosition = new Vector2(posX, posY);

            if (F != matchY && F != twoAheadMatchY)
               {
               gridLetterObject.gameObject.SetActive(true);
               gridLetterObject.SetLetterAnim(newClue.Word[F], false);
               gridLetterObject.SetBackgroundStartColourAlpha(BackgroundAlphaBelowCurrentWord);
               gridLetterObject.SetLetterColour(GridFadedTextColour);
               }
            else
               {
               gridLetterObject.gameObject.SetActive(false);
               }

            newLetters[F] = gridLetterObject;

            posY -= 94;
            }

         WordLetterObjects.Add(newClue.Index, newLetters);
         }

      // Continues down to clue 0 unless the screen limit ended the walk first.
      newWord--;
      if (newWord < 0)
         finished = true;

      prevWord = newWord + 1;
      }
   }

public void SwitchOffExtraProcessing()
   {
   Camera mainCamera = Camera.main;
   PostProcessingBehaviour behaviour = mainCamera.GetComponent<PostProcessingBehaviour>();
   behaviour.enabled = false;
   }

public void SwitchOnExtraProcessing()
   {
   Camera mainCamera = Camera.main;
   PostProcessingBehaviour behaviour = mainCamera.GetComponent<PostProcessingBehaviour>();
   behaviour.enabled = true;
   }

/// <summary>
/// Advances like WaitScrollToNextClue with no delay and no bonus-word check, but still shows the
/// level box at a level end.
/// </summary>
public void PressedTempButton()
   {
   if (PlayerProgress.GetCurrentWord() + 1 == NextLevelNum)
      {
      StartCoroutine(Animations.NextLevelBox(ProgressionBox));
      return;
      }

   GoToNextWord();
   }

/// <summary>
/// Cycles through the background profiles, wrapping from the last entry of BackgroundList back to
/// 0, and applies the new one.
/// </summary>
public void ChangeBackground()
   {
   int profileNumber = PlayerProgress.GetProfileNumber();
   profileNumber++;

   if (profileNumber == BackgroundList.Length)
      profileNumber = 0;

   PlayerProgress.SetProfileNumber(profileNumber);
   SetBackground();
   }

/// <summary>
/// Applies the saved profile to the background sprite, the panel sprite and the three text colours.
/// Tiles already on screen keep their colours until ChangeFoundWordsTextColour and
/// ChangeSelectionPanelTextColour are called.
/// </summary>
public void SetBackground()
   {
   int profileNumber = PlayerProgress.GetProfileNumber();

   Image backgroundImage = Background.GetComponent<Image>();
   backgroundImage.sprite = BackgroundList[profileNumber];

   Image selectionPanelImage = SelectionPanel.GetComponent<Image>();
   selectionPanelImage.sprite = SelectionPanelList[profileNumber];

   GridTextColour = GridTextColourList[profileNumber];
   GridFadedTextColour = GridFadedTextColourList[profileNumber];
   PanelTextColour = PanelTextColourList[profileNumber];
   }

public void ChangeFoundWordsTextColour()
   {
   // Walks back from the last solved word and stops at the first word with no tiles (already
   // destroyed below the screen) or at clue 0.
   int wordNum = PlayerProgress.GetCurrentWord() - 1;
   bool finished = wordNum < 0;

   while (finished == false)
      {
      GoWordClue wordClue = goData.GetWordClue(wordNum);
      CrosswordLetter[] letters;

      if (WordLetterObjects.TryGetValue(wordClue.Index, out letters))
         {
         for (int F = 0; F < letters.Length; F++)
            {
            letters[F].SetLetterColour(GridFadedTextColour);
            }
         }
      else
         {
         finished = true;
         }

      wordNum--;
      if (wordNum < 0)
         finished = true;
      }
   }

public void ChangeSelectionPanelTextColour()
   {
   for (int PP = 0; PP < 12; PP++)
      {
      CrosswordSelectionLetter tempCS = SelectionLetterList[PP];
      // Every button gets the enabled colour first, so a new profile's colour takes effect;
      // used-up buttons are then switched back to the disabled colour.
      tempCS.TextColourEnabled();

      if (tempCS.isInteractable() == false)
         tempCS.TextColourDisabled();
      }
   }

public void ChangeProfileSettingsExposure(float exposure)
   {
   Camera mainCamera = Camera.main;
   PostProcessingProfile profile = mainCamera.GetComponent<PostProcessingBehaviour>().profile;

   // The colour grading settings are read out, their post exposure changed, and the whole settings
   // value assigned back to the profile on the main camera.
   ColorGradingModel.Settings settings = profile.colorGrading.settings;
   settings.basic.postExposure = exposure;
   profile.colorGrading.settings = settings;
   }

/// <summary>
/// Moves to the next word. It increments the saved index, updates the bonus word, fades the old
/// word and highlights the new one, starts the clue and panel change, builds more words above, and
/// recomputes level values. It also sets the targets that Update's scroll moves the new word's
/// first tile toward.
/// </summary>
public void GoToNextWord()
   {
   // After the last word the index still goes up by one. That leaves it equal to TotalWordClues,
   // the finished state the input handlers check for, and the marker rings are switched off.
   if (PlayerProgress.GetCurrentWord() + 1 >= goData.TotalWordClues)
      {
      //last word done
      DehighlightWord(PlayerProgress.GetCurrentWord());

      UpdateLevelDiamonds = false;
      for (int f = 0; f < 52; f++) { LevelDiamonds[f].SetActive(false); }

      UpdateBonusStars = false;
      for (int f = 0; f < 52; f++) { BonusStars[f].SetActive(false); }

      PlayerProgress.IncCurrentWord();
      return;
      }

   AllowRateThisApp = true;
   puzzleScrolling = true;
   Sfx.instance.Play("LittleScroll");
   ElapsedTime = 0;

   PlayerProgress.IncCurrentWord();
   int newWord = PlayerProgress.GetCurrentWord();

   // Once the bonus word has been passed, the next one is computed. The rate prompt is also
   // skipped on this advance, since the bonus popup has just been shown.
   if (bonusWordNum == newWord - 1)
      {
      GetNextBonusNum(false);
      AllowRateThisApp = false;
      }

   SetBonusStarsFlag();

   GoWordClue wordClue = goData.GetWordClue(newWord);
   CrosswordLetter[] letters;
   WordLetterObjects.TryGetValue(wordClue.Index, out letters);

   // The first tile is the one tracked during the scroll. The offsets that centre the word are
   // worked out from it.
   RectTransform rtFirst = letters[0].gameObject.transform as RectTransform;
   StartPointY = (int)rtFirst.anchoredPosition.y;
   StartPointX = (int)rtFirst.anchoredPosition.x;
   LetterToCheckY = letters[0];

   XScrollDone = false;
   YScrollDone = false;

   // For a down word the middle of the word goes to StartYOffset and X goes to 0. For example, a
   // 5-letter word with its first tile at y 600 has its last at 224; half of that span is 188, the
   // middle is at 412, distY = 412 - 200 = 212, and EndPointY = 600 - 212 = 388.
   if (wordClue.Down)
      {
      RectTransform rtLast = letters[letters.Length - 1].gameObject.transform as RectTransform;
      int middleY = (int)((rtFirst.anchoredPosition.y - rtLast.anchoredPosition.y) / 2.0f);
      middleY = StartPointY - middleY;
      int distY = middleY - StartYOffset;

      ScrollDown = true;
      if (distY < 0)
         ScrollDown = false;

      EndPointY = StartPointY - distY;
      EndPointX = 0;

      ScrollLeft = true;
      if (StartPointX < 0)
         ScrollLeft = false;
      }
   else
      {
      // For an across word the row goes to StartYOffset and the word's middle goes to x 0. For
      // example, a first tile at x 300 and a last at 676 give a middle of 488, so EndPointX = 300
      // - 488 = -188.
      EndPointY = StartYOffset;

      ScrollDown = true;
      if (StartPointY < EndPointY)
         ScrollDown = false;

      RectTransform rtLast = letters[letters.Length - 1].gameObject.transform as RectTransform;
      int middleX = (int)((rtLast.anchoredPosition.x - rtFirst.anchoredPosition.x) / 2.0f);
      middleX = StartPointX + middleX;

      ScrollLeft = true;
      if (middleX < 0)
         ScrollLeft = false;

      EndPointX = (int)rtFirst.anchoredPosition.x - middleX;
      }

   // DehighlightWord must come first, because it sets NewPosMatch and NewPosMatch2, which
   // HighlightWord uses.
   DehighlightWord(newWord - 1);
   HighlightWord(newWord);
   SetUpNextClue(false);
   GetNewWordsAboveCurrent();
   SetCurrentLevelText();
   // SetNextLevelNumber refreshes NextLevelNum before SetNextLevelFlag uses it.
   SetNextLevelNumber();
   SetNextLevelFlag();
   }

void GetClueText()
   {
   int WordInClue = PlayerProgress.GetCurrentWord();

   if (WordInClue >= goData.TotalWordClues)
      WordInClue = goData.TotalWordClues - 1;

   GoWordClue wordClue = goData.GetWordClue(WordInClue);
   ClueText.text = wordClue.Clue;
   }

/// <summary>
/// Turns a blank upcoming word into the active word. All its tiles, including crossing cells that
/// were created hidden, are shown with a solid background, and the cells it shares with earlier
/// words are filled in.
/// </summary>
void HighlightWord(int num)
   {
   GoWordClue wordClue = goData.GetWordClue(num);
   CrosswordLetter[] letters;
   WordLetterObjects.TryGetValue(wordClue.Index, out letters);

   for (int F = 0; F < letters.Length; F++)
      {
      letters[F].gameObject.SetActive(true);
      letters[F].SolutionLetter = wordClue.Word[F];
      letters[F].SetBackgroundStartColourAlpha(1.0f);

      if (F == NewPosMatch || F == NewPosMatch2)
         {
         letters[F].SetLetterAnim(wordClue.Word[F], false);
         letters[F].SetLetterColour(GridTextColour);
         }
      }
   }

/// <summary>
/// Fades the solved word num and hides its copy of the cell it shares with word num + 1, so the
/// next word's tile shows that cell. It also finds the cell that word num + 1 shares with word num
/// - 1 and hides word num - 1's copy of it. The matched indices are stored in NewPosMatch and
/// NewPosMatch2 for HighlightWord. Cells count as shared when their anchored positions are exactly
/// equal.
/// </summary>
void DehighlightWord(int num)
   {
   GoWordClue wordClue = goData.GetWordClue(num);
   CrosswordLetter[] letters;
   WordLetterObjects.TryGetValue(wordClue.Index, out letters);

   for (int F = 0; F < letters.Length; F++)
      {
      letters[F].SetLetterAnim(wordClue.Word[F], false);
      letters[F].SetBackgroundStartColourAlpha(BackgroundAlphaBelowCurrentWord);
      letters[F].SetLetterColour(GridFadedTextColour);
      letters[F].ButtonInteraction(false);
      }

   // The last clue has no next word to share a cell with.
   if (num + 1 == goData.TotalWordClues)
      return;

   GoWordClue nextClue = goData.GetWordClue(num + 1);
   CrosswordLetter[] nextLetters;
   WordLetterObjects.TryGetValue(nextClue.Index, out nextLetters);

   //hide the letter shared with the next word
   int matchIndex = -1;
   for (int F = 0; F < letters.Length; F++)
      {
      RectTransform rt = letters[F].gameObject.transform as RectTransform;

      for (int PP = 0; PP < nextLetters.Length; PP++)
         {
         RectTransform rtNext = nextLetters[PP].gameObject.transform as RectTransform;

         if (rt.anchoredPosition == rtNext.anchoredPosition)
            {
            matchIndex = F;
            NewPosMatch = PP;
            break;
            }
         }

      if (matchIndex != -1)
         break;
      }

   letters[matchIndex].gameObject.SetActive(false);

   //and the letter shared with the word two back
   int matchIndex2 = -1;
   // Reset to -1 so HighlightWord fills nothing extra when no earlier word overlaps.
   NewPosMatch2 = matchIndex2;

   if (num - 2 > -1)
      {
      wordClue = goData.GetWordClue(num - 2);
      WordLetterObjects.TryGetValue(wordClue.Index, out letters);

      for (int F = 0; F < letters.Length; F++)
         {
         RectTransform rt = letters[F].gameObject.transform as RectTransform;

         for (int PP = 0; PP < nextLetters.Length; PP++)
            {
            RectTransform rtNext = nextLetters[PP].gameObject.transform as RectTransform;

            if (rt.anchoredPosition == rtNext.anchoredPosition)
               {
               matchIndex2 = F;
               NewPosMatch2 = PP;
               break;
               }
            }

         if (matchIndex2 != -1)
            break;
         }

      if (matchIndex2 != -1)
         letters[matchIndex2].gameObject.SetActive(false);
      }
   }

/// <summary>
/// Destroys every word whose first tile has dropped below -ScreenEnd and removes its key. Keys are
/// collected first and removed after the loop, because a Dictionary cannot be changed while it is
/// being enumerated.
/// </summary>
void RemoveWordsFromBottom()
   {
   List<int> keysToRemove = new List<int>();

   foreach (KeyValuePair<int, CrosswordLetter[]> keyValuePair in WordLetterObjects)
      {
      CrosswordLetter[] letters = keyValuePair.Value;
      RectTransform rt = letters[0].gameObject.transform as RectTransform;

      if (rt.anchoredPosition.y < -ScreenEnd)
         {
         for (int F = 0; F < letters.Length; F++)
            {
            letters[F].GetComponent<Button>().onClick.RemoveAllListeners();
            Destroy(letters[F].gameObject);
            }

         keysToRemove.Add(keyValuePair.Key);
         }
      }

   foreach (int key in keysToRemove)
      {
      WordLetterObjects.Remove(key);
      }
   }

//for the info pop up
public bool ShownMountain;
public bool ReachedPeakBonus;

/// <summary>
/// Once the player has been asked about notifications and has reached the configured word count,
/// losing focus replaces pending notifications with a fresh standard set, and regaining focus
/// cancels them.
/// </summary>
void OnApplicationFocus(bool focus)
   {
   if (PlayerProgress.GetAskedAboutNotifications() == 0) 
      {
      return;
      }
      
   if (PlayerProgress.GetCurrentWord() < Dravevia.ConfigHandler.GetInt("NumWordsBeforeNotifications")) 
      {
      return;
      }
    if (focus == false)
      {
      LocalNotifications.instance.CancelAll();
      PlayerProgress.SetupStandardLocalNotifications();
      }
    else
      {
         //cancel all that can be cancelled
      LocalNotifications.instance.CancelAll();
      }
   }

/// <summary>
/// Shows the rate prompt after a finished scroll if it has not been turned off, the player has
/// reached PlayerProgress.howmanycluesbeforeratethisapp, and the timer has passed. The next allowed
/// time is Time.time plus the configured gap in seconds.
/// </summary>
void DealWithRateThisApp()
   {
   if (AllowRateThisApp == false)
      return;

   if (PlayerProgress.GetNoMoreRateThisApp() == false)
      {
      if (PlayerProgress.GetCurrentWord() >= PlayerProgress.howmanycluesbeforeratethisapp)
         {
         if (Time.time > PlayerProgress.ratethisapptimer)
            {
            RateThisApp.instance.RateNow();
            
            int tempTimeAdd = Dravevia.ConfigHandler.GetInt("timeBetweenRateThisAppPopUps");
            PlayerProgress.ratethisapptimer = (int)(Time.time + tempTimeAdd);
            }
         }
      }
   }

/// <summary>
/// Places diamonds in a ring around the level's last word and reveals them one by one. Front
/// indices count up along one side and back indices count down along the other, so together they
/// close a loop. For an across word, the first letter uses 5 slots, each middle letter 4 and the
/// last letter 7, which totals 4 * length + 4 for length 2 or more (capped at 52). Offsets of 45
/// are half a tile.
/// </summary>
void doUpdateLevelDiamonds(bool DoFullUpdate)      //true for DoFullUpdate and false for DoFast
   {
   int numStars = 0;

   GoWordClue wordClue = goData.GetWordClue(Math.Min(NextLevelNum, goData.TotalWordClues) - 1);

   bool bDown = wordClue.Down;

   CrosswordLetter[] letters;

   if (WordLetterObjects.TryGetValue(wordClue.Index, out letters))
      {
      // Example: a 3-letter word uses 16 diamonds, and any word of 12 letters or more uses all 52.
      numStars = (letters.Length * 4) + 4;
      if (numStars > 52)
         {
         numStars = 52;
         }

      int StartCount = 0;    //count forward
      int EndCount = numStars - 1;  //count backwards
      // In fast mode the positions are not recalculated and only the reveal step below runs;
      // Update asks for full updates while tiles are moving.
      int numRunLoops = letters.Length;
      if (DoFullUpdate == false)
         {
         numRunLoops = 0;
         }

      for (int F = 0; F < numRunLoops; F++)
         {
         RectTransform rt = letters[F].gameObject.transform as RectTransform;

         Vector2 refCoords, tempvector2;

         refCoords.x = rt.anchoredPosition.x;
         refCoords.y = rt.anchoredPosition.y;
         if (F == 0)
            {
            // For an across word the first letter gets the top-left corner and top edge from the
            // front counter, and the left edge and bottom-left corner and bottom edge from the
            // back counter.
            if (bDown == false)
               {
               RectTransform rtStar = LevelDiamonds[StartCount].transform as RectTransform;

               tempvector2.x = refCoords.x - 45;
               tempvector2.y = refCoords.y + 45;

               rtStar.anchoredPosition = tempvector2;

               rtStar = LevelDiamonds[StartCount + 1].transform as RectTransform;

               tempvector2.x = refCoords.x;
               tempvector2.y = refCoords.y + 45;

               rtStar.anchoredPosition = tempvector2;

               StartCount = StartCount + 2;

               rtStar = LevelDiamonds[EndCount].transform as RectTransform;

               tempvector2.x = refCoords.x - 45;
               tempvector2.y = refCoords.y;

               rtStar.anchoredPosition = tempvector2;

               EndCount = EndCount - 1;

               rtStar = LevelDiamonds[EndCount].transform as RectTransform;

               tempvector2.x = refCoords.x - 45;
               tempvector2.y = refCoords.y - 45;

               rtStar.anchoredPosition = tempvector2;

               rtStar = LevelDiamonds[EndCount - 1].transform as RectTransform;

               tempvector2.x = refCoords.x;
               tempvector2.y = refCoords.y - 45;

               rtStar.anchoredPosition = tempvector2;

               EndCount = EndCount - 2;

               }
            else
               {
               // For a down word the first letter gets the right side from the front counter and
               // the top edge and top-left corner and left edge from the back counter.
               RectTransform rtStar = LevelDiamonds[StartCount].transform as RectTransform;

               tempvector2.x = refCoords.x + 45;
               tempvector2.y = refCoords.y + 45;

               rtStar.anchoredPosition = tempvector2;

               rtStar = LevelDiamonds[StartCount + 1].transform as RectTransform;

               tempvector2.x = refCoords.x + 45;
               tempvector2.y = refCoords.y;

               rtStar.anchoredPosition = tempvector2;

               StartCount = StartCount + 2;

               rtStar = LevelDiamonds[EndCount].transform as RectTransform;

               tempvector2.x = refCoords.x;
               tempvector2.y = refCoords.y + 45;

               rtStar.anchoredPosition = tempvector2;

               rtStar = LevelDiamonds[EndCount - 1].transform as RectTransform;

               EndCount = EndCount - 1;

               rtStar = LevelDiamonds[EndCount].transform as RectTransform;

               tempvector2.x = refCoords.x - 45;
               tempvector2.y = refCoords.y + 45;

               rtStar.anchoredPosition = tempvector2;

               rtStar = LevelDiamonds[EndCount - 1].transform as RectTransform;

               tempvector2.x = refCoords.x - 45;
               tempvector2.y = refCoords.y;

               rtStar.anchoredPosition = tempvector2;

               EndCount = EndCount - 2;
               }
            }
         else if (F == numRunLoops - 1)
            {
            // The last letter of an across word closes the right end: top edge and top-right
            // corner and right edge from the front, bottom edge and bottom-right corner from the
            // back.
            if (bDown == false)
               {
               RectTransform rtStar = LevelDiamonds[StartCount].transform as RectTransform;

               tempvector2.x = refCoords.x - 45;
               tempvector2.y = refCoords.y + 45;

               rtStar.anchoredPosition = tempvector2;

               rtStar = LevelDiamonds[StartCount + 1].transform as RectTransform;

               tempvector2.x = refCoords.x;
               tempvector2.y = refCoords.y + 45;

               rtStar.anchoredPosition = tempvector2;

               rtStar = LevelDiamonds[StartCount + 2].transform as RectTransform;

               tempvector2.x = refCoords.x + 45;
               tempvector2.y = refCoords.y + 45;

               rtStar.anchoredPosition = tempvector2;

               StartCount = StartCount + 3;

               rtStar = LevelDiamonds[StartCount].transform as RectTransform;

               tempvector2.x = refCoords.x + 45;
               tempvector2.y = refCoords.y;

               rtStar.anchoredPosition = tempvector2;

               StartCount++;

               rtStar = LevelDiamonds[EndCount].transform as RectTransform;

               tempvector2.x = refCoords.x - 45;
               tempvector2.y = refCoords.y - 45;

               rtStar.anchoredPosition = tempvector2;

               rtStar = LevelDiamonds[EndCount - 1].transform as RectTransform;

               tempvector2.x = refCoords.x;
               tempvector2.y = refCoords.y - 45;

               rtStar.anchoredPosition = tempvector2;

               rtStar = LevelDiamonds[EndCount - 2].transform as RectTransform;

               tempvector2.x = refCoords.x + 45;
               tempvector2.y = refCoords.y - 45;

               rtStar.anchoredPosition = tempvector2;

               EndCount = EndCount - 3;

               }
            else
               {
               // The last letter of a down word closes the bottom: the whole right column and
               // bottom edge from the front, the whole left column from the back.
               RectTransform rtStar = LevelDiamonds[StartCount].transform as RectTransform;

               tempvector2.x = refCoords.x + 45;
               tempvector2.y = refCoords.y + 45;

               rtStar.anchoredPosition = tempvector2;

               rtStar = LevelDiamonds[StartCount + 1].transform as RectTransform;

               tempvector2.x = refCoords.x + 45;
               tempvector2.y = refCoords.y;

               rtStar.anchoredPosition = tempvector2;

               rtStar = LevelDiamonds[StartCount + 2].transform as RectTransform;

               tempvector2.x = refCoords.x + 45;
               tempvector2.y = refCoords.y - 45;

               rtStar.anchoredPosition = tempvector2;

               StartCount = StartCount + 3;

               rtStar = LevelDiamonds[StartCount].transform as RectTransform;

               tempvector2.x = refCoords.x;
               tempvector2.y = refCoords.y - 45;

               rtStar.anchoredPosition = tempvector2;

               StartCount++;

               rtStar = LevelDiamonds[EndCount].transform as RectTransform;

               tempvector2.x = refCoords.x - 45;
               tempvector2.y = refCoords.y + 45;

               rtStar.anchoredPosition = tempvector2;

               rtStar = LevelDiamonds[EndCount - 1].transform as RectTransform;

               tempvector2.x = refCoords.x - 45;
               tempvector2.y = refCoords.y;

               rtStar.anchoredPosition = tempvector2;

               rtStar = LevelDiamonds[EndCount - 2].transform as RectTransform;

               tempvector2.x = refCoords.x - 45;
               tempvector2.y = refCoords.y - 45;

               rtStar.anchoredPosition = tempvector2;

               EndCount = EndCount - 3;

               }
            }
         else
            {
            //along the line
            if (bDown == false)
               {
               // Middle letters add one diamond on each side of the word (two slots per side,
               // counting the corner shared with the previous letter).
               RectTransform rtStar = LevelDiamonds[StartCount].transform as RectTransform;

               tempvector2.x = refCoords.x - 45;
               tempvector2.y = refCoords.y + 45;

               rtStar.anchoredPosition = tempvector2;

               rtStar = LevelDiamonds[StartCount + 1].transform as RectTransform;

               tempvector2.x = refCoords.x;
               tempvector2.y = refCoords.y + 45;

               rtStar.anchoredPosition = tempvector2;

               StartCount = StartCount + 2;

               rtStar = LevelDiamonds[EndCount].transform as RectTransform;

               tempvector2.x = refCoords.x - 45;
               tempvector2.y = refCoords.y - 45;

               rtStar.anchoredPosition = tempvector2;

               rtStar = LevelDiamonds[EndCount - 1].transform as RectTransform;

               tempvector2.x = refCoords.x;
               tempvector2.y = refCoords.y - 45;

               rtStar.anchoredPosition = tempvector2;

               EndCount = EndCount - 2;

               }
            else
               {
               RectTransform rtStar = LevelDiamonds[StartCount].transform as RectTransform;

               tempvector2.x = refCoords.x + 45;
               tempvector2.y = refCoords.y + 45;

               rtStar.anchoredPosition = tempvector2;

               rtStar = LevelDiamonds[StartCount + 1].transform as RectTransform;

               tempvector2.x = refCoords.x + 45;
               tempvector2.y = refCoords.y;

               rtStar.anchoredPosition = tempvector2;

               StartCount = StartCount + 2;

               rtStar = LevelDiamonds[EndCount].transform as RectTransform;

               tempvector2.x = refCoords.x - 45;
               tempvector2.y = refCoords.y + 45;

               rtStar.anchoredPosition = tempvector2;

               rtStar = LevelDiamonds[EndCount - 1].transform as RectTransform;

               tempvector2.x = refCoords.x - 45;
               tempvector2.y = refCoords.y;

               rtStar.anchoredPosition = tempvector2;

               EndCount = EndCount - 2;

               }
            }
         } //end f loop
      }     //end numRunLoops

   //Now do new age updates

   if (StartNewLevelDiamond == true)
      {
      // Wraps the counter if it has gone past the 52-entry pool.
      if (WhichLevelDiamond > 51)
         {
         WhichLevelDiamond = 0;
         }

      LevelDiamonds[WhichLevelDiamond].SetActive(true);

      // The chosen diamond is shown with the reveal animation, and the timer coroutine is started
      // to pace the next one.
      StartCoroutine(Animations.RevealBonusStar(LevelDiamonds[WhichLevelDiamond]));

      StartNewLevelDiamond = false;
      StartCoroutine(Animations.LevelDiamondTimer());
      WhichLevelDiamond++;

      // Reveals cycle round the ring, restarting at 0 once every slot in this word's ring has been
      // shown.
      if (WhichLevelDiamond >= numStars)
         WhichLevelDiamond = 0;
      }
   }

//shows stars
void doUpdateBonusStars(bool DoFullUpdate)      //true for DoFullUpdate and false for DoFast
   {
   // Same ring layout and counting as doUpdateLevelDiamonds, but for the bonus word. It uses
   // BonusStars offset 22 along the edge and 50 outward, and rotates each star to face outward: 0
   // degrees on top, 90 on the left, -180 on the bottom, -90 on the right.
   int numStars = 0;

   GoWordClue wordClue = goData.GetWordClue(bonusWordNum);

   bool bDown = wordClue.Down;

   CrosswordLetter[] letters;

   if (WordLetterObjects.TryGetValue(wordClue.Index, out letters))
      {
      // Same count rule as the diamonds: 4 per letter plus 4, capped at the 52-entry pool.
      numStars = (letters.Length * 4) + 4;
      if (numStars > 52)
         {
         numStars = 52;
         }

      int StartCount = 0;    //count forward
      int EndCount = numStars - 1;  //count backwards
         
      int numRunLoops = letters.Length;
      if (DoFullUpdate == false)
         {
         numRunLoops = 0;
         }

      for (int F = 0; F < numRunLoops; F++)
         {
         RectTransform rt = letters[F].gameObject.transform as RectTransform;

         Vector2 refCoords, tempvector2;

         Vector3 tempRotVector = Vector3.zero;

         refCoords.x = rt.anchoredPosition.x;
         refCoords.y = rt.anchoredPosition.y;
         if (F == 0)
            {
            if (bDown == false)
               {
               // The first letter of an across word puts two stars on its top edge from the front
               // counter, and its left side and bottom from the back counter.
               RectTransform rtStar = BonusStars[StartCount].transform as RectTransform;

               tempvector2.x = refCoords.x - 22;
               tempvector2.y = refCoords.y + 50;

               rtStar.anchoredPosition = tempvector2;
               tempRotVector.z = 0;
               rtStar.localEulerAngles = tempRotVector;

               rtStar = BonusStars[StartCount + 1].transform as RectTransform;

               tempvector2.x = refCoords.x + 22;
               tempvector2.y = refCoords.y + 50;

               rtStar.anchoredPosition = tempvector2;
               tempRotVector.z = 0;
               rtStar.localEulerAngles = tempRotVector;

               StartCount = StartCount + 2;

               rtStar = BonusStars[EndCount].transform as RectTransform;

               tempvector2.x = refCoords.x - 50;
               tempvector2.y = refCoords.y + 22;

               rtStar.anchoredPosition = tempvector2;
               tempRotVector.z = 90;
               rtStar.localEulerAngles = tempRotVector;

               EndCount = EndCount - 1;

               rtStar = BonusStars[EndCount].transform as RectTransform;

               tempvector2.x = refCoords.x - 50;
               tempvector2.y = refCoords.y - 22;
               tempRotVector.z = 90;
               rtStar.localEulerAngles = tempRotVector;

               rtStar.anchoredPosition = tempvector2;

               EndCount = EndCount - 1;


               rtStar = BonusStars[EndCount].transform as RectTransform;

               tempvector2.x = refCoords.x - 22;
               tempvector2.y = refCoords.y - 50;
               tempRotVector.z = -180;
               rtStar.localEulerAngles = tempRotVector;

               rtStar.anchoredPosition = tempvector2;

               rtStar = BonusStars[EndCount - 1].transform as RectTransform;

               tempvector2.x = refCoords.x + 22;
               tempvector2.y = refCoords.y - 50;
               tempRotVector.z = -180;
               rtStar.localEulerAngles = tempRotVector;

               rtStar.anchoredPosition = tempvector2;

               EndCount = EndCount - 2;
               }
            else
               {
               // The first letter of a down word puts its right side from the front and its top
               // and left from the back.
               RectTransform rtStar = BonusStars[StartCount].transform as RectTransform;

               tempvector2.x = refCoords.x + 50;
               tempvector2.y = refCoords.y + 22;
               tempRotVector.z = -90;
               rtStar.localEulerAngles = tempRotVector;

               rtStar.anchoredPosition = tempvector2;

               rtStar = BonusStars[StartCount + 1].transform as RectTransform;

               tempvector2.x = refCoords.x + 50;
               tempvector2.y = refCoords.y - 22;
               tempRotVector.z = -90;
               rtStar.localEulerAngles = tempRotVector;

               rtStar.anchoredPosition = tempvector2;

               StartCount = StartCount + 2;

               rtStar = BonusStars[EndCount].transform as RectTransform;

               tempvector2.x = refCoords.x + 22;
               tempvector2.y = refCoords.y + 50;
               tempRotVector.z = 0;
               rtStar.localEulerAngles = tempRotVector;

               rtStar.anchoredPosition = tempvector2;

               EndCount = EndCount - 1;

               rtStar = BonusStars[EndCount].transform as RectTransform;

               tempvector2.x = refCoords.x - 22;
               tempvector2.y = refCoords.y + 50;
               tempRotVector.z = 0;
               rtStar.localEulerAngles = tempRotVector;

               rtStar.anchoredPosition = tempvector2;

               EndCount = EndCount - 1;

               rtStar = BonusStars[EndCount].transform as RectTransform;

               tempvector2.x = refCoords.x - 50;
               tempvector2.y = refCoords.y + 22;
               tempRotVector.z = 90;
               rtStar.localEulerAngles = tempRotVector;

               rtStar.anchoredPosition = tempvector2;

               rtStar = BonusStars[EndCount - 1].transform as RectTransform;

               tempvector2.x = refCoords.x - 50;
               tempvector2.y = refCoords.y - 22;
               tempRotVector.z = 90;
               rtStar.localEulerAngles = tempRotVector;

               rtStar.anchoredPosition = tempvector2;

               EndCount = EndCount - 2;
               }
            }
         else if (F == numRunLoops - 1)
            {
            if (bDown == false)
               {
               // The last letter of an across word closes the end with top, right and bottom
               // stars.
               RectTransform rtStar = BonusStars[StartCount].transform as RectTransform;

               tempvector2.x = refCoords.x - 22;
               tempvector2.y = refCoords.y + 50;
               tempRotVector.z = 0;
               rtStar.localEulerAngles = tempRotVector;

               rtStar.anchoredPosition = tempvector2;

               rtStar = BonusStars[StartCount + 1].transform as RectTransform;

               tempvector2.x = refCoords.x + 22;
               tempvector2.y = refCoords.y + 50;
               tempRotVector.z = 0;
               rtStar.localEulerAngles = tempRotVector;

               rtStar.anchoredPosition = tempvector2;

               StartCount = StartCount + 2;

               rtStar = BonusStars[StartCount].transform as RectTransform;

               tempvector2.x = refCoords.x + 50;
               tempvector2.y = refCoords.y + 22;
               tempRotVector.z = -90;
               rtStar.localEulerAngles = tempRotVector;

               rtStar.anchoredPosition = tempvector2;

               rtStar = BonusStars[StartCount + 1].transform as RectTransform;

               tempvector2.x = refCoords.x + 50;
               tempvector2.y = refCoords.y - 22;
               tempRotVector.z = -90;
               rtStar.localEulerAngles = tempRotVector;

               rtStar.anchoredPosition = tempvector2;

               StartCount = StartCount + 2;

               rtStar = BonusStars[EndCount].transform as RectTransform;

               tempvector2.x = refCoords.x - 22;
               tempvector2.y = refCoords.y - 50;
               tempRotVector.z = -180;
               rtStar.localEulerAngles = tempRotVector;

               rtStar.anchoredPosition = tempvector2;

               rtStar = BonusStars[EndCount - 1].transform as RectTransform;

               tempvector2.x = refCoords.x + 22;
               tempvector2.y = refCoords.y - 50;
               tempRotVector.z = -180;
               rtStar.localEulerAngles = tempRotVector;

               rtStar.anchoredPosition = tempvector2;

               EndCount = EndCount - 2;

               }
            else
               {
               // The last letter of a down word closes the bottom with right, bottom and left
               // stars.
               RectTransform rtStar = BonusStars[StartCount].transform as RectTransform;

               tempvector2.x = refCoords.x + 50;
               tempvector2.y = refCoords.y + 22;
               tempRotVector.z = -90;
               rtStar.localEulerAngles = tempRotVector;

               rtStar.anchoredPosition = tempvector2;

               rtStar = BonusStars[StartCount + 1].transform as RectTransform;

               tempvector2.x = refCoords.x + 50;
               tempvector2.y = refCoords.y - 22;
               tempRotVector.z = -90;
               rtStar.localEulerAngles = tempRotVector;

               rtStar.anchoredPosition = tempvector2;

               StartCount = StartCount + 2;

               rtStar = BonusStars[StartCount].transform as RectTransform;

               tempvector2.x = refCoords.x + 22;
               tempvector2.y = refCoords.y - 50;
               tempRotVector.z = -180;
               rtStar.localEulerAngles = tempRotVector;

               rtStar.anchoredPosition = tempvector2;

               rtStar = BonusStars[StartCount + 1].transform as RectTransform;

               tempvector2.x = refCoords.x - 22;
               tempvector2.y = refCoords.y - 50;
               tempRotVector.z = -180;
               rtStar.localEulerAngles = tempRotVector;

               rtStar.anchoredPosition = tempvector2;

               StartCount = StartCount + 2;

               rtStar = BonusStars[EndCount].transform as RectTransform;

               tempvector2.x = refCoords.x - 50;
               tempvector2.y = refCoords.y + 22;
               tempRotVector.z = 90;
               rtStar.localEulerAngles = tempRotVector;

               rtStar.anchoredPosition = tempvector2;

               rtStar = BonusStars[EndCount - 1].transform as RectTransform;

               tempvector2.x = refCoords.x - 50;
               tempvector2.y = refCoords.y - 22;
               tempRotVector.z = 90;
               rtStar.localEulerAngles = tempRotVector;

               rtStar.anchoredPosition = tempvector2;

               EndCount = EndCount - 2;

               }
            }
         else
            {
            //along the line
            if (bDown == false)
               {
               // Middle letters of an across word get two stars above and two below.
               RectTransform rtStar = BonusStars[StartCount].transform as RectTransform;

               tempvector2.x = refCoords.x - 22;
               tempvector2.y = refCoords.y + 50;

               rtStar.anchoredPosition = tempvector2;
               tempRotVector.z = 0;
               rtStar.localEulerAngles = tempRotVector;

               rtStar = BonusStars[StartCount + 1].transform as RectTransform;

               tempvector2.x = refCoords.x + 22;
               tempvector2.y = refCoords.y + 50;

               rtStar.anchoredPosition = tempvector2;
               tempRotVector.z = 0;
               rtStar.localEulerAngles = tempRotVector;

               StartCount = StartCount + 2;

               rtStar = BonusStars[EndCount].transform as RectTransform;

               tempvector2.x = refCoords.x - 22;
               tempvector2.y = refCoords.y - 50;
               tempRotVector.z = -180;
               rtStar.localEulerAngles = tempRotVector;

               rtStar.anchoredPosition = tempvector2;

               rtStar = BonusStars[EndCount - 1].transform as RectTransform;

               tempvector2.x = refCoords.x + 22;
               tempvector2.y = refCoords.y - 50;
               tempRotVector.z = -180;
               rtStar.localEulerAngles = tempRotVector;

               rtStar.anchoredPosition = tempvector2;

               EndCount = EndCount - 2;

               }
            else
               {
               // Middle letters of a down word get two stars on the right and two on the left.
               RectTransform rtStar = BonusStars[StartCount].transform as RectTransform;

               tempvector2.x = refCoords.x + 50;
               tempvector2.y = refCoords.y + 22;
               tempRotVector.z = -90;
               rtStar.localEulerAngles = tempRotVector;

               rtStar.anchoredPosition = tempvector2;

               rtStar = BonusStars[StartCount + 1].transform as RectTransform;

               tempvector2.x = refCoords.x + 50;
               tempvector2.y = refCoords.y - 22;
               tempRotVector.z = -90;
               rtStar.localEulerAngles = tempRotVector;

               rtStar.anchoredPosition = tempvector2;

               StartCount = StartCount + 2;

               rtStar = BonusStars[EndCount].transform as RectTransform;

               tempvector2.x = refCoords.x - 50;
               tempvector2.y = refCoords.y + 22;
               tempRotVector.z = 90;
               rtStar.localEulerAngles = tempRotVector;

               rtStar.anchoredPosition = tempvector2;

               rtStar = BonusStars[EndCount - 1].transform as RectTransform;

               tempvector2.x = refCoords.x - 50;
               tempvector2.y = refCoords.y - 22;
               tempRotVector.z = 90;
               rtStar.localEulerAngles = tempRotVector;

               rtStar.anchoredPosition = tempvector2;

               EndCount = EndCount - 2;

               }
            }
         } //end f loop
      }     //end numRunLoops

   //Now do new age updates

   if (StartNewBonusStar == true)
      {
      // Reveal pacing matches the diamonds: one star per timer cycle, wrapping at the ring size.
      if (WhichBonusStar > 51)
         {
         WhichBonusStar = 0;
         }

      BonusStars[WhichBonusStar].SetActive(true);

      StartCoroutine(Animations.RevealBonusStar(BonusStars[WhichBonusStar]));

      StartNewBonusStar = false;
      StartCoroutine(Animations.BonusStarTimer());
      WhichBonusStar++;

      if (WhichBonusStar >= numStars)
         WhichBonusStar = 0;
      }
   }

/// <summary>
/// Advances the hint-button flip by one frame. It turns the three buttons 20 degrees per frame
/// about X, hides the front faces at 90 degrees and shows the backs, which then turn back to 0;
/// stages 3 and 4 run the reverse. From 0 the front takes 5 frames to reach 90 (0, 20, 40, 60, 80,
/// then clamped to 90).
/// </summary>
void updateBuyMoreHints()
{
   float rotAmount = 20;   //how much we rotate by
   switch(BuyMoreHintsStatus)
      {
      case 1:     //rotating objects to rotate 
         Vector3 tempRotVector = Vector3.zero;

      RectTransform rt = solveLetterButton.transform as RectTransform;


         // The current angle is read back from the transform each frame, so the stage continues
         // from wherever the buttons are.
         tempRotVector = rt.localEulerAngles;
         if (tempRotVector.x + rotAmount > 90.0f)
            {
            tempRotVector.x = 90.0f;
            rt.localEulerAngles = tempRotVector;

            rt = removeLettersButton.transform as RectTransform;

            rt.localEulerAngles = tempRotVector;


            rt = hintsBackgroundButton.transform as RectTransform;

            rt.localEulerAngles = tempRotVector;

            // At 90 degrees the faces are edge-on. The front buttons are switched off there and
            // the backs, set to the same angle, switched on.
            solveLetterButton.SetActive(false);
            removeLettersButton.SetActive(false);
            hintsBackgroundButton.SetActive(false);

            rt = solveLetterBacksideButton.transform as RectTransform;

            rt.localEulerAngles = tempRotVector;


            rt = removeLettersBacksideButton.transform as RectTransform;

            rt.localEulerAngles = tempRotVector;


            rt = hintsBackgroundBacksideButton.transform as RectTransform;

            rt.localEulerAngles = tempRotVector;


            solveLetterBacksideButton.SetActive(true);
            removeLettersBacksideButton.SetActive(true);
            hintsBackgroundBacksideButton.SetActive(true);

            // Stage 2 turns the backs from 90 back down to 0.
            BuyMoreHintsStatus = 2;
            }
         else
            {
            tempRotVector.x = tempRotVector.x + rotAmount;


            rt.localEulerAngles = tempRotVector;


            rt = removeLettersButton.transform as RectTransform;

            rt.localEulerAngles = tempRotVector;

            rt = hintsBackgroundButton.transform as RectTransform;

            rt.localEulerAngles = tempRotVector;

            }
      break;
      case 2:
         tempRotVector = Vector3.zero;

         rt = solveLetterBacksideButton.transform as RectTransform;
         tempRotVector = rt.localEulerAngles;
         // Reaching 0 ends at 255, the resting "buy more hints" state. Update starts stage 3 from
         // there once hints are available again.
         if (tempRotVector.x - rotAmount < 0.0f)
            {
            tempRotVector.x = 0.0f;

            rt.localEulerAngles = tempRotVector;


            rt = removeLettersBacksideButton.transform as RectTransform;

            rt.localEulerAngles = tempRotVector;


            rt = hintsBackgroundBacksideButton.transform as RectTransform;

            rt.localEulerAngles = tempRotVector;

            BuyMoreHintsStatus = 255;
            }
         else
            {
            tempRotVector.x = tempRotVector.x - rotAmount;

            rt.localEulerAngles = tempRotVector;


            rt = removeLettersBacksideButton.transform as RectTransform;

            rt.localEulerAngles = tempRotVector;


            rt = hintsBackgroundBacksideButton.transform as RectTransform;

            rt.localEulerAngles = tempRotVector;

            }
      break;
      case 3:
         tempRotVector = Vector3.zero;

         rt = solveLetterBacksideButton.transform as RectTransform;

         tempRotVector = rt.localEulerAngles;
         if (tempRotVector.x + rotAmount > 90.0f)
            {
            tempRotVector.x = 90.0f;
            rt.localEulerAngles = tempRotVector;

            rt = removeLettersBacksideButton.transform as RectTransform;

            rt.localEulerAngles = tempRotVector;


            rt = hintsBackgroundBacksideButton.transform as RectTransform;

            rt.localEulerAngles = tempRotVector;

            solveLetterBacksideButton.SetActive(false);
            removeLettersBacksideButton.SetActive(false);
            hintsBackgroundBacksideButton.SetActive(false);

            rt = solveLetterButton.transform as RectTransform;

            rt.localEulerAngles = tempRotVector;


            rt = removeLettersButton.transform as RectTransform;

            rt.localEulerAngles = tempRotVector;


            rt = hintsBackgroundButton.transform as RectTransform;

            rt.localEulerAngles = tempRotVector;


            solveLetterButton.SetActive(true);
            removeLettersButton.SetActive(true);
            hintsBackgroundButton.SetActive(true);

            // Stage 4 turns the fronts from 90 back to 0, and reaching 0 returns to idle.
            BuyMoreHintsStatus = 4;
            }
         else
            {
            tempRotVector.x = tempRotVector.x + rotAmount;

            rt.localEulerAngles = tempRotVector;

            rt = removeLettersBacksideButton.transform as RectTransform;

            rt.localEulerAngles = tempRotVector;


            rt = hintsBackgroundBacksideButton.transform as RectTransform;

            rt.localEulerAngles = tempRotVector;

            }
      break;
      case 4:
         tempRotVector = Vector3.zero;

         rt = solveLetterButton.transform as RectTransform;

         tempRotVector = rt.localEulerAngles;
         if (tempRotVector.x - rotAmount < 0.0f)
            {
            tempRotVector.x = 0.0f;
            rt.localEulerAngles = tempRotVector;


            rt = removeLettersButton.transform as RectTransform;

            rt.localEulerAngles = tempRotVector;


            rt = hintsBackgroundButton.transform as RectTransform;

            rt.localEulerAngles = tempRotVector;

            BuyMoreHintsStatus = 0;
            }
         else
            {
            tempRotVector.x = tempRotVector.x - rotAmount;

            rt.localEulerAngles = tempRotVector;


            rt = removeLettersButton.transform as RectTransform;

            rt.localEulerAngles = tempRotVector;


            rt = hintsBackgroundButton.transform as RectTransform;

            rt.localEulerAngles = tempRotVector;

            }
      break;
      // 255 holds the back faces in place until Update moves to stage 3.
      case 255:
      break;
      }
}

public void ClickedHintsBackground()
   {
   if (DoingBigScroll > 0)
      {
      return;
      }

   Sfx.instance.Play("select");
   PopupController.comp.AddPopup(PopupController.WhichPopup.Store, 0);

   setUpFlurryAnalyticsEvent(flurryEvent.FE_HINTS_HUD_CLICKED);
   }

public void ClickedSettingsStore()
   {
   if (DoingBigScroll > 0)
      {
      return;
      }

   Sfx.instance.Play("select");
   PopupController.comp.AddPopup(PopupController.WhichPopup.Store, 0);

   setUpFlurryAnalyticsEvent(flurryEvent.FE_STORE_CLICKED);
   }

/// <summary>
/// Plays a free video for a bonus when the timer allows it. From the store it does nothing while
/// the wait runs; elsewhere it shows the time-remaining popup instead. Before a video starts, the
/// volumes are saved and muted and banners suppressed; ExitedVideo or OnVideoAdPlayed restores
/// them.
/// </summary>
public void ClickedClapperboard(bool fromStore)
   {
   if (DoingBigScroll > 0)
      {
      return;
      }
   
   if (fromStore == true)
      {
      if (CanShowAMovieFlag == false)
         {
         //we don't want to go here
         return;
         }
      }
   else
      {
      if (CanShowAMovieFlag == false)
         {
         PopupController.comp.AddPopup(PopupController.WhichPopup.TimeToNextFreeHint, 0);
         return;
         }
      }

   Sfx.instance.Play("select");

    // With no video available a popup says so, and neither the timer nor the volumes change.
    if (VideoAdCascade.instance.IsAVideoAdAvailable())
        {
        PlayerProgress.SetSuppressBanners(1);

        StoreMusicVolume = PlayerProgress.GetMusicVolume();
        StoreSFXVolume = PlayerProgress.GetSFXVolume();
        PlayerProgress.SetMusicVolume(0);
        PlayerProgress.SetSFXVolume(0);

        Music.instance.SetVolume();

        VideoAdCascade.instance.ShowAVideoAd();

        setUpFlurryAnalyticsEvent(flurryEvent.FE_WATCH_MOVIE_CLICKED);
        }
    else
        {
        PopupController.comp.AddPopup(PopupController.WhichPopup.NoMovieAvailable, 0);
        }
   }

/// <summary>
/// Waits until VGLManager.system exists, then initialises it with the device id, a gender code from
/// config (0 unknown, 1 male, any other value female) and an age, which is left out when it is 0.
/// </summary>
IEnumerator VungleInit()
   {
   while (VGLManager.system == null)
      {
      yield return null;
      }
    int vgender = Dravevia.ConfigHandler.GetInt("VungleGender");
    int vage = Dravevia.ConfigHandler.GetInt("VungleAge");

      string userId = SystemInfo.deviceUniqueIdentifier;
        VGL.Gender gender = VGL.Gender.Female;
        if (vgender == 0 )
           gender = VGL.Gender.Unknown;
        if (vgender == 1)
           gender = VGL.Gender.Male;

      if (vage != 0)
      {
          VGLManager.system.Init(userId, gender, vage);
      }
      else
      {
          VGLManager.system.Init(userId, gender);
      }

    
   }

   /// <summary>
   /// Waits for the help system instance, then subscribes so each unread-message count is passed to
   /// PopupController.
   /// </summary>
   IEnumerator HSExtra()
   {
   while (Common.HS.Instance == null)
           {
           yield return null;
           }

   Common.HS.OnReceivedUnreadMessageCountEvent += HS_OnReceivedUnreadMessageCount;
   }

   void HS_OnReceivedUnreadMessageCount(int count)
   {
      // A count of unread messages is handed to PopupController along with a poll delay of 1.
      PopupController.comp.HelpPollDelay = 1;
      PopupController.comp.UnreadMessageCount = count;
   }
   
   /// <summary>
   /// Waits for TJManager.system, initialises it, and then waits for it to report itself
   /// initialised.
   /// </summary>
   IEnumerator TapJoyInit()
   {
   while (TJManager.system == null)
      {
      yield return null;
      }

   TJManager.system.Init();

   //wait for tapjoy to init
   while (TJManager.system.isInitialised == false)
      {
      yield return null;
      }

   yield return null;
   }

/// <summary>
/// Handles a video closed before completion, for each of the three video contexts. A bonus-popup
/// video (255) goes to state 1, which advances without a bonus. A level-up video (NextLevelStatus
/// 255) goes to 4, which advances with only social bonuses. A clapperboard video starts the wait
/// without a bonus. Every path restores the saved volumes, and banners come back only when no popup
/// is open.
/// </summary>
public void ExitedVideo()
   {
   if (AwardBonusForWatchingMovieStatus == 255)
      {
      if (PopupController.comp.AreWeDoingPopup() == false)
         PlayerProgress.SetSuppressBanners(0);

      PlayerProgress.SetMusicVolume(StoreMusicVolume);
      PlayerProgress.SetSFXVolume(StoreSFXVolume);
      Music.instance.SetVolume();

      AwardBonusForWatchingMovieStatus = 1;
      return;
      }

   if (NextLevelStatus == 255)
      {
      if (PopupController.comp.AreWeDoingPopup() == false)
         PlayerProgress.SetSuppressBanners(0);

      PlayerProgress.SetMusicVolume(StoreMusicVolume);
      PlayerProgress.SetSFXVolume(StoreSFXVolume);
      Music.instance.SetVolume();

      NextLevelStatus = 4;
      return;
      }

   // For a clapperboard video the wait restarts even though no bonus is given.
   CanShowAMovieFlag = false;
   PlayerProgress.SetNextMoveAvailableTimeStamp();

   if (PopupController.comp.AreWeDoingPopup() == false)
      PlayerProgress.SetSuppressBanners(0);

   PlayerProgress.SetMusicVolume(StoreMusicVolume);
   PlayerProgress.SetSFXVolume(StoreSFXVolume);
   Music.instance.SetVolume();
   }

/// <summary>
/// Completion callback set in Start. It matches ExitedVideo, except that the bonus-popup video
/// leads to state 3 (advance with bonus), the level-up video to 6, and a clapperboard video sets
/// AwardVideoWatchedBonus, which Update rewards once no popup is open.
/// </summary>
void OnVideoAdPlayed()
   {
   if (AwardBonusForWatchingMovieStatus == 255)
      {
      if (PopupController.comp.AreWeDoingPopup() == false)
         PlayerProgress.SetSuppressBanners(0);

      PlayerProgress.SetMusicVolume(StoreMusicVolume);
      PlayerProgress.SetSFXVolume(StoreSFXVolume);
      Music.instance.SetVolume();

      AwardBonusForWatchingMovieStatus = 3;
      return;
      }

   if (NextLevelStatus == 255)
      {
      if (PopupController.comp.AreWeDoingPopup() == false)
         PlayerProgress.SetSuppressBanners(0);

      PlayerProgress.SetMusicVolume(StoreMusicVolume);
      PlayerProgress.SetSFXVolume(StoreSFXVolume);
      Music.instance.SetVolume();

      NextLevelStatus = 6;
      return;
      }

   CanShowAMovieFlag = false;
   AwardVideoWatchedBonus = true;
   PlayerProgress.SetNextMoveAvailableTimeStamp();

   if (PopupController.comp.AreWeDoingPopup() == false)
      PlayerProgress.SetSuppressBanners(0);

   PlayerProgress.SetMusicVolume(StoreMusicVolume);
   PlayerProgress.SetSFXVolume(StoreSFXVolume);
   Music.instance.SetVolume();
   }

/// <summary>
/// Runs once per frame. It saves progress, ticks the video timer, handles the reward and level-up
/// states once popups close, drives the hint flip, and checks daily rewards. It then runs either
/// one big scroll frame (and returns) or the small scroll, followed by the marker rings, the level
/// box, the rate prompt and the notification request.
/// </summary>
void Update () {
   // Progress is written every frame, so any change from the handlers above is saved by the next
   // frame.
   PlayerProgress.SaveProgress();

   //need to constantly update the timer
   filmAvailableTimeDelta = filmAvailableTimeDelta + Time.deltaTime;
   // A long frame can cover several seconds, and the loop runs one check per whole second so the
   // timer catches up.
   while (filmAvailableTimeDelta >= 1.0f)
      {
      filmAvailableTimeDelta = filmAvailableTimeDelta - 1.0f;    //time between checks
       checkNewMovieAvailableTime();
       }

    //just finished watching a movie
    if (!PopupController.comp.AreWeDoingPopup() && AwardBonusForWatchingMovieStatus == 1)
      {
      // Cleared before GoToNextWord, so this advance happens only once.
      AwardBonusForWatchingMovieStatus = 0;
      GoToNextWord();
      }

   if (!PopupController.comp.AreWeDoingPopup() && AwardBonusForWatchingMovieStatus == 2)
      {
      // 255 stops this block from starting the video again on later frames while it plays.
      AwardBonusForWatchingMovieStatus = 255;    //set it to the break for 1 to 3

      StoreMusicVolume = PlayerProgress.GetMusicVolume();
      StoreSFXVolume = PlayerProgress.GetSFXVolume();
      PlayerProgress.SetMusicVolume(0);
      PlayerProgress.SetSFXVolume(0);

      Music.instance.SetVolume();
      PlayerProgress.SetSuppressBanners(1);
        VideoAdCascade.instance.ShowAVideoAd();
      }
   if (!PopupController.comp.AreWeDoingPopup() && AwardBonusForWatchingMovieStatus == 3)
      {
      AwardBonusForWatchingMovieStatus = 0;

      GoToNextWord();

      // Advances first, then plays the bonus animation with code 1.
      WhichBonusGiven = 1;
      StartCoroutine(Animations.AwardBonus(BonusText, hintsBackgroundButton));
      }

   if (!PopupController.comp.AreWeDoingPopup() && AwardBonusForDailyReward == 1)
      {
      AwardBonusForDailyReward = 0;

      WhichBonusGiven = 2;
      StartCoroutine(Animations.AwardBonus(BonusText, hintsBackgroundButton));
      }

   if (!PopupController.comp.AreWeDoingPopup() && AwardVideoWatchedBonus == true)
      {
      AwardVideoWatchedBonus = false;
      WhichBonusGiven = 3;

      StartCoroutine(Animations.AwardBonus(BonusText, hintsBackgroundButton));
      }

   int hintsnow = PlayerProgress.GetNumHints();
   // Running out of hints starts the flip to the purchase faces. Once hints come back and no popup
   // is open, the flip back is started from the resting state 255.
   if (hintsnow == 0 && BuyMoreHintsStatus == 0)
      {
      BuyMoreHintsStatus = 1;
      }
   if (hintsnow > 0 && BuyMoreHintsStatus == 255 && !PopupController.comp.AreWeDoingPopup())
      {
      BuyMoreHintsStatus = 3;
      }
   
   if (BuyMoreHintsStatus > 0)
      {
      updateBuyMoreHints();
      }
   //dealing with daily rewards
   DealWithGivingDailyRewards();

   // Saved before the scroll code can clear puzzleScrolling, so the star ring is still
   // repositioned fully on the frame the scroll ends.
   bool tempPuzzleScrolling = puzzleScrolling;
   bool DoFullUpdate = puzzleScrolling;
   if (DoingBigScroll > 0)
      {
      // While the Mountain popup holds the startup scroll, everything after this point in Update
      // waits, including the marker rings, the level box and the notification checks.
      if (DoingBigScroll == 2)
         {
         //this is the scroll to the top - needed so that the other code stays puzzling
         return;
         }
      //Big Scroll Stuff
      ElapsedTimeBigScroll += Time.deltaTime;
      // When time runs out, the animation stops, the real grid is shown again and the pool is
      // hidden.
      if (ElapsedTimeBigScroll >= TotalTimeBigScroll)      //animation ended
         {
         Sfx.instance.Stop();
         DoingBigScroll = 0;
         //bring back letters


         CanvasGroup canvasGroup = gridPanel.GetComponent<CanvasGroup>();
         canvasGroup.alpha = 1;

         //and disable the big scroll letters
         for (int f = 0; f < numBigScrollLetterPrefabs; f++)
            {
            BigScrollLetters[f].gameObject.SetActive(false);
            }

         ScrollBlur.SetActive(false);

         return;
         }

      // The reference moves down by the current speed each frame, so the grid moves up. The speed
      // is per frame, not per second.
      ReferenceCoordsForBigScroll.y = ReferenceCoordsForBigScroll.y - BigScrollAcceleration;

      //create blur effect
      Image tempImage = ScrollBlur.GetComponent<Image>();

      var tempColor = tempImage.color;
      // Blur grows with speed, e.g. a speed of 150 gives alpha 0.5, with a cap at 0.75.
      tempColor.a = BigScrollAcceleration / 300;
      if (tempColor.a > 0.75f) tempColor.a = 0.75f;
      tempImage.color = tempColor;

      // At the halfway height, the braking speed is planned. The loop adds terms 10, 10.5, 11.025
      // and so on (each times Acceleration2) until the sum covers the remaining distance, and the
      // last term becomes the new speed. Dividing by Acceleration2 each frame then retraces that
      // series and ends near 10. For 40 units left: 10, 20.5, 31.5, 43.1, so the speed becomes
      // 11.576 * 0.998, about 11.55.
      if (ReferenceCoordsForBigScroll.y <= BigScrollEndHalfY && BigScrollStatus == 0)     //we're doing acceleration
         {
         BigScrollStatus = 2;

         //figure how much time left to go in y pixels
         float YPix = ReferenceCoordsForBigScroll.y - BigScrollEndY;
         float TempAccel = 10;
         bool TimeAdded = false;
         float curTime = 0;

         while (TimeAdded == false)
            {
            curTime = curTime + TempAccel;
            if (curTime >= YPix)
               {
               TimeAdded = true;
               TempAccel = TempAccel * 0.998f;
               BigScrollAcceleration = TempAccel;
               }
            else
               {
               TempAccel = TempAccel * Acceleration2;
               }
            }
         }

      //check if end of animation
      if (ReferenceCoordsForBigScroll.y <= BigScrollEndY)
         {
         //force this to the end and then get out - force the letters to the end coords
         ReferenceCoordsForBigScroll.y = BigScrollEndY;
         // Jumping the elapsed time to the limit makes the next frame run the end branch above.
         ElapsedTimeBigScroll = TotalTimeBigScroll;
         DrawBigScrollTiles();

         }
      else
         {
         // From word 50 on, X moves only during the braking half, in proportion to the distance
         // past the halfway height. Before that, X moves in proportion to the whole vertical
         // distance covered.
         if (PlayerProgress.GetCurrentWord() >= 50)
            {
            if (BigScrollStatus == 1)
               {
               float tempEnd = BigScrollEndHalfY;
               float howGoneThrough = tempEnd - ReferenceCoordsForBigScroll.y;

               if (howGoneThrough >= 0)
                  {
                  // Fraction of the second half covered, from 0 at the halfway height to 1 at the
                  // end.
                  float howGonePercent = howGoneThrough / (BigScrollDistY / 2);

                  ReferenceCoordsForBigScroll.x = BigScrollStartX + (BigScrollDistX * howGonePercent);
                  }
               }
            }
         else
            {
            float howGoneThrough = StoreReferenceCoordsForBigScrollY - ReferenceCoordsForBigScroll.y;

            float tempScale = howGoneThrough / BigScrollDistY;

            ReferenceCoordsForBigScroll.x = BigScrollStartX + (BigScrollDistX * tempScale);
            }
         DrawBigScrollTiles();

         //get acceleration going
         if (BigScrollStatus == 0)
            BigScrollAcceleration = BigScrollAcceleration * Acceleration1;

         // Braking divides the speed each frame, with a floor of 10 so the end is always reached.
         if (BigScrollStatus == 1)
            {
            BigScrollAcceleration = BigScrollAcceleration / Acceleration2;

            if (BigScrollAcceleration < 10)
               BigScrollAcceleration = 10;
            }

         // The planning frame neither speeds up nor slows down; braking starts from the next
         // frame.
         if (BigScrollStatus == 2)
            BigScrollStatus = 1;
         }

      return;
      }    //end DoingBigScroll
   else
      {
      // True only on the frame the small scroll finishes, so the rate prompt check runs once per
      // word.
      bool AreWeStillScrollingTemp = false;
      //is this puzzle scrolling up?
      if (puzzleScrolling == true)
         {
         // Each frame the target for the tracked tile is StartPoint minus sin(pi * t) times 1.2
         // times the distance, and every tile moves by the tracked tile's distance to that target.
         // Because of the extra 20%, the target reaches the end point at about t = 0.31 s
         // (sin(pi*t) = 1/1.2), before the sine peaks, and the clamp then stops that axis exactly
         // there.
         int varY, varX;
         RectTransform rt = LetterToCheckY.gameObject.transform as RectTransform;

         float totalTime = 1;
         int varDistY = StartPointY - EndPointY;
         int varDistX = StartPointX - EndPointX;

         // An axis with nothing to move counts as done at once.
         if (varDistY == 0)
            YScrollDone = true;
         if (varDistX == 0)
            XScrollDone = true;

         if (YScrollDone == false)
            {
            varDistY += varDistY / 5;
            varY = (int)(Mathf.Sin((Mathf.PI * (ElapsedTime / totalTime))) * varDistY);

            int tempCool = StartPointY - varY;

            // varY becomes the tracked tile's distance from its target this frame, and every tile
            // is shifted by it below.
            varY = (int)(rt.anchoredPosition.y) - tempCool;

            // If the step would carry the tile past EndPointY in the scroll direction, it is cut
            // short to land exactly on the end and the axis is marked done.
            if (ScrollDown == true)
               {
               if (varY < 0)
                  {
                  if (rt.anchoredPosition.y - varY > EndPointY)
                     {
                     varY = (int)(rt.anchoredPosition.y) - EndPointY;
                     YScrollDone = true;
                     }
                  }
               }
            else
               {
               if (varY > 0)
                  {
                  if (rt.anchoredPosition.y - varY < EndPointY)
                     {
                     varY = (int)(rt.anchoredPosition.y) - EndPointY;
                     YScrollDone = true;
                     }
                  }
               }
            }
         else
            {
            varY = 0;            //no scroll
            }

         if (XScrollDone == false)
            {
            // The X axis uses the same 20% overshoot and clamp as Y.
            varDistX += varDistX / 5;
            varX = (int)(Mathf.Sin((Mathf.PI * (ElapsedTime / totalTime))) * varDistX);

            int tempCool = StartPointX - varX;

            varX = (int)(rt.anchoredPosition.x) - tempCool;

            if (ScrollLeft == true)
               {
               if (varX < 0)
                  {
                  if (rt.anchoredPosition.x - varX > EndPointX)
                     {
                     varX = (int)(rt.anchoredPosition.x) - EndPointX;
                     XScrollDone = true;
                     }
                  }
               }
            else
               {
               if (varX > 0)
                  {
                  if (rt.anchoredPosition.x - varX < EndPointX)
                     {
                     varX = (int)(rt.anchoredPosition.x) - EndPointX;
                     XScrollDone = true;
                     }
                  }
               }
            }
         else
            {
            varX = 0;            //no scroll
            }

         ElapsedTime = ElapsedTime + Time.deltaTime;

         // When both axes have arrived, the scroll stops and the new word's tiles play a rotate
         // animation, 0.1 seconds apart.
         if (XScrollDone == true && YScrollDone == true)
            {
            puzzleScrolling = false;

            GoWordClue wordClue = goData.GetWordClue(PlayerProgress.GetCurrentWord());

            CrosswordLetter[] letters;

            if (WordLetterObjects.TryGetValue(wordClue.Index, out letters))
               {
               float howlong = 0.01f;

               for (int F = 0; F < letters.Length; F++)
                  {
                  StartCoroutine(Animations.RotateObject(letters[F].gameObject, howlong));
                  howlong = howlong + 0.1f;
                  }
               }
            }

         //now adjust the coords of all the letters currently shown
         foreach (KeyValuePair<int, CrosswordLetter[]> keyValuePair in WordLetterObjects)
            {
            // Every built word moves by the same amount, so the grid keeps its shape.
            CrosswordLetter[] letters = keyValuePair.Value;

            int Leng = letters.Length;

            for (int F = 0; F < Leng; F++)
               {
               RectTransform rtit = letters[F].gameObject.transform as RectTransform;
               Vector2 tempVector2 = rtit.anchoredPosition;

               tempVector2.y = tempVector2.y - varY;

               tempVector2.x = tempVector2.x - varX;

               rtit.anchoredPosition = tempVector2;
               }
            }

         

         //delete words that are outside of screen
         if (puzzleScrolling == false)
            {
            // Words that scrolled below the screen are destroyed only once the scroll has
            // finished, never in the middle of it.
            RemoveWordsFromBottom();
            AreWeStillScrollingTemp = true;
            }
         
         }      //end puzzleScrolling
   // The star ring gets one full placement on request, then full updates only while the grid
   // moves. Between those, only the reveal step runs.
   if (UpdateBonusStars == true)
      {
      if (UpdateStarsThisFrame == true)
         {
         //this will update the stars location without animation
         UpdateStarsThisFrame = false;
         doUpdateBonusStars(true);
         }
      else
         {
         doUpdateBonusStars(tempPuzzleScrolling);
         }
      }

   if (UpdateLevelDiamonds == true)
      {
      if (UpdateDiamondsThisFrame == true)
         {
         UpdateDiamondsThisFrame = false;
         doUpdateLevelDiamonds(true);
         }
      else
         {
         doUpdateLevelDiamonds(DoFullUpdate);
         }
      }

   //show the next level box when we are within 5 words of the next level
   int curwordnow = PlayerProgress.GetCurrentWord();
   // The level box comes on once the player is at most 5 words from the level end, and only while
   // NextLevelStatus is idle. For example, NextLevelNum 20 and word 15 give a distance of 5. Both
   // values are clamped so the finished state and a level that ends past the last clue still
   // count.
   if (curwordnow >= goData.TotalWordClues)
      {
      curwordnow = goData.TotalWordClues - 1;
      }

   int NextLevelNumInternal = NextLevelNum;
   if (NextLevelNumInternal > goData.TotalWordClues)
      {
      NextLevelNumInternal = goData.TotalWordClues;
      }

   int CurrentNextLevelDistance = NextLevelNumInternal - curwordnow;
   if ((CurrentNextLevelDistance > -1) && (CurrentNextLevelDistance <= 5) && NextLevelStatus == 0)
      {
      NextLevelStatus = 1;
      StartCoroutine(Animations.BringOnNextLevelBox(ProgressionBox));
      }   

   //don't set this while the level diamonds things on the way down
   if (NextLevelStatus == 2)
      {
      // State 2 opens the level-up Mountain popup once, marking it as the level-up case rather
      // than the startup case.
      NextLevelStatus = 3;
      Sfx.instance.Play("achievement");
      ShownMountain = true;
      PopupController.comp.AddPopup(PopupController.WhichPopup.Mountain, 0);
      }

   if (!PopupController.comp.AreWeDoingPopup() && NextLevelStatus == 4)
      {
      // Advance after a level-up without a video. Bonus codes 5, 6 and 7 stand for both shares,
      // Facebook only and Twitter only; with no share, code 0 is set and no animation plays.
      NextLevelStatus = 0;

      GoToNextWord();

      WhichBonusGiven = 0;
      if (AwardFacebookHint == true && AwardTwitterHint == true)
         WhichBonusGiven = 5;
      else if (AwardFacebookHint == true)
         WhichBonusGiven = 6;
      else if (AwardTwitterHint == true)
         WhichBonusGiven = 7;

      AwardFacebookHint = false;
      AwardTwitterHint = false;

      if (WhichBonusGiven == 5 || WhichBonusGiven == 6 || WhichBonusGiven == 7)
         StartCoroutine(Animations.AwardBonus(BonusText, hintsBackgroundButton));
      }

   //about to watch a movie
   if (!PopupController.comp.AreWeDoingPopup() && NextLevelStatus == 5)
      {
      // 255 stops this block repeating while the video plays; the video callbacks then move the
      // state to 4 or 6.
      NextLevelStatus = 255;     //set this so the video add available doesn't reactivate while this is still 4
      StoreMusicVolume = PlayerProgress.GetMusicVolume();
      StoreSFXVolume = PlayerProgress.GetSFXVolume();
      PlayerProgress.SetMusicVolume(0);
      PlayerProgress.SetSFXVolume(0);

      Music.instance.SetVolume();
      PlayerProgress.SetSuppressBanners(1);
        VideoAdCascade.instance.ShowAVideoAd();
      }

   //just finished watching a movie
   if (!PopupController.comp.AreWeDoingPopup() && NextLevelStatus == 6)
      {
      // Advance after a level-up video. Code 4 is the plain video bonus, and 8, 9 and 10 add both
      // shares, Facebook only and Twitter only.
      NextLevelStatus = 0;
      GoToNextWord();

      WhichBonusGiven = 4;
      if (AwardFacebookHint == true && AwardTwitterHint == true)
         WhichBonusGiven = 8;
      else if (AwardFacebookHint == true)
         WhichBonusGiven = 9;
      else if (AwardTwitterHint == true)
         WhichBonusGiven = 10;

      AwardFacebookHint = false;
      AwardTwitterHint = false;

      StartCoroutine(Animations.AwardBonus(BonusText, hintsBackgroundButton));
      }

   // The rate prompt is checked only on the frame a small scroll finishes.
   if (AreWeStillScrollingTemp == true)
      DealWithRateThisApp();

   
   if (AwardRateThisAppBonus == true)
      {
      AwardRateThisAppBonus = false;
      
      WhichBonusGiven = 0;
      StartCoroutine(Animations.AwardBonus(BonusText, hintsBackgroundButton));
      }

   // Notification permission is requested once, after the player passes the configured word count.
   if (PlayerProgress.GetAskedAboutNotifications() == 0)
      {
      if (PlayerProgress.GetCurrentWord() > Dravevia.ConfigHandler.GetInt("NumWordsBeforeAskingAboutNotifications"))
         {
         LocalNotifications.instance.RegisterForNotifications();
         PlayerProgress.SetAskedAboutNotifications();
         }
      }
      }
   }

   /// <summary>
   /// Once a day, restores the Facebook and Twitter reward allowances and opens the daily reward
   /// popup. It waits while any scroll runs or a popup is open. The day number is 365 * year + day
   /// of year, which grows from one day to the next within a year. The first call only records the
   /// day, so no reward is given on first play.
   /// </summary>
   void DealWithGivingDailyRewards()
      {
      if (DoingBigScroll > 0 || puzzleScrolling == true || PopupController.comp.AreWeDoingPopup() == true)
         {
         return;
         }

      System.DateTime TimeNow = System.DateTime.Now;
      int DateValue = 365 * TimeNow.Year + TimeNow.DayOfYear;
      int tempValue = PlayerProgress.GetLastPlayDate();

      if (tempValue == 0)
         {
         PlayerProgress.SetLastPlayDate(DateValue);
         return;
         }
      if (DateValue > tempValue)
         {
         PlayerProgress.SetLastPlayDate(DateValue);

         //can get two rewards a day
         PlayerProgress.SetAllowFacebookReward(1);
         PlayerProgress.SetAllowTwitterReward(1);

         Sfx.instance.Play("achievement");

         PopupController.comp.AddPopup(PopupController.WhichPopup.DailyReward, 0);
         }
      }

/// <summary>
/// Lays out the pooled tiles for the big scroll frame. Starting at currentScrollWord, it skips
/// words whose start lies below -ScreenEnd and places each word's tiles at its grid offset from
/// clue 0, times 94, plus ReferenceCoordsForBigScroll. It stops when the pool of
/// numBigScrollLetterPrefabs tiles is used up or the clues end. Tile looks follow the real grid:
/// solved words faded, the current word solid with hinted letters, later words blank.
/// </summary>
void DrawBigScrollTiles()
   {
   GoWordClue wordClue = goData.GetWordClue(0);

   int xShift, yShift;

   int jInitClueX = wordClue.X;
   int jInitClueY = wordClue.Y;

   bool allowbreak = false;

   int countNum = 0;

   // Sentinel larger than any clue index. It is replaced by the first word actually drawn.
   int tempScrollWord = 100000;

   while (allowbreak == false)
      {
      GoWordClue wordClue2 = goData.GetWordClue(currentScrollWord);

      int kInitLength = wordClue2.Word.Length;
      int kInitClueX = wordClue2.X;
      int kInitClueY = wordClue2.Y;
      bool kInitDown = wordClue2.Down;

      xShift = (kInitClueX - jInitClueX) * 94;
      yShift = (kInitClueY - jInitClueY) * 94;

      xShift += (int)ReferenceCoordsForBigScroll.x;
      yShift += (int)ReferenceCoordsForBigScroll.y;

      // Words below the screen cost no pool slots. A word is judged by its start, since tiles are
      // laid downward or to the right.
      if (yShift < -ScreenEnd)
         {
         currentScrollWord++;
         continue;
         }
      if (currentScrollWord < tempScrollWord)
         tempScrollWord = currentScrollWord;

      int DefaultX = xShift;
      int DefaultY = yShift;

      int PreviousX = -1;
      int PreviousY = -1;

      int PreviousX2 = -1;
      int PreviousY2 = -1;
      int PreviousX3 = -1;
      int PreviousY3 = -1;
      int PreviousX4 = -1;
      int PreviousY4 = -1;

      bool solveLetters = false;
      bool remainingLetters = false;

      // Crossing cells with the previous word and with an overlapping word three back are hidden
      // in this word, using the same index rules and overlap test as Start.
      if (currentScrollWord > 0)
         {
         GoWordClue PreviousClue = goData.GetWordClue(currentScrollWord - 1);
         PreviousX = PreviousClue.X - kInitClueX;
         PreviousY = kInitClueY - PreviousClue.Y;
         }

      if (currentScrollWord > 2)
         {
         GoWordClue ThreeBackClue = goData.GetWordClue(currentScrollWord - 3);

         bool ClueIsTouching = true;

         if (ThreeBackClue.Down == false)
            {
            int prevX = ThreeBackClue.X + ThreeBackClue.Word.Length;

            if (kInitClueX < ThreeBackClue.X)
               ClueIsTouching = false;
            if (kInitClueX > prevX)
               ClueIsTouching = false;

            prevX = kInitClueY - wordClue2.Word.Length;      //prev y is the plus/up

            if (ThreeBackClue.Y > kInitClueY)
               ClueIsTouching = false;

            if (ThreeBackClue.Y < prevX)
               ClueIsTouching = false;
            }
         else
            {
            int prevX = kInitClueX + wordClue2.Word.Length;

            if (ThreeBackClue.X < kInitClueX)
               ClueIsTouching = false;
            if (ThreeBackClue.X > prevX)
               ClueIsTouching = false;

            prevX = ThreeBackClue.Y - ThreeBackClue.Word.Length;      //prev y is the plus/up

            if (kInitClueY > ThreeBackClue.Y)
               ClueIsTouching = false;

            if (kInitClueY < prevX)
               ClueIsTouching = false;
            }

         if (ClueIsTouching == true)
            {
            PreviousX2 = ThreeBackClue.X - kInitClueX;
            PreviousY2 = kInitClueY - ThreeBackClue.Y;
            }
         }

      // For the word just before the current one, the cell it shares with the current word is
      // drawn in full colour.
      if (currentScrollWord == PlayerProgress.GetCurrentWord() - 1)
         {
         GoWordClue CurrentClue = goData.GetWordClue(PlayerProgress.GetCurrentWord());

         PreviousX3 = CurrentClue.X - kInitClueX;
         PreviousY3 = kInitClueY - CurrentClue.Y;
         }

      if (currentScrollWord == PlayerProgress.GetCurrentWord())
         {
         solveLetters = true;
         }

      // A word three before the current one that overlaps it also gets its shared cell drawn in
      // full colour.
      if (currentScrollWord == PlayerProgress.GetCurrentWord() - 3)
         {
         GoWordClue TempClue = goData.GetWordClue(PlayerProgress.GetCurrentWord());

         bool ClueIsTouching = true;

         if (TempClue.Down == false)
            {
            int prevX = TempClue.X + TempClue.Word.Length;

            if (kInitClueX < TempClue.X)
               ClueIsTouching = false;
            if (kInitClueX > prevX)
               ClueIsTouching = false;

            prevX = kInitClueY - wordClue2.Word.Length;      //prev y is the plus/up

            if (TempClue.Y > kInitClueY)
               ClueIsTouching = false;

            if (TempClue.Y < prevX)
               ClueIsTouching = false;
            }
         else
            {
            int prevX = kInitClueX + wordClue2.Word.Length;

            if (TempClue.X < kInitClueX)
               ClueIsTouching = false;
            if (TempClue.X > prevX)
               ClueIsTouching = false;

            prevX = TempClue.Y - TempClue.Word.Length;      //prev y is the plus/up

            if (kInitClueY > TempClue.Y)
               ClueIsTouching = false;

            if (kInitClueY < prevX)
               ClueIsTouching = false;
            }

         if (ClueIsTouching == true)
            {
            PreviousX4 = TempClue.X - kInitClueX;
            PreviousY4 = kInitClueY - TempClue.Y;
            }
         }

      if (currentScrollWord > PlayerProgress.GetCurrentWord())
         {
         remainingLetters = true;
         }

      for (int i = 0; i < kInitLength; i++)
         {
         CrosswordLetter letterObject = BigScrollLetters[countNum];

         RectTransform rt = letterObject.gameObject.transform as RectTransform;
         rt.anchoredPosition = new Vector2(DefaultX, DefaultY);

         letterObject.gameObject.SetActive(true);
         // The current word shows hinted letters solidly and its other tiles as empty solid tiles,
         // matching the real grid at startup.
         if (currentScrollWord == PlayerProgress.GetCurrentWord())
            {
            if (IsThisASolvedLetter(i) == true)
               {
               letterObject.SetLetterAnim(wordClue2.Word[i], false);
               letterObject.SetBackgroundStartColourAlpha(1.0f);
               letterObject.SetLetterColour(GridTextColour);
               }
            else
               {
               letterObject.SetLetterAnim((char)0, false);
               letterObject.SetBackgroundStartColourAlpha(1.0f);
               }
            }
         else
            {
            // Words after the current one are blank with the faint background, and earlier words
            // show their answers faded.
            if (remainingLetters == true)
               {
               letterObject.SetLetterAnim((char)0, false);
               letterObject.SetBackgroundStartColourAlpha(BackgroundAlpha);
               }
            else
               {             
               letterObject.SetLetterAnim(wordClue2.Word[i], false);
               letterObject.SetBackgroundStartColourAlpha(BackgroundAlphaBelowCurrentWord);
               }
            
            letterObject.SetLetterColour(GridFadedTextColour);
            }

         if (kInitDown == true)
            {
            // A hidden crossing tile gives its slot back (countNum-- here cancels the increment
            // below), so the next tile reuses it.
            if (i == PreviousY || i == PreviousY2)
               {
               letterObject.gameObject.SetActive(false);
               countNum--;
               }

            if (i == PreviousY3 || i == PreviousY4)
               {
               letterObject.SetBackgroundStartColourAlpha(1.0f);
               letterObject.SetLetterColour(GridTextColour);
               }

            // Tiles above the top of the screen are hidden but keep their slot.
            if (DefaultY > ScreenEnd)
               {
               letterObject.gameObject.SetActive(false);
               }

            DefaultY = DefaultY - 94;
            }
         else
            {
            if (i == PreviousX || i == PreviousX2)
               {
               letterObject.gameObject.SetActive(false);
               countNum--;
               }

            if (i == PreviousX3 || i == PreviousX4)
               {
               letterObject.SetBackgroundStartColourAlpha(1.0f);
               letterObject.SetLetterColour(GridTextColour);
               }

            if (DefaultY > ScreenEnd)
               {
               letterObject.gameObject.SetActive(false);
               }

            DefaultX += 94;
            }
         countNum++;

         // Once the pool is full, the rest of this word and every later word are left out for this
         // frame.
         if (countNum >= numBigScrollLetterPrefabs)
            {
            break;
            }
         }

      currentScrollWord++;

      if (currentScrollWord == goData.TotalWordClues) allowbreak = true;

      if (countNum >= numBigScrollLetterPrefabs) allowbreak = true;
      }

   // The next frame starts from the lowest word still on screen.
   currentScrollWord = tempScrollWord;
   }

//for options
public bool AllowScrollBlur;

/// <summary>
/// Opens the help FAQs with lifetime purchase value and hint count attached. A tag is added by
/// spend: 0 is non-payer, 1 to 3 tier0, 4 to 9 tier1, 10 to 19 tier2, over 19 big spender. A
/// negative value gets no tag.
/// </summary>
public void helpShiftPressed()
   {
   Sfx.instance.Play("select");

   var metadata = new Dictionary<string, object>();

   int iapValueThisPlayer = PlayerProgress.GetlifetimeIAPvalue();

   metadata.Add("Lifetime IAP", iapValueThisPlayer);

   int hintsnow = PlayerProgress.GetNumHints();
   metadata.Add("Hints total", hintsnow);

   if(iapValueThisPlayer == 0)
      {
      metadata.Add("hs-tags", new string[] { "non-payer" });
      }
   if(iapValueThisPlayer > 0 && iapValueThisPlayer <= 3)
      {
      metadata.Add("hs-tags", new string[] { "paid", "tier0" });
      }
   if(iapValueThisPlayer > 3 && iapValueThisPlayer <= 9)
      {
      metadata.Add("hs-tags", new string[] { "paid", "tier1" });
      }
   if(iapValueThisPlayer > 9 && iapValueThisPlayer <= 19)
      {
      metadata.Add("hs-tags", new string[] { "paid", "tier2" });
      }
   if(iapValueThisPlayer > 19)
      {
      metadata.Add("hs-tags", new string[] { "paid", "big-spender" });
      }

   Common.HS.Instance.ShowFAQs(metadata);
	}

   /// <summary>
   /// If the list has not loaded, the load is retried instead of shown, and the success handler
   /// from Start enables showing next time. The click is logged either way.
   /// </summary>
   public void MoreGamesPressed()
      {
      Sfx.instance.Play("select");

      if (MoreGamesAvailable == false)
         {
         MoreGamesAvailable = false;
         Common.MoreGames.Load(MGconfig);
         }
      else
         Common.MoreGames.Show();

      setUpFlurryAnalyticsEvent(flurryEvent.FE_MORE_GAMES_CLICKED);
      }

   /// <summary>
   /// Logs one analytics event. Every event carries the player id and the current word + 1 (the
   /// 1-based word number). Purchase, hint and store events add details such as hints owned, hints
   /// bought per store item, lifetime purchase value and days since first play.
   /// </summary>
   public void setUpFlurryAnalyticsEvent(flurryEvent fEvent)
      {
      int howManyHintsBought = 0;

      FAA.EventParameters parameters = new FAA.EventParameters();

      parameters.Add("playerID", userID);
      parameters.Add("Current Word", PlayerProgress.GetCurrentWord() + 1);

      switch (fEvent)
         {
         case flurryEvent.FE_MORE_GAMES_CLICKED:
            //Another game ad placement clicked
            FAAManager.system.LogEvent("FE_MORE_GAMES_CLICKED", parameters);
            break;
         case flurryEvent.FE_HUNDRED_WORDS_SOLVED:
            //every 100 words
            FAAManager.system.LogEvent("FE_HUNDRED_WORDS_SOLVED", parameters);
            break;
         case flurryEvent.FE_PURCHASE_MADE:
            parameters.Add("Date first played", PlayerProgress.GetDateFirstPlayed().ToString());

            System.DateTime TimeNow = System.DateTime.Now;
            int DateValue = 365 * TimeNow.Year + TimeNow.DayOfYear;

            // Uses the same 365 * year + day-of-year number as DealWithGivingDailyRewards.
            int tempDate = DateValue - PlayerProgress.GetDateFirstPlayed();

            parameters.Add("Days since first played", tempDate.ToString());

            parameters.Add("PurchaseID", Purchases.comp.PurchaseID);

            parameters.Add("Lifetime Hints Purchased", PlayerProgress.TotalHintsPurchased);
            parameters.Add("Lifetime IAP Value", PlayerProgress.GetlifetimeIAPvalue());

            FAAManager.system.LogEvent("FE_PURCHASE_MADE", parameters);

            break;
         case flurryEvent.FE_HINTS_PURCHASED_ITEM0:
            //success purchase one
            howManyHintsBought = Exchange.comp.GetHintsForItemNumber(0);
            parameters.Add("Hints owned now", PlayerProgress.GetNumHints().ToString());
            parameters.Add("Hints bought", howManyHintsBought.ToString());

            FAAManager.system.LogEvent("FE_HINTS_PURCHASED_ITEM0", parameters);

            break;
         case flurryEvent.FE_HINTS_PURCHASED_ITEM1:
            howManyHintsBought = Exchange.comp.GetHintsForItemNumber(1);

            parameters.Add("Hints owned now", PlayerProgress.GetNumHints().ToString());
            parameters.Add("Hints bought", howManyHintsBought.ToString());

            FAAManager.system.LogEvent("FE_HINTS_PURCHASED_ITEM1", parameters);

            break;
         case flurryEvent.FE_HINTS_PURCHASED_ITEM2:
            howManyHintsBought = Exchange.comp.GetHintsForItemNumber(2);
            parameters.Add("Hints owned now", PlayerProgress.GetNumHints().ToString());
            parameters.Add("Hints bought", howManyHintsBought.ToString());

            FAAManager.system.LogEvent("FE_HINTS_PURCHASED_ITEM2", parameters);

            break;

         case flurryEvent.FE_WATCH_MOVIE_CLICKED:      //watching a movine
            // The two ad priorities read from config are logged with the video click.
            int vungleRewardedAdsPriority = Dravevia.ConfigHandler.GetInt("VungleRewardedAdsPriority");
            int applovinRewardedAdsPriority = Dravevia.ConfigHandler.GetInt("AppLovinRewardedAdsPriority");

            parameters.Add("AppLovin priority", applovinRewardedAdsPriority.ToString());
            parameters.Add("Vungle priority", vungleRewardedAdsPriority.ToString());

            FAAManager.system.LogEvent("FE_WATCH_MOVIE_CLICKED", parameters);

            break;
         case flurryEvent.FE_USED_REMOVE_EXTRA_LETTERS:
            parameters.Add("Hints owned", PlayerProgress.GetNumHints().ToString());

            FAAManager.system.LogEvent("FE_USED_REMOVE_EXTRA_LETTERS", parameters);

            break;
         case flurryEvent.FE_USED_REVEAL_NEXT_LETTER:
            parameters.Add("Hints owned", PlayerProgress.GetNumHints().ToString());

            FAAManager.system.LogEvent("FE_USED_REVEAL_NEXT_LETTER", parameters);

            break;
         case flurryEvent.FE_HINTS_HUD_CLICKED:
            parameters.Add("Hints owned", PlayerProgress.GetNumHints().ToString());

            FAAManager.system.LogEvent("FE_HINTS_HUD_CLICKED", parameters);

            break;
         case flurryEvent.FE_STORE_CLICKED:
            parameters.Add("Hints owned", PlayerProgress.GetNumHints().ToString());

            FAAManager.system.LogEvent("FE_STORE_CLICKED", parameters);

            break;
         case flurryEvent.FE_BUY_MORE_HINTS_CLICKED:
            parameters.Add("Hints owned", PlayerProgress.GetNumHints().ToString());

            FAAManager.system.LogEvent("FE_BUY_MORE_HINTS_CLICKED", parameters);

            break;
         }
      }

   /// <summary>
   /// Waits two seconds before reading the device id into userID and passing it to
   /// FAAManager.system. Events logged earlier carry no id.
   /// </summary>
   IEnumerator FAABootStuff()
      {
      yield return new WaitForSeconds(2);
      userID = SystemInfo.deviceUniqueIdentifier;
      FAAManager.system.SetUserInfo(userID);
      }
   /// <summary>
   /// Parses the "config" text asset into ConfigHandler. Every ConfigHandler.GetInt here depends on
   /// it having run.
   /// </summary>
   public void ReloadConfig()
      {
      string gameString = "config";

     Dravevia.ConfigHandler.Init(Data.instance.GetText(gameString));
      }

   /// <summary>
   /// Colours the front hint labels and the back hints labels with the profile's panel colour.
   /// </summary>
   public void SetPUPTextColours()
      {
      Color PanelTextColourNow =  PanelTextColour;

      SolveLetterText.color = PanelTextColourNow;
      RemoveLettersText.color = PanelTextColourNow;
      HintsBackgroundBacksideText.color = PanelTextColourNow;
      HintsBackgroundBacksideTextNum.color = PanelTextColourNow;
      }

      /// <summary>
      /// Fills the hint button labels from the text file, both front and back faces, and then
      /// applies the panel colour.
      /// </summary>
      public void SetUpTextObjects()
         {
         SolveLetterText.text = Dravevia.TextHandler.GetString("placealetterMess");
         SolveLetterBacksideText.text = Dravevia.TextHandler.GetString("buymorehintsMess");

         RemoveLettersText.text = Dravevia.TextHandler.GetString("discardlettersMess");
         RemoveLettersBacksideText.text = Dravevia.TextHandler.GetString("buymorehintsMess");

         HintsBackgroundText.text = Dravevia.TextHandler.GetString("hintsMess");
         HintsBackgroundBacksideText.text = Dravevia.TextHandler.GetString("hintsMess");

         SetPUPTextColours();
         }
   /// <summary>
   /// Walks the level table from 0, adding LevelGaps[z] (or 70 past the table) until the running
   /// total exceeds the current word index. It returns the zero-based level and leaves the level's
   /// start in PrevLevelNum and its end in NextLevelNum. Example: word 25 runs 10, 20, 30, so level
   /// 2 is returned with PrevLevelNum 20 and NextLevelNum 30.
   /// </summary>
   public int GetLevelFromWordNum()
      {
      int tempWord = PlayerProgress.GetCurrentWord();    //this is the current player progress
      bool endVal = false;
      int n = 0;
      int z = 0;
      int length = LevelGaps.Length;
      while (endVal == false)
         {
         PrevLevelNum = n;
         if (z < length)
            {
            n = n + LevelGaps[z];
            }
         else
            {
            n = n + 70;
            }
         // A boundary equal to the word index means that level is already complete. Word 20
         // therefore counts as level 2, not level 1.
         if (n <= tempWord)
            {
            z++;
            }
         else
            {
                  endVal = true;
                  }
               }
         NextLevelNum = n;
         return z;
         }

      //for the story button in the next level

      public int GetLevelFromWordNum2()
         {
         // Same walk, but for the word count after the current word is solved, and without
         // touching NextLevelNum or PrevLevelNum. For example, word 29 gives 30, and since 30 <=
         // 30 the level is 3.
         int tempWord = PlayerProgress.GetCurrentWord() + 1;    //this is the current player progress
         bool endVal = false;
         int n = 0;
         int z = 0;
         int length = LevelGaps.Length;
         while (endVal == false)
            {
            if (z < length)
               {
               n = n + LevelGaps[z];
               }
            else
               {
               n = n + 70;
               }
            if (n <= tempWord)
               {
               z++;
               }
            else
               {
                  endVal = true;
                  }
               }
         return z;
         }

      public int GetNextLevelNumber2()
         {
         // Same walk as GetLevelFromWordNum2, returning the end boundary instead. For example,
         // word 29 gives 30 and returns 50.
         int tempWord = PlayerProgress.GetCurrentWord() + 1;    //this is the current player progress
         bool endVal = false;
         int n = 0;
         int z = 0;
         int length = LevelGaps.Length;
         while (endVal == false)
            {
            if (z < length)
               {
               n = n + LevelGaps[z];
               }
            else
               {
               n = n + 70;
               }
            if (n <= tempWord)
               {
               z++;
               }
            else
               {
                  endVal = true;
                  }
               }
         return n;
         }

      //used for the story board
      public string GetNextLevelString()
         {
         int currentLevel = GetLevelFromWordNum();      //this sets NextLevelNum as well
         
         // Builds the text key from the zero-based level in the same way as SetCurrentLevelText,
         // e.g. level 2 gives "level3Mess".
         string temp = "level" + (currentLevel + 1) + "Mess";

        temp =  Dravevia.TextHandler.GetString(temp);  

         return temp;
         }

      public int GetNextLevelNumber()
         {
         // Called for its side effect of refreshing NextLevelNum.
         GetLevelFromWordNum();
         return NextLevelNum;
         }

      void SetCurrentLevelText()
         {
         // Shows the level name for the zero-based level, plus the current word index, which
         // counts the words already solved.
         int curLevel = GetLevelFromWordNum();

         string temp = "level" + (curLevel + 1) + "Mess";
         LevelText.text = Dravevia.TextHandler.GetString(temp);

         WordAmountText.text = "" + (PlayerProgress.GetCurrentWord());
         }

      public string GetCurrentLevelText()
         {
         // Uses the count after the current word is solved, so a share right after finishing a
         // level names the level just reached.
         int curLevel = GetLevelFromWordNum2();

         string temp = "level" + (curLevel + 1) + "Mess";

         return Dravevia.TextHandler.GetString(temp);
         }

      void SetNextLevelNumber()
         {
         GetLevelFromWordNum();

         // Shows the words left in the level, e.g. NextLevelNum 30 and word 25 give 5.
         NextLevelAmountText.text = "" + (NextLevelNum - PlayerProgress.GetCurrentWord());
         }
      }
