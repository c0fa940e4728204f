/*
 * Checks the free-hint countdown and rewarded videos: a due free hint plays a video from the
 * highest-ranked network, music is muted while it runs, and a hint is added when it is watched to
 * the end but not when closed early.
 */
using Host;
using StandIns;
using Xunit;

namespace Tests
{
    public class VideoTests
    {
        [Fact]
        public void ClapperboardCountsDownThenAWatchedVideoGivesAHint()
        {
            var play = new Play().Launch();
            Play.Wait(1f);
            Play.Tap("ClapperboardButton");
            Play.Wait(1f);
            Assert.Equal("NEXT FREE HINT IN", Game.Text("InfoText"));
            // The pattern accepts 04:00 to 05:59.
            Assert.Matches("^0[45]:[0-5][0-9]$", Game.Text("InfoAmountText"));

            Play.Quit();
            // A next-video time one second in the past makes the free hint due at the next launch.
            play.EditSave("NextMovieAvailableTimeStamp", (int)PlayerProgress.GetTimeStamp() - 1);
            play.Launch();
            Play.Wait(3f);
            Assert.Equal("FREE HINT", Game.Text("ClapperboardTimerText"));
            Play.Tap("ClapperboardButton");
            Play.Wait(0.5f);
            Assert.True(Device.overlays.ContainsKey("video"));
            Assert.Equal(0f, PlayerProgress.GetMusicVolume());
            // 3 + 1 = 4 once the video has run out, and music is back at 0.5 after it.
            Play.Until(() => Play.Hints == 4);
            Assert.Equal(0.5f, PlayerProgress.GetMusicVolume());
            Assert.Matches("^0[45]:[0-5][0-9]$", Game.Text("ClapperboardTimerText"));
        }

        [Fact]
        public void HigherRanksComeFirstAVideoLeftEarlyGivesNothingAndNoneAvailableIsSaid()
        {
            var play = new Play().Launch();
            var cases = new[] { new[] { "", "Tapjoy Rewarded Video" }, new[] { "AppLovinRewardedAdsPriority", "AppLovin rewarded video" },
                new[] { "VungleRewardedAdsPriority", "Vungle rewarded video" } };
            foreach (string[] c in cases)
            {
                play.StartWithFreeHintDue();
                // Priority 2 puts that network ahead of Tapjoy, which plays when the config is
                // left as it is.
                if (c[0] != "") Play.Config(c[0], "2");
                Play.Tap("ClapperboardButton");
                Play.Wait(0.5f);
                Assert.Equal(c[1], Device.overlays["video"]);
                if (c[0] == "") continue; // the Tapjoy video is watched to its end
                // Closing early keeps hints at 3 but still restarts the countdown and restores
                // music.
                Device.closeVideo();
                Play.Wait(3f);
                Assert.Equal(3, Play.Hints);
                Assert.Matches("^0[45]:[0-5][0-9]$", Game.Text("ClapperboardTimerText"));
                Assert.Equal(0.5f, PlayerProgress.GetMusicVolume());
            }

            play.StartWithFreeHintDue();
            // With every priority at 0 no video is offered, and the free hint stays due.
            Play.Config("VungleRewardedAdsPriority", "0", "AppLovinRewardedAdsPriority", "0", "TapjoyRewardedAdsPriority", "0");
            Play.Tap("ClapperboardButton");
            Play.Wait(1f);
            Assert.Equal("NO VIDEOS AVAILABLE. PLEASE TRY AGAIN LATER.", Game.Text("NoMovieAvailableText"));
            Assert.Equal("FREE HINT", Game.Text("ClapperboardTimerText"));
        }
    }
}
