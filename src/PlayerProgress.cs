/*
 * Holds the player's saved state in static fields and copies it to and from Unity PlayerPrefs.
 * LoadProgress runs InitialisePlayerProgress to set defaults. It then either reads every stored
 * key or, when the CurrentWord key is absent, writes the defaults straight back. Most setters
 * change a field and OR the SAVESETTINGS bit into NeedtoSave. SaveProgress later writes all keys
 * at once when that bit is set, flushes to disk only after ForcePrefsSave, and clears both flags.
 * SetupStandardLocalNotifications builds reminder notifications from this state and the crossword
 * grid.
 */
using UnityEngine;
using System;
using Dravevia;

public class PlayerProgress {

    /// <summary>
    /// Bit flags for NeedtoSave. SAVEEVERYTHING sets all of the low 16 bits, so it includes
    /// SAVESETTINGS and passes the test in SaveProgress.
    /// </summary>
    public const int NOSAVENEEDED = 0;
    public const int SAVESETTINGS = 1;
    public const int SAVEEVERYTHING = 0xFFFF;
    /// <summary>
    /// Pending-save flags. Zero means SaveProgress returns without writing anything.
    /// </summary>
    static int NeedtoSave;
    /// <summary>
    /// When true, the next SaveProgress that gets past its early return also calls
    /// PlayerPrefs.Save, then clears this flag.
    /// </summary>
    static bool forceprefssave;


    /// <summary>
    /// One value per slot 0 to 11, saved under the keys SolvedLetters0 to SolvedLetters11. An index
    /// outside that range throws.
    /// </summary>
    private static int[] SolvedLetters = new int[12];

    private static int Hints;
    private static int CurrentWord;
    private static int NoAdverts;
    /// <summary>
    /// Integer copies of the volumes in thousandths, used only for PlayerPrefs storage, so 0.5f is
    /// stored as 500.
    /// </summary>
    private static int MusicVol;
    private static int SFXVol;
    private static float MusicVolume;
    private static float SFXVolume;

    /// <summary>
    /// A GetTimeStamp value after which a movie can be offered again. It is held as uint but goes
    /// through an int cast for PlayerPrefs.
    /// </summary>
    private static uint NextMovieAvailableTimeStamp;
    public static uint timetowait;
    
    private static int ProfileNumber;
    private static int LastPlayDate;
    private static int SuppressBanners;
    private static int DateFirstPlayed;
    public static int TotalHintsPurchased;
    private static int lifetimeIAPvalue;
    public static int lastPurchasedIAPTier;
    private static int NoMoreRateThisAppv1point1;
    public static int howmanycluesbeforeratethisapp;
    public static int ratethisapptimer;
    private static int AskedAboutNotifications;
    private static int AllowFacebookReward;
    private static int AllowTwitterReward;
    private static int UsedDiscardLetters;
    private static int AorB;
    private static int CurrentVersion;

    /// <summary>
    /// Set by InitialisePlayerProgress. A fresh install takes it as CurrentVersion, and
    /// SetCurrentVersion copies it later.
    /// </summary>
    private static int NewVersion;

    private static string AorB_PrefsKey = "AorB";
    private static string CurrentVersion_PrefsKey = "CurrentVersion";

    private static string Hints_PrefsKey = "Hints";
    private static string CurrentWord_PrefsKey = "CurrentWord";
    private static string NoAdverts_PrefsKey = "NoAdverts";
    private static string NextMovieAvailableTimeStamp_PrefsKey = "NextMovieAvailableTimeStamp";
    private static string MusicVol_PrefsKey = "MusicVol";
    private static string SFXVol_PrefsKey = "SFXVol";
    private static string DateFirstPlayed_PrefsKey = "DateFirstPlayed";
    private static string TotalHintsPurchased_PrefsKey = "TotalHintsPurchased";
    private static string lifetimeIAPvalue_PrefsKey = "lifetimeIAPvalue";
    private static string ProfileNumber_PrefsKey = "ProfileNumber";
    private static string NoMoreRateThisAppv1point1_PrefsKey = "NoMoreRateThisAppv1point1";
    private static string AskedAboutNotifications_PrefsKey = "AskedAboutNotifications";
    private static string LastPlayDate_PrefsKey = "LastPlayDate";
    private static string AllowFacebookReward_PrefsKey = "AllowFacebookReward";
    private static string AllowTwitterReward_PrefsKey = "AllowTwitterReward";
    private static string SolvedLetters_PrefsKey = "SolvedLetters";
    private static string UsedDiscardLetters_PrefsKey = "UsedDiscardLetters";

