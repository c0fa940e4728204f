/*
 * Opens settings on a fresh save and checks counters, volume sliders, music pause and resume, the
 * help tag, the unread-message icon, backgrounds and the more-games list, relaunching to show
 * which choices persist.
 */
using Host;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class SettingsTests
    {
        [Fact]
        public void VolumesAreSavedOnCloseAndHelpSendsTheTierTag()
        {
            var play = new Play().Launch();
            Play.Wait(1f);
            Play.Tap("SettingsButton");
            Play.Wait(1f);
            // A fresh save has 0 words solved and 10 left to the next level.
            Assert.Equal("0", Game.Text("WordCount"));
            Assert.Equal("10", Game.Text("SettingsNextLevelCount"));
            Assert.EndsWith("1.0 - 2", Game.Text("CreditsBody"));
            Assert.True(Game.Slide("MusicVolumeSlider", 0.8f));
            Assert.True(Game.Slide("SFXVolumeSlider", 0.25f));
            // Only the music slider is checked against the live AudioSource; both sliders are
            // checked after the relaunch.
            Assert.Equal(0.8f, Music.instance.GetComponent<AudioSource>().volume);
            Music.instance.Pause();
            Play.Wait(1f);
            Assert.False(Music.instance.GetComponent<AudioSource>().isPlaying);
            Music.instance.Resume();
            Assert.True(Music.instance.GetComponent<AudioSource>().isPlaying);
            Play.Tap("SettingsCloseButton");
            Play.Wait(1f);

            // The volumes come back after a quit and launch, so they were saved when settings
            // closed.
            play.Relaunch();
            Play.Wait(1f);
            Play.Tap("SettingsButton");
            Play.Wait(1f);
            // Carriage returns are stripped so the screen dump compares the same on any line
            // ending.
            Assert.Contains("MusicVolumeSlider: 0.8\nSFXVolumeSlider: 0.25\n", Game.Screen().Replace("\r", ""));
            Play.Tap("HelpButton");
            // A save with no purchase is tagged non-payer.
            Assert.Contains("\"hs-tags\":[\"non-payer\"]", Helpshift.HelpshiftSdk.getInstance().shown[0]);
        }

        [Fact]
        public void UnreadMessagesMoreGamesAndBackgrounds()
        {
            var play = new Play().Launch();
            Play.Wait(2f);
            // Set before settings opens, so the icon reflects a non-zero count.
            Helpshift.HelpshiftSdk.unreadMessages = 2;
            Play.Tap("SettingsButton");
            Play.Wait(2f);
            Assert.NotNull(GameObject.Find("ExclamationIcon"));
            for (int i = 0; i < 5; i++) Play.Tap("ChangeBackgroundButton");
            Assert.Contains("Background: Background1", Game.Screen());
            Play.Tap("MoreGamesButton");
            Play.Wait(1f);
            Assert.Equal("Word Climber Deluxe\nCrossword Islands\nDaily Word Garden", Game.Text("MoreGamesList"));
            Play.Tap("SettingsCloseButton");
            // More Games stays open past a 30 s banner turn, and no banner comes back under it.
            Play.Wait(31f);
            Assert.False(StandIns.Device.overlays.ContainsKey("banner"));
            Play.Tap("MoreGamesClose");
            Play.Wait(1f);
            Assert.False(Common.MoreGames.IsVisible());

            play.Relaunch();
            Assert.Contains("Background: Background1", Game.Screen());
        }
    }
}
