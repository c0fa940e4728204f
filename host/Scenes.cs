/*
 * Builds the objects of the two scenes for Engine. Register keeps the settings and gives Engine
 * one builder per scene name, and Game.Launch then loads Boot and waits for wordclimber. Small
 * helpers make named objects with their components and parent them. Button clicks are wired to
 * lambdas that look up CrosswordGrid.comp or Purchases.comp at click time, not at build time. The
 * object names are the ones Game and Program's commands look for, so renaming one here breaks tap,
 * slide and the screen text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.PostProcessing;
using UnityEngine.UI;

namespace Host
{
    /// <summary>
    /// Builds the two scenes as their scene files would: the objects, their scripts and the fields the
    /// scripts read, with buttons wired as the scene wires them. Art and sound are blank placeholders.
    /// </summary>
    public static class Scenes
    {
        /// <summary>
        /// Kept from Register for the builders, which Engine runs later when a scene loads;
        /// Game.Launch calls Register before it loads Boot.
        /// </summary>
        static HostSettings settings;

        /// <summary>
        /// wordclimber is the scene name that Game.Launch waits for.
        /// </summary>
        public static void Register(HostSettings hostSettings)
        {
            settings = hostSettings;
            Engine.RegisterScene("Boot", Boot);
            Engine.RegisterScene("wordclimber", WordClimber);
        }

        /// <summary>
        /// Creates the object with the given components. Passing false to SetParent keeps its local
        /// placement under the new parent rather than its world placement.
        /// </summary>
        static GameObject Make(string name, Transform parent, params Type[] components)
        {
            var go = new GameObject(name, components);
            if (parent != null) go.transform.SetParent(parent, false);
            return go;
        }

        /// <summary>
        /// Makes an object that holds only T and returns that component.
        /// </summary>
        static T Add<T>(string name, Transform parent = null) where T : Component
        {
            return Make(name, parent, typeof(T)).GetComponent<T>();
        }

        static Text Label(string name, Transform parent, string text = "")
        {
            Text t = Add<Text>(name, parent);
            t.text = text;
            return t;
        }

        /// <summary>
        /// Every button gets an Image and a Button. Buttons made with active false, such as the
        /// backsides, stay hidden until the game shows them, and Game's Click refuses them while
        /// they are hidden.
        /// </summary>
        static GameObject Button(string name, Transform parent, UnityAction onClick, bool active = true)
        {
            GameObject go = Make(name, parent, typeof(Image), typeof(Button));
            go.GetComponent<Button>().onClick.AddListener(onClick);
            go.SetActive(active);
            return go;
        }

        /// <summary>
        /// Named sprites with no art: Sprites("Background", 4) gives Background0 to Background3.
        /// </summary>
        static Sprite[] Sprites(string prefix, int count)
        {
            return Enumerable.Range(0, count).Select(i => new Sprite { name = prefix + i }).ToArray();
        }

        /// <summary>
        /// The Boot scene holds the Boot script with three layout children, a DataDownload given
        /// the configured data address, and Data. After one step, Game.Launch logs each active
        /// child whose name starts with Layout.
        /// </summary>
        static void Boot()
        {
            Boot boot = Add<Boot>("Boot");
            boot._2_3 = Make("Layout 2:3", boot.transform);
            boot._3_4 = Make("Layout 3:4", boot.transform);
            boot._9_16 = Make("Layout 9:16", boot.transform);
            Add<DataDownload>("DataDownload").address = settings.dataAddress;
            Add<Data>("Data");
        }

        /// <summary>
        /// Sound names. Each one becomes a silent one-second mono clip of 44100 samples at 44100
        /// Hz.
        /// </summary>
        static readonly string[] Clips =
        {
            "Bonus", "CORRECT", "InCorrect1", "LevelUpOn", "LittleScroll", "NewLevel", "ReachedPeak", "achievement",
            "fanfare2_2", "nut_pickup1", "questprogress", "select", "selectletter", "xbutton", "BigScroll",
        };

        /// <summary>
        /// Builds the main scene in order: the tile prefab and audio lists, then the canvas with
        /// its panels, the tray and buttons, and the pop-ups. The scripts come last, with
        /// CrosswordGrid at the very end, so every object it is handed already exists.
        /// </summary>
        static void WordClimber()
        {
            // Letter sprites are named by their letter: i = 0 gives A and i = 25 gives Z.
            // Game.Word prints a tile's sprite name, so the word reads as letters.
            List<Sprite> letters = Enumerable.Range(0, 26).Select(i => new Sprite { name = ((char)('A' + i)).ToString() }).ToList();
            CrosswordLetter prefab = null;
            // The lambda stores the prefab in this local, which the big-scroll copies and
            // grid.prefabGridLetter read below.
            Engine.BuildAssets(() => prefab = GridLetter(letters));

            var music = ScriptableObject.CreateInstance<ObjectListAsset>();
            // One stereo clip of 44100 × 90 = 3,969,000 samples at 44100 Hz, which is 90 seconds
            // long.
            music.objects = new UnityEngine.Object[] { AudioClip.Create("Theme", 44100 * 90, 2, 44100, false) };
            var sounds = ScriptableObject.CreateInstance<ObjectListAsset>();
            sounds.objects = Clips.Select(c => (UnityEngine.Object)AudioClip.Create(c, 44100, 1, 44100, false)).ToArray();

            var camera = Make("Main Camera", null, typeof(Camera));
            // The camera carries a post-processing behaviour with an empty profile, switched off.
            camera.AddComponent<PostProcessingBehaviour>().profile = ScriptableObject.CreateInstance<PostProcessingProfile>();
            camera.GetComponent<PostProcessingBehaviour>().enabled = false;

            // The canvas is scaled to a width of 1536.
            RectTransform canvas = (RectTransform)Make("Canvas", null).transform;
            // The height keeps the screen's aspect ratio: at the default 1080 × 1920 it is 1536 ×
            // 1920 / 1080 ≈ 2730.7.
            canvas.sizeDelta = new Vector2(1536, 1536f * settings.height / settings.width);
            Image background = Add<Image>("Background", canvas);
            // Tiles go under GridPanel. Game.Tiles counts only the active children of this panel,
            // so the big-scroll letters, parented to BigScrollPanel, never count as tiles of the
            // word.
            GameObject gridPanel = Make("GridPanel", canvas, typeof(CanvasGroup));
            GameObject bigScroll = Make("BigScrollPanel", canvas);
            var bigScrollLetters = new CrosswordLetter[CrosswordGrid.numBigScrollLetterPrefabs];
            for (int i = 0; i < bigScrollLetters.Length; i++)
            {
                // CrosswordGrid.numBigScrollLetterPrefabs copies of the tile prefab, each hidden
                // until it is used.
                bigScrollLetters[i] = UnityEngine.Object.Instantiate(prefab);
                bigScrollLetters[i].transform.SetParent(bigScroll.transform, false);
                bigScrollLetters[i].gameObject.SetActive(false);
            }
            Image scrollBlur = Add<Image>("ScrollBlur", canvas);
            scrollBlur.gameObject.SetActive(false);
            Text clue = Label("ClueText", canvas);
            Text levelText = Label("LevelText", canvas);

            GameObject stars = Make("BonusStars", canvas);
            // Fixed sets of 52 star images and 52 diamond images, each named with its index.
            GameObject[] bonusStars = Enumerable.Range(0, 52).Select(i => Make("BonusStar" + i, stars.transform, typeof(Image))).ToArray();
            GameObject diamonds = Make("LevelDiamonds", canvas);
            GameObject[] levelDiamonds = Enumerable.Range(0, 52).Select(i => Make("LevelDiamond" + i, diamonds.transform, typeof(Image))).ToArray();

            // The progression box is built with its captions and then hidden. Game.Screen lists
            // only texts on active objects, so none of these appear until it is shown.
            RectTransform box = (RectTransform)Make("ProgressionBox", canvas, typeof(Image)).transform;
            box.sizeDelta = new Vector2(600, 300);
            Text numWords = Label("NumWordsText", box, "WORDS:");
            Text nextLevelNum = Label("NextLevelNumText", box, "TO NEXT LEVEL:");
            Text wordAmount = Label("WordAmountText", box);
            Text nextLevelAmount = Label("NextLevelAmountText", box);
            box.gameObject.SetActive(false);

            Text bonusText = Label("BonusText", canvas);
            Text numSolved = Label("NumSolvedWordsText", canvas);
            GameObject whiteOut = Make("WhiteOut", canvas, typeof(Image));
            whiteOut.SetActive(false);

            // The tray: twelve letters and the copy that follows the finger.
            Image selectionPanel = Add<Image>("SelectionPanel", canvas);
            // The tray list is filled in index order, so Letter i sits at index i, and Game.Tap
            // finds that index with IndexOf.
            var tray = new List<CrosswordSelectionLetter>();
            for (int i = 0; i < 12; i++)
            {
                // A copy is made on each pass because a lambda capturing i itself would see the
                // shared loop variable, which is 12 once the loop ends.
                int n = i;
                // Tray buttons pass their index to ClickedSelectionLetter. They lie in two rows of
                // six, 206 apart from x = -517: Letter0 at (-517, -700), Letter5 at (513, -700),
                // Letter7 at (-311, -900).
                GameObject go = Button("Letter" + i, selectionPanel.transform, () => CrosswordGrid.comp.ClickedSelectionLetter(n));
                ((RectTransform)go.transform).anchoredPosition = new Vector2(-517 + (i % 6) * 206, i < 6 ? -700 : -900);
                tray.Add(SelectionLetter(go, letters));
            }
            // The copy that follows the finger is made without a Button component, so Game.Tap
            // cannot click it.
            CrosswordSelectionLetter touched = SelectionLetter(Make("TouchedLetter", canvas), letters);

            // Each power-up has a front button and a hidden backside button, and both call the
            // same handler.
            GameObject solve = Button("PlaceALetterButton", canvas, () => CrosswordGrid.comp.ClickedSolveLetter());
            GameObject solveBack = Button("PlaceALetterBackButton", canvas, () => CrosswordGrid.comp.ClickedSolveLetter(), false);
            GameObject remove = Button("DiscardLettersButton", canvas, () => CrosswordGrid.comp.ClickedRemoveLetters());
            GameObject removeBack = Button("DiscardLettersBackButton", canvas, () => CrosswordGrid.comp.ClickedRemoveLetters(), false);
            GameObject hints = Button("HintsButton", canvas, () => CrosswordGrid.comp.ClickedHintsBackground());
            GameObject hintsBack = Button("HintsBackButton", canvas, () => CrosswordGrid.comp.ClickedHintsBackground(), false);
            GameObject clapper = Button("ClapperboardButton", canvas, () => CrosswordGrid.comp.ClickedClapperboard(false));
            Button("SettingsButton", canvas, () => CrosswordGrid.comp.ClickedSettings());

            // The pop-ups, in WhichPopup order.
            GameObject popupControl = Make("PopupControl", canvas, typeof(Image));
            // PopupControl starts hidden and is handed to PopupController below.
            popupControl.SetActive(false);
            GameObject popupBackground = Make("PopupBackground", canvas, typeof(Image), typeof(PopupHandler));
            Settings settingsPopup = Add<Settings>("SettingsPopup", canvas);
            Store store = Add<Store>("StorePopup", canvas);
            PurchaseInfo info = Add<PurchaseInfo>("InfoPopup", canvas);
            BonusHint bonus = Add<BonusHint>("BonusPopup", canvas);
            DailyReward daily = Add<DailyReward>("DailyRewardPopup", canvas);
            Mountain mountain = Add<Mountain>("MountainPopup", canvas);

            // The settings pop-up's texts, sliders and buttons. Each button label is made as a
            // child of the object that Button returns.
            Transform t = settingsPopup.transform;
            settingsPopup.WordsFoundText = Label("WordsFoundText", t);
            settingsPopup.WordCount = Label("WordCount", t).gameObject;
            settingsPopup.NextLevelText = Label("SettingsNextLevelText", t);
            settingsPopup.NextLevelCount = Label("SettingsNextLevelCount", t);
            settingsPopup.LevelHeaderText = Label("SettingsLevelHeader", t);
            settingsPopup.LevelText = Label("SettingsLevelText", t);
            settingsPopup.MusicVolumeText = Label("MusicVolumeText", t);
            settingsPopup.SFXVolumeText = Label("SFXVolumeText", t);
            settingsPopup.MusicVolumeObject = Make("MusicVolumeSlider", t, typeof(Slider));
            // The slider listeners ignore the new value v and only call the settings pop-up's
            // change method.
            settingsPopup.MusicVolumeObject.GetComponent<Slider>().onValueChanged.AddListener(v => settingsPopup.MusicVolumeChanged());
            settingsPopup.SFXVolumeObject = Make("SFXVolumeSlider", t, typeof(Slider));
            settingsPopup.SFXVolumeObject.GetComponent<Slider>().onValueChanged.AddListener(v => settingsPopup.SFXVolumeChanged());
            settingsPopup.HowToPlayText = Label("HowToPlayText", t);
            settingsPopup.HelpText = Label("HelpText", Button("HelpButton", t, () => CrosswordGrid.comp.helpShiftPressed()).transform);
            settingsPopup.MoreGamesText = Label("MoreGamesText", Button("MoreGamesButton", t, () => CrosswordGrid.comp.MoreGamesPressed()).transform);
            settingsPopup.StoreText = Label("StoreText", Button("SettingsStoreButton", t, () => CrosswordGrid.comp.ClickedSettingsStore()).transform);
            // The background and the text colours change together, as they do at a level-up.
            Button("ChangeBackgroundButton", t, () =>
            {
                CrosswordGrid.comp.ChangeBackground();
                CrosswordGrid.comp.ChangeFoundWordsTextColour();
                CrosswordGrid.comp.ChangeSelectionPanelTextColour();
                CrosswordGrid.comp.SetPUPTextColours();
            });
            Button("SettingsCloseButton", t, () => CrosswordGrid.comp.ClickedCloseSettings());
            settingsPopup.CreditsHeaderText = Label("CreditsHeader", t);
            settingsPopup.CreditsBody = Label("CreditsBody", t);
            settingsPopup.ExclamationIcon = Add<Image>("ExclamationIcon", t);

            t = store.transform;
            // The four store buttons are named from 1 but pass indexes from 0: StoreButton1 calls
            // StoreButtonPressed(0) and StoreButton4 calls StoreButtonPressed(3). As in the tray
            // loop, n copies i for the closure.
            Transform[] storeButtons = Enumerable.Range(0, 4).Select(i =>
            {
                int n = i;
                return Button("StoreButton" + (i + 1), t, () => Purchases.comp.StoreButtonPressed(n)).transform;
            }).ToArray();
            // Only the first button gets an extra text, and only the first two get a free text;
            // each label sits under its own button.
            store.StoreButton1AmountText = Label("StoreButton1Amount", storeButtons[0]);
            store.StoreButton1ExtraText = Label("StoreButton1Extra", storeButtons[0]);
            store.StoreButton1CostText = Label("StoreButton1Cost", storeButtons[0]);
            store.StoreButton1FreeText = Label("StoreButton1Free", storeButtons[0]);
            store.StoreButton2AmountText = Label("StoreButton2Amount", storeButtons[1]);
            store.StoreButton2CostText = Label("StoreButton2Cost", storeButtons[1]);
            store.StoreButton2FreeText = Label("StoreButton2Free", storeButtons[1]);
            store.StoreButton3AmountText = Label("StoreButton3Amount", storeButtons[2]);
            store.StoreButton3CostText = Label("StoreButton3Cost", storeButtons[2]);
            store.StoreButton4AmountText = Label("StoreButton4Amount", storeButtons[3]);
            store.StoreButton4CostText = Label("StoreButton4Cost", storeButtons[3]);
            // The store's clapper lid hangs under the fourth button and goes to CrosswordGrid as
            // ClapperLidStore.
            GameObject clapperLidStore = Make("StoreClapperLid", storeButtons[3], typeof(Image));
            // The store, info and settings close buttons all call ClickedCloseSettings.
            Button("StoreCloseButton", t, () => CrosswordGrid.comp.ClickedCloseSettings());

            t = info.transform;
            info.InfoText = Label("InfoText", t);
            info.AmountText = Label("InfoAmountText", t);
            info.NoMovieAvailableText = Label("NoMovieAvailableText", t);
            Button("InfoCloseButton", t, () => CrosswordGrid.comp.ClickedCloseSettings());

            t = bonus.transform;
            bonus.TitleText = Label("BonusTitle", t);
            // Collect and close buttons. The gift image is kept in a local and later given to
            // CrosswordGrid as BonusGiftIcon.
            bonus.ButtonText = Label("BonusButtonText", Button("BonusCollectButton", t, () => CrosswordGrid.comp.ClickedPlayMovieBonus()).transform);
            Button("BonusCloseButton", t, () => CrosswordGrid.comp.ClickedCloseBonus());
            GameObject bonusGift = Make("BonusGift", t, typeof(Image));

            t = daily.transform;
            daily.TitleText = Label("DailyRewardTitle", t);
            // Built the same way as the bonus pop-up; here the gift goes to
            // BonusGiftIconDailyReward.
            daily.ButtonText = Label("DailyRewardButtonText", Button("DailyRewardCollectButton", t, () => CrosswordGrid.comp.ClickedDailyRewardBonus()).transform);
            Button("DailyRewardCloseButton", t, () => CrosswordGrid.comp.ClickedCloseDailyReward());
            GameObject dailyGift = Make("DailyRewardGift", t, typeof(Image));

            t = mountain.transform;
            // Sprites Mountain0 to Mountain31. The tiles, markers, flags and climber are then made
            // as children of one Mountain object, in fixed counts of 187, 127 and 13, and each
            // marker carries its own text label.
            mountain.MountainImages = Sprites("Mountain", 32);
            mountain.MountainBackground = Make("MountainBackground", t, typeof(Image));
            mountain.MountainObj = Make("Mountain", t);
            mountain.MountainTiles = Enumerable.Range(0, 187).Select(i => Make("MountainTile" + i, mountain.MountainObj.transform, typeof(Image))).ToArray();
            mountain.Markers = Enumerable.Range(0, 127).Select(i =>
            {
                GameObject marker = Make("Marker" + i, mountain.MountainObj.transform, typeof(Image));
                Label("MarkerText" + i, marker.transform);
                return marker;
            }).ToArray();
            mountain.Flags = Enumerable.Range(0, 13).Select(i => Make("Flag" + i, mountain.MountainObj.transform, typeof(Image))).ToArray();
            mountain.Climber = Make("Climber", mountain.MountainObj.transform, typeof(Image));
            mountain.LevelText = Label("MountainLevelText", t);
            mountain.ToSummitText = Label("ToSummitText", t);
            // The share buttons and their +1 HINT and share labels are kept in locals and handed
            // to CrosswordGrid at the end.
            mountain.ButtonText = Label("MountainButtonText", Button("MountainButton", t, () => CrosswordGrid.comp.ClickedMountainButton()).transform);
            mountain.xButton = Button("MountainCloseButton", t, () => CrosswordGrid.comp.ClickedCloseLevelUp());
            GameObject facebook = Button("FacebookButton", t, () => CrosswordGrid.comp.ClickedFacebook());
            GameObject twitter = Button("TwitterButton", t, () => CrosswordGrid.comp.ClickedTwitter());
            GameObject facebookHint = Label("FacebookHintText", t, "+1 HINT").gameObject;
            GameObject twitterHint = Label("TwitterHintText", t, "+1 HINT").gameObject;
            GameObject shareUpper = Label("ShareUpperText", t).gameObject;
            GameObject shareLower = Label("ShareLowerText", t).gameObject;

            // Scripts start in the order they are made: GoData and PopupController before CrosswordGrid.
            GoData goData = Add<GoData>("GoData");
            PopupController popups = Add<PopupController>("PopupController");
            popups.PopupControl = popupControl;
            // Index 0 is the shared background, and the info pop-up fills indexes 3 to 8.
            // Game.Popup skips index 0 and lists distinct active names, so the info pop-up is
            // named once whichever of those indexes opened it.
            popups.PopupObjects = new[]
            {
                popupBackground, settingsPopup.gameObject, store.gameObject, info.gameObject, info.gameObject, info.gameObject,
                info.gameObject, info.gameObject, info.gameObject, bonus.gameObject, daily.gameObject, mountain.gameObject,
            };
            // The remaining scripts each get an object of their own. None is given fields here
            // except AM's two ad unit ids, the Music and Sfx clip lists, and the assistant's two
            // placements.
            Add<IAPManager>("IAPManager");
            Add<VGLManager>("VGLManager");
            Add<TJManager>("TJManager");
            Add<AmazonManager>("AmazonManager");
            Add<FAAManager>("FAAManager");
            Add<Common.AF>("AppsFlyerTrackerCallbacks");
            Common.AM am = Add<Common.AM>("AM");
            am.google.bannerId = "banner-unit";
            am.google.interstitialId = "interstitial-unit";
            Add<Common.AL>("AL");
            Add<FacebookCC>("FacebookCC");
            Add<Twitter>("Twitter");
            // Music gets the single theme clip and Sfx the fifteen sound clips. Each list is held
            // in an ObjectListAsset on an object that also has an AudioSource.
            Make("Music", null, typeof(AudioSource)).AddComponent<Music>().clips = music;
            Make("Sfx", null, typeof(AudioSource)).AddComponent<Sfx>().clips = sounds;
            Add<LocalNotifications>("LocalNotifications");
            Add<RateThisApp>("RateThisApp");
            Add<NativeMessageHandler>("NativeMessageHandler");
            Add<BannerAds>("BannerAds");
            Add<VideoAdCascade>("VideoAdCascade");
            TapjoyAssistant assistant = Add<TapjoyAssistant>("TapjoyAssistant");
            assistant.AddPlacement("Rewarded Video");
            assistant.AddPlacement("App Launch", 3);
            Add<Exchange>("Exchange");
            Add<Purchases>("Purchases");

            // CrosswordGrid is handed every object it uses: the prefab, the panels, the tray list,
            // the buttons with their labels, the texts, and the art and colour lists.
            CrosswordGrid grid = Add<CrosswordGrid>("CrosswordGrid");
            grid.prefabGridLetter = prefab;
            grid.gridPanel = gridPanel;
            grid.goData = goData;
            grid.ClueText = clue;
            // The hint counters are labels inside the hint buttons, and the backside count starts
            // at 0.
            grid.HintsText = Label("HintsText", hints.transform);
            grid.HintsBackgroundText = Label("HintsBackgroundText", hints.transform);
            grid.HintsBackgroundBacksideText = Label("HintsBackText", hintsBack.transform);
            grid.HintsBackgroundBacksideTextNum = Label("HintsBackNum", hintsBack.transform, "0");
            grid.ClapperboardTimerText = Label("ClapperboardTimerText", clapper.transform);
            grid.ClapperLid = Make("ClapperLid", clapper.transform, typeof(Image));
            grid.ClapperLidStore = clapperLidStore;
            // This is the same list the tray loop filled, so SelectionLetterList index i is Letter
            // i; Game.Tap and Game.Type depend on that.
            grid.SelectionLetterList = tray;
            grid.TouchedLetter = touched;
            grid.solveLetterButton = solve;
            grid.solveLetterBacksideButton = solveBack;
            grid.removeLettersButton = remove;
            grid.removeLettersBacksideButton = removeBack;
            grid.hintsBackgroundButton = hints;
            grid.hintsBackgroundBacksideButton = hintsBack;
            grid.SolveLetterText = Label("PlaceALetterText", solve.transform);
            grid.SolveLetterBacksideText = Label("PlaceALetterBackText", solveBack.transform);
            grid.RemoveLettersText = Label("DiscardLettersText", remove.transform);
            grid.RemoveLettersBacksideText = Label("DiscardLettersBackText", removeBack.transform);
            grid.LevelText = levelText;
            grid.WordAmountText = wordAmount;
            grid.NextLevelAmountText = nextLevelAmount;
            grid.NextLevelNumText = nextLevelNum;
            grid.NumWordsText = numWords;
            grid.ProgressionBox = box.gameObject;
            grid.CanvasObject = canvas.gameObject;
            grid.BonusStars = bonusStars;
            grid.LevelDiamonds = levelDiamonds;
            grid.BonusText = bonusText.gameObject;
            grid.NumSolvedwordsText = numSolved;
            grid.BigScrollLetters = bigScrollLetters;
            grid.ScrollBlur = scrollBlur.gameObject;
            grid.WhiteOut = whiteOut;
            grid.Background = background.gameObject;
            grid.SelectionPanel = selectionPanel.gameObject;
            // Each art and colour list has four entries. The backgrounds are Background0 to
            // Background3, and Game.Screen prints the current one's name.
            grid.BackgroundList = Sprites("Background", 4);
            grid.SelectionPanelList = Sprites("Panel", 4);
            grid.GridTextColourList = new[] { new Color(0.1f, 0.2f, 0.4f), new Color(0.3f, 0.1f, 0.1f), new Color(0.1f, 0.3f, 0.1f), new Color(0.2f, 0.2f, 0.2f) };
            // The faded colours are the same colours at half opacity: (0.1, 0.2, 0.4) becomes
            // (0.1, 0.2, 0.4, 0.5).
            grid.GridFadedTextColourList = grid.GridTextColourList.Select(c => new Color(c.r, c.g, c.b, 0.5f)).ToArray();
            grid.PanelTextColourList = new[] { Color.white, Color.white, Color.white, Color.black };
            grid.BonusGiftIcon = bonusGift;
            grid.BonusGiftIconDailyReward = dailyGift;
            grid.FacebookButton = facebook;
            grid.TwitterButton = twitter;
            grid.FacebookButtonLowerText = facebookHint;
            grid.TwitterButtonLowerText = twitterHint;
            grid.ShareUpperText = shareUpper;
            grid.ShareLowerText = shareLower;
        }

        /// <summary>The grid-letter prefab: a tile with its panel, solution and letter images and error mark.</summary>
        static CrosswordLetter GridLetter(List<Sprite> letters)
        {
            // A button tile with Panel, Solution, Letter and Error children. Game.Tiles reads the
            // alpha of the Panel's Image, so Panel must carry one. The Error child starts hidden,
            // so Game.Word adds no ! after a new tile.
            GameObject tile = Make("GridLetter", null, typeof(Image), typeof(Button));
            CrosswordLetter letter = tile.AddComponent<CrosswordLetter>();
            letter.button = tile.GetComponent<Button>();
            letter.panel = Make("Panel", tile.transform, typeof(Image));
            letter.solutionLetterImage = Add<Image>("Solution", tile.transform);
            letter.letterImage = Add<Image>("Letter", tile.transform);
            letter.error = Add<Image>("Error", tile.transform);
            letter.solutionLetterImage.gameObject.SetActive(false);
            letter.letterImage.gameObject.SetActive(false);
            letter.error.gameObject.SetActive(false);
            // Both sprite lists are the same A to Z list, so placed letters and answer letters
            // share sprite names.
            letter.letterSprites = letters;
            letter.answerSprites = letters;
            return letter;
        }

        static CrosswordSelectionLetter SelectionLetter(GameObject go, List<Sprite> letters)
        {
            // Adds the tray script to an existing object, either a tray button or the finger copy,
            // and gives it a Glyph image child and the A to Z sprites.
            CrosswordSelectionLetter letter = go.AddComponent<CrosswordSelectionLetter>();
            letter.button = go.GetComponent<Button>();
            letter.letterImage = Add<Image>("Glyph", go.transform);
            letter.letterSprites = letters;
            return letter;
        }
    }
}