    public PlayerProgress() {
    }

    /// <summary>
    /// Sets every field to its first-run value, taking the starting hints, the movie wait and the
    /// rate-app thresholds from ConfigHandler. The first movie becomes available timetowait seconds
    /// from now. AorB is not touched here.
    /// </summary>
    public static void InitialisePlayerProgress() {
        NoAdverts = 0;
        Hints = ConfigHandler.GetInt("InitialHints");
        CurrentWord = 0;
        MusicVolume = 0.5f;
        SFXVolume = 0.5f;
        SuppressBanners = 0;
        timetowait = (uint)ConfigHandler.GetInt("TimeToNextMovie");
        NextMovieAvailableTimeStamp = GetTimeStamp() + timetowait;
        System.DateTime now = System.DateTime.Now;
        // Day count built as 365 times the year plus the day of the year, with no leap-year
        // correction.
        int today = (365 * now.Year + now.DayOfYear);
        DateFirstPlayed = today;
        TotalHintsPurchased = 0;
        lifetimeIAPvalue = 0;
        lastPurchasedIAPTier = 0;
        ProfileNumber = 0;
        NoMoreRateThisAppv1point1 = 0;
        AskedAboutNotifications = 0;
        howmanycluesbeforeratethisapp = ConfigHandler.GetInt("howmanycluesbeforeratethisapp");
        ratethisapptimer = ConfigHandler.GetInt("timeTillFirstRateThisAppPopUp");
        LastPlayDate = 0;
        AllowFacebookReward = 1;
        AllowTwitterReward = 1;
        for (int i = 0; i < 12; i++) {
            SolvedLetters[i] = 0;
        }
        UsedDiscardLetters = 0;
        NewVersion = 2;
        CurrentVersion = 0;
    }

    /// <summary>
    /// Marks every pending-save bit. The actual write happens on the next SaveProgress.
    /// </summary>
    public static void SetToSaveEverything() {
        NeedtoSave = SAVEEVERYTHING;
    }

    /// <summary>
    /// Asks for both a key write and a PlayerPrefs.Save flush on the next SaveProgress.
    /// </summary>
    public static void ForcePrefsSave() {
        forceprefssave = true;
        NeedtoSave |= SAVESETTINGS;
    }

