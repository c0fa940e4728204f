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
            Assert.Matches("^0[45]:[0-5][0-9]$", Game.Text("InfoAmountText"));

            Play.Quit();
            play.EditSave("NextMovieAvailableTimeStamp", (int)PlayerProgress.GetTimeStamp() - 1);
            play.Launch();
            Play.Wait(3f);
            Assert.Equal("FREE HINT", Game.Text("ClapperboardTimerText"));
            Play.Tap("ClapperboardButton");
            Play.Wait(0.5f);
            Assert.True(Device.overlays.ContainsKey("video"));
            Assert.Equal(0f, PlayerProgress.GetMusicVolume());
            Play.Until(() => Play.Hints == 4);
            Assert.Equal(0.5f, PlayerProgress.GetMusicVolume());
            Assert.Matches("^0[45]:[0-5][0-9]$", Game.Text("ClapperboardTimerText"));
        }
    }
}
