using System;
using System.IO;
using System.Linq;
using Host;
using StandIns;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>Plays the game through the start, as a person would, on a device of its own.</summary>
    public sealed class Play
    {
        public readonly HostSettings settings = new HostSettings { dataPath = Path.Combine(Path.GetTempPath(), "cc-tests", Guid.NewGuid().ToString("N")) };

        public Play Launch()
        {
            Game.Launch(settings);
            Assert.Empty(Engine.errors);
            return this;
        }

        /// <summary>Quits a moment after the last tap, as a person would.</summary>
        public static void Quit()
        {
            Wait(0.5f);
            Game.Quit();
        }

        public void Relaunch()
        {
            Quit();
            Launch();
        }

        /// <summary>Starts again at this word, past the mountain pop-up and the big scroll.</summary>
        public void StartAt(int word)
        {
            Quit();
            EditSave("CurrentWord", word);
            Launch();
            Wait(1f);
            if (Game.Popup() == "MountainPopup") Tap("MountainButton");
            Until(() => CrosswordGrid.comp.DoingBigScroll == 0 && Game.Popup() == "");
        }

        /// <summary>Starts again with the free hint due now.</summary>
        public void StartWithFreeHintDue()
        {
            Quit();
            EditSave("NextMovieAvailableTimeStamp", (int)PlayerProgress.GetTimeStamp() - 1);
            Launch();
            Wait(3f);
        }

        /// <summary>Changes values of the config in use (key, value, key, value...), as a new download would.</summary>
        public static void Config(params string[] pairs)
        {
            string text = Data.instance.GetText("config");
            for (int i = 0; i < pairs.Length; i += 2)
                text = System.Text.RegularExpressions.Regex.Replace(text, "(?m)^" + pairs[i] + "\\t.*$", pairs[i] + "\t" + pairs[i + 1]);
            Dravevia.ConfigHandler.Init(text);
        }

        public static void Wait(float seconds) { Game.Wait(seconds); }

        public static void Until(Func<bool> done, float seconds = 30f)
        {
            Assert.True(Engine.RunUntil(done, seconds), "waited " + seconds + " s in vain");
        }

        public static void Tap(string name) { Assert.True(Game.Tap(name), "could not tap " + name); }

        public static int Word { get { return PlayerProgress.GetCurrentWord(); } }
        public static string Answer { get { return CrosswordGrid.comp.goData.GetWordClue(Word).Word; } }
        public static int Hints { get { return int.Parse(Game.Text("HintsText")); } }
        public static bool Shown(string line) { return Device.log.Contains(line); }

        /// <summary>Types the letters the current word still lacks.</summary>
        public static void Fill()
        {
            string shown = Game.Word().Replace("!", "");
            Assert.True(Game.Type(string.Concat(Answer.Where((c, i) => shown[i] == '_'))), "tray lacks a letter of " + Answer);
        }

        /// <summary>Solves the current word and waits until the next one has scrolled in, or a pop-up opened.</summary>
        public static void Solve()
        {
            int word = Word;
            Fill();
            Until(() => Word > word || Game.Popup() != "");
            Wait(2f);
        }

        /// <summary>Solves words until this one is the current word, tapping this button of each bonus on the way.</summary>
        public static void SolveUntil(int word, string bonusButton = "BonusCollectButton")
        {
            while (Word < word)
            {
                Solve();
                if (Game.Popup() == "BonusPopup") Tap(bonusButton);
                Until(() => Game.Popup() == "");
            }
        }

        /// <summary>Changes saved values between two starts, as an older save or another day would have them.</summary>
        public void EditSave(string key, int value)
        {
            PlayerPrefs.SetInt(key, value);
            PlayerPrefs.Save();
        }
    }
}