    public static void SaveProgress() {
        if (NeedtoSave == NOSAVENEEDED)
            return;

        // All stored keys are written together whenever the settings bit is set, because there is
        // no per-field dirty tracking.
        if ((NeedtoSave & SAVESETTINGS) != 0) {
            PlayerPrefs.SetInt(NoAdverts_PrefsKey, NoAdverts);
            PlayerPrefs.SetInt(Hints_PrefsKey, Hints);
            PlayerPrefs.SetInt(CurrentWord_PrefsKey, CurrentWord);
            // PlayerPrefs only holds int, float and string, so the uint timestamp is cast to int
            // here and LoadProgress casts it back to uint.
            PlayerPrefs.SetInt(NextMovieAvailableTimeStamp_PrefsKey, (int)NextMovieAvailableTimeStamp);
            PlayerPrefs.SetInt(DateFirstPlayed_PrefsKey, DateFirstPlayed);

            PlayerPrefs.SetInt(TotalHintsPurchased_PrefsKey, TotalHintsPurchased);
            PlayerPrefs.SetInt(lifetimeIAPvalue_PrefsKey, lifetimeIAPvalue);
            PlayerPrefs.SetInt(ProfileNumber_PrefsKey, ProfileNumber);

            // Volumes are stored as truncated thousandths: 0.7349f becomes 734, which reloads as
            // 0.734f.
            MusicVol = (int)(MusicVolume * 1000.0f);
            SFXVol = (int)(SFXVolume * 1000.0f);
            PlayerPrefs.SetInt(MusicVol_PrefsKey, MusicVol);
            PlayerPrefs.SetInt(SFXVol_PrefsKey, SFXVol);

            PlayerPrefs.SetInt(NoMoreRateThisAppv1point1_PrefsKey, NoMoreRateThisAppv1point1);
            PlayerPrefs.SetInt(AskedAboutNotifications_PrefsKey, AskedAboutNotifications);

            PlayerPrefs.SetInt(LastPlayDate_PrefsKey, LastPlayDate);
            PlayerPrefs.SetInt(AllowFacebookReward_PrefsKey, AllowFacebookReward);
            PlayerPrefs.SetInt(AllowTwitterReward_PrefsKey, AllowTwitterReward);
            string temp = SolvedLetters_PrefsKey;

            // Each slot gets its own key by appending its index, so slot 3 is saved as
            // SolvedLetters3.
            for (int i = 0; i < 12; i++) {
                string key = temp + i;
                PlayerPrefs.SetInt(key, SolvedLetters[i]);
            }

            PlayerPrefs.SetInt(UsedDiscardLetters_PrefsKey, UsedDiscardLetters);

            PlayerPrefs.SetInt(AorB_PrefsKey, AorB);
            PlayerPrefs.SetInt(CurrentVersion_PrefsKey, CurrentVersion);
        }
        // Without ForcePrefsSave the values are only set in PlayerPrefs and not explicitly flushed
        // here.
        if (forceprefssave) {
            PlayerPrefs.Save();
        }

        // Both flags are cleared, so repeated calls do nothing until a setter marks the state
        // again.
        forceprefssave = false;
        NeedtoSave = NOSAVENEEDED;
    }

    // this only called once at app start up
    // if there is no saved game then we setup defaults and we must save everything
    public static void LoadProgress() {
        // Defaults go in first. Fields with no stored key keep them, as do fields that are never
        // saved, such as SuppressBanners and lastPurchasedIAPTier.
        InitialisePlayerProgress();

        // The CurrentWord key marks an existing save. Keys read without a default value give 0
        // when missing.
        if (PlayerPrefs.HasKey(CurrentWord_PrefsKey)) {
            Hints = PlayerPrefs.GetInt(Hints_PrefsKey);
            NoAdverts = PlayerPrefs.GetInt(NoAdverts_PrefsKey);
            CurrentWord = PlayerPrefs.GetInt(CurrentWord_PrefsKey);
            NextMovieAvailableTimeStamp = (uint)PlayerPrefs.GetInt(NextMovieAvailableTimeStamp_PrefsKey);
            DateFirstPlayed = PlayerPrefs.GetInt(DateFirstPlayed_PrefsKey, 0);

            TotalHintsPurchased = PlayerPrefs.GetInt(TotalHintsPurchased_PrefsKey);
            lifetimeIAPvalue = PlayerPrefs.GetInt(lifetimeIAPvalue_PrefsKey, 0);
            ProfileNumber = PlayerPrefs.GetInt(ProfileNumber_PrefsKey, 0);

            MusicVol = PlayerPrefs.GetInt(MusicVol_PrefsKey);
            SFXVol = PlayerPrefs.GetInt(SFXVol_PrefsKey);
            MusicVolume = MusicVol / 1000.0f;
            SFXVolume = SFXVol / 1000.0f;

            NoMoreRateThisAppv1point1 = PlayerPrefs.GetInt(NoMoreRateThisAppv1point1_PrefsKey, 0);
            AskedAboutNotifications = PlayerPrefs.GetInt(AskedAboutNotifications_PrefsKey, 0);
            LastPlayDate = PlayerPrefs.GetInt(LastPlayDate_PrefsKey, 0);
            AllowFacebookReward = PlayerPrefs.GetInt(AllowFacebookReward_PrefsKey, 1);
            AllowTwitterReward = PlayerPrefs.GetInt(AllowTwitterReward_PrefsKey, 1);

            for (int i = 0; i < 12; i++) {
                string key = SolvedLetters_PrefsKey + i;
                SolvedLetters[i] = PlayerPrefs.GetInt(key, 0);
            }

            UsedDiscardLetters = PlayerPrefs.GetInt(UsedDiscardLetters_PrefsKey, 0);
            // AorB is not restored here; DecideAorBConsideringSaveState reads it separately.
            CurrentVersion = PlayerPrefs.GetInt(CurrentVersion_PrefsKey, 0);
        }
        else {
            // First run: the defaults, with CurrentVersion set to NewVersion, are written at once
            // so the next launch takes the load branch.
            NeedtoSave = SAVEEVERYTHING;
            CurrentVersion = NewVersion;
            SaveProgress();
        }
    }

    // this chooses without regard for save state
    public static void ChooseAorB() {
        // Picks the group from the parity of the current second (0 to 59). Second 17 gives 1 and
        // second 42 gives 0.
        System.DateTime now = System.DateTime.Now;
        int secs = now.TimeOfDay.Seconds;

        if ((secs & 0x1) == 0) {
            AorB = 0;
        }
        else {
            AorB = 1;
        }
    }

    // this chooses with regard for save state
    public static void DecideAorBConsideringSaveState() {
        // A random pick is made first and replaced by the stored value when one exists. Once
        // saved, a player keeps the same group on every launch.
        ChooseAorB();

        if (PlayerPrefs.HasKey(AorB_PrefsKey)) {
            AorB = PlayerPrefs.GetInt(AorB_PrefsKey, 0);
        }
    }

    public static int GetNumHints() {
        return Hints;
    }

    public static int GetCurrentWord() {
        return CurrentWord;
    }

    public static int GetNoAdverts() {
        return NoAdverts;
    }

    public static int GetSuppressBanners() {
        return SuppressBanners;
    }

    public static int GetDateFirstPlayed() {
        return DateFirstPlayed;
    }

    public static int GetlifetimeIAPvalue() {
        return lifetimeIAPvalue;
    }

    public static float GetMusicVolume() {
        return MusicVolume;
    }

    public static float GetSFXVolume() {
        return SFXVolume;
    }

    public static int GetProfileNumber() {
        return ProfileNumber;
    }

    public static int GetAskedAboutNotifications() {
        return AskedAboutNotifications;
    }

    public static int GetLastPlayDate() {
        return LastPlayDate;
    }

    public static int GetAllowFacebookReward() {
        return AllowFacebookReward;
    }

    public static int GetAllowTwitterReward() {
        return AllowTwitterReward;
    }

    public static int GetSolvedLetters(int letterNum) {
        return SolvedLetters[letterNum];
    }

    public static int GetUsedDiscardLetters() {
        return UsedDiscardLetters;
    }

    public static int GetAorB() {
        return AorB;
    }

    public static int GetNewVersion() {
        return NewVersion;
    }

    public static int GetCurrentVersion() {
        return CurrentVersion;
    }

    public static void SetUsedDiscardLetters(int val) {
        UsedDiscardLetters = val;
        NeedtoSave |= SAVESETTINGS;
    }

    public static void SetCurrentVersion() {
        CurrentVersion = NewVersion;
        NeedtoSave |= SAVESETTINGS;
    }

    public static void SetSolvedLetters(int letterNum, int val) {
        SolvedLetters[letterNum] = val;
        NeedtoSave |= SAVESETTINGS;
    }

    public static void SetAllowFacebookReward(int num) {

        NeedtoSave |= SAVESETTINGS;
        AllowFacebookReward = num;
    }

    public static void SetAllowTwitterReward(int num) {

        NeedtoSave |= SAVESETTINGS;
        AllowTwitterReward = num;
    }

    public static void SetProfileNumber(int num) {
        ProfileNumber = num;
        NeedtoSave |= SAVESETTINGS;
    }

    public static void SetLastPlayDate(int num) {

        NeedtoSave |= SAVESETTINGS;
        LastPlayDate = num;
    }

    public static void SetNoAdverts() {
        NoAdverts = 1;
        NeedtoSave |= SAVESETTINGS;
    }

    /// <summary>
    /// Adds val to the hint count rather than replacing it, so a negative val spends hints. For
    /// example, 3 hints with val -1 leaves 2.
    /// </summary>
    public static void SetNumHints(int val) {
        Hints += val;
        NeedtoSave |= SAVESETTINGS;
    }

    public static void IncCurrentWord() {
        CurrentWord++;
        NeedtoSave |= SAVESETTINGS;
    }

    /// <summary>
    /// Changes CurrentWord without marking a save. The value is only stored if another setter or
    /// SetToSaveEverything triggers a write.
    /// </summary>
    public static void SetCurrentWordNoSave(int num) {
        CurrentWord = num;
    }

    /// <summary>
    /// SuppressBanners is never written to PlayerPrefs. PopupController sets it to 1 while a popup
    /// shows and back to 0 when the last one closes.
    /// </summary>
    public static void SetSuppressBanners(int val) {
        SuppressBanners = val;
    }

    public static void SetMusicAndSfxVolume(float music, float sfx) {
        MusicVolume = music;
        SFXVolume = sfx;
        NeedtoSave |= SAVESETTINGS;
    }

    /// <summary>
    /// Unlike SetMusicAndSfxVolume, this setter and SetSFXVolume do not mark a save.
    /// </summary>
    public static void SetMusicVolume(float vol) {
        MusicVolume = vol;
    }

    public static void SetSFXVolume(float vol) {
        SFXVolume = vol;
    }

    /// <summary>
    /// Builds a seconds count from the year, day of year and time of day, treating each year as 365
    /// days. The result is compared with, and subtracted from, NextMovieAvailableTimeStamp.
    /// </summary>
    public static uint GetTimeStamp() {
        System.DateTime now = System.DateTime.Now;
        uint us = (uint)(now.Year * 365 * 24 * 60 * 60);
        uint dy = (uint)(now.DayOfYear * 24 * 60 * 60);
        uint hr = (uint)(now.TimeOfDay.Hours * 60 * 60);
        uint mn = (uint)(now.TimeOfDay.Minutes * 60);
        uint se = (uint)(now.TimeOfDay.Seconds);

        uint res = us + dy + hr + mn + se;

        return res;
    }

    public static uint GetNextMovieAvailableTimeStamp() {
        return NextMovieAvailableTimeStamp;
    }

    /// <summary>
    /// Restarts the wait, so the next movie is available timetowait seconds from now.
    /// </summary>
    public static void SetNextMoveAvailableTimeStamp() {
        NextMovieAvailableTimeStamp = GetTimeStamp() + timetowait;
        NeedtoSave |= SAVESETTINGS;
    }

    /// <summary>
    /// lastPurchasedIAPTier keeps only the latest amount and is never saved.
    /// </summary>
    public static void AddtolifetimeIAPvalue(int num) {
        lifetimeIAPvalue += num;
        NeedtoSave |= SAVESETTINGS;

        lastPurchasedIAPTier = num;
    }

    public static void LogHintsPurchase(int num) {
        TotalHintsPurchased += num;
        NeedtoSave |= SAVESETTINGS;
    }

    public static bool GetNoMoreRateThisApp() {
        // True only for the value 1.
        return (NoMoreRateThisAppv1point1 == 1);
    }

    public static void SetNoMoreRateThisApp() {
        NoMoreRateThisAppv1point1 = 1;
        NeedtoSave |= SAVESETTINGS;
    }

    public static void SetAskedAboutNotifications() {
        AskedAboutNotifications = 1;
        NeedtoSave |= SAVESETTINGS;
    }

    /// <summary>
    /// Schedules three fixed reminders at one, two and seven days. Further reminders depend on
    /// hints, movie availability and a random roll.
    /// </summary>
    public static void SetupStandardLocalNotifications() {
        LocalNotifications.instance.CreateNew(86400, TextHandler.GetString("localnotificationnag1aMess"));  // one day
        LocalNotifications.instance.CreateNew(86400 * 2, TextHandler.GetString("localnotificationnaglongtimeMess"));  // two days
        LocalNotifications.instance.CreateNew(86400 * 7, TextHandler.GetString("localnotificationnaglongtimeMess"));  // one week

        // The movie reminder is only added when the player has no hints, no movie can be shown
        // now, and the wait has not passed. Its delay is the seconds left: next 1000 and now 400
        // gives 600.
        if (Hints == 0 && !CrosswordGrid.comp.CanShowAMovieFlag) {
            uint thisTime = GetTimeStamp();
            uint nextTime = GetNextMovieAvailableTimeStamp();
            if (thisTime < nextTime) {
                uint t = nextTime - thisTime;
                LocalNotifications.instance.CreateNew((int)t, TextHandler.GetString("localnotificationnagwatchvideoMess"));  // MovieTimeAvailable
            }
        }

        // Random.Range with ints excludes the upper bound, so randy is 0 to 9. A 5 (one in ten)
        // picks the next-letter reminder, 0 or 1 (two in ten) picks the words-left reminder, and
        // any other value adds neither.
        int randy = UnityEngine.Random.Range(0, 10);
        if (randy == 5) {
            // GetNextLetterCharIndex must return 0 to 11 to index this array.
            string[] numberText = { "1st", "2nd", "3rd", "4th", "5th", "6th", "7th", "8th", "9th", "10th", "11th", "12th" };
            // NextLetterAvailable
            char letter = CrosswordGrid.comp.GetNextLetterChar();
            // A zero char means there is no next letter to announce.
            if (letter != 0) {
                int which = CrosswordGrid.comp.GetNextLetterCharIndex();
                string mess1 = TextHandler.GetString("localnotificationnag1aMess");
                string mess2 = TextHandler.GetString("localnotificationnag1bMess");
                // The '2' placeholder is filled before "1", so digits inside the inserted ordinal
                // cannot be replaced again. A letter E at index 1 fills in E and 2nd.
                mess2 = mess2.Replace('2', letter);
                mess2 = mess2.Replace("1", numberText[which]);
                mess1 = mess1 + " " + mess2;
                LocalNotifications.instance.CreateNew(28800, mess1);  // 8 hours
            }
        }
        else if (randy < 2) {
            // CrosswordCompleted
            // how many words left in crossword
            int currWord = GetCurrentWord();
            int nextLevel = CrosswordGrid.comp.GetNextLevelNum();
            int diff = nextLevel - currWord;
            // Only 1 to 5 remaining words trigger this reminder. Next level 10 with current word 7
            // gives diff 3, so the text gets "words" and "3".
            if (diff > 0 && diff < 6) {
                string strDiff = string.Empty + diff;
                string localnotificationnagnewlevelMess = TextHandler.GetString("localnotificationnagnewlevelMess"); ;
                // "2" is filled before "1", so a diff of 2 inserted for "1" is not then turned
                // into word or words.
                if (diff == 1) {
                    localnotificationnagnewlevelMess = localnotificationnagnewlevelMess.Replace("2", "word");
                }
                else {
                    localnotificationnagnewlevelMess = localnotificationnagnewlevelMess.Replace("2", "words");
                }
                localnotificationnagnewlevelMess = localnotificationnagnewlevelMess.Replace("1", strDiff);
                LocalNotifications.instance.CreateNew(43200, localnotificationnagnewlevelMess);  // 12 hour
            }
        }
    }

    protected virtual void Start() {
    }

    protected virtual void OnDestroy() {
    }
}
