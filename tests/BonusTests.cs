using System;
using System.Linq;
using Host;
using Xunit;

namespace Tests
{
    public class BonusTests
    {
        [Fact]
        public void BonusWordAndDailyRewardEachGiveAHint()
        {
            var play = new Play().Launch();
            Play.Wait(1f);
            DateTime now = DateTime.Now;
            Assert.Equal(365 * now.Year + now.DayOfYear, PlayerProgress.GetLastPlayDate());
            for (int i = 0; i < 4; i++) Play.Solve();
            Assert.Contains(CrosswordGrid.comp.BonusStars, s => s.activeSelf);
            Play.Solve();
            Assert.Equal("BonusPopup", Game.Popup());
            Assert.Equal(4, Play.Word);
            Play.Tap("BonusCollectButton");
            Play.Until(() => Play.Hints == 4);
            Assert.Equal(5, Play.Word);

            Assert.Equal("", Game.Popup());
            Play.Quit();
            play.EditSave("LastPlayDate", 365 * now.Year + now.DayOfYear - 1);
            play.Launch();
            Play.Until(() => Game.Popup() == "DailyRewardPopup");
            Assert.Equal("DAILY REWARD", Game.Text("DailyRewardTitle"));
            Play.Tap("DailyRewardCollectButton");
            Play.Until(() => Play.Hints == 5);
        }

        [Fact]
        public void ClosingTheBonusSkipsItsHintAndAfterWord25AVideoComesFirst()
        {
            var play = new Play().Launch();
            play.StartAt(4);
            Play.Solve();
            Assert.Equal("BonusPopup", Game.Popup());
            Play.Tap("BonusCloseButton");
            Play.Until(() => Play.Word == 5);
            Play.Wait(3f);
            Assert.Equal(3, Play.Hints);
            Assert.Equal(14, CrosswordGrid.comp.bonusWordNum);

            play.StartAt(34);
            Play.Solve();
            Assert.Equal("WATCH A VIDEO FOR YOUR PRIZE", Game.Text("BonusButtonText"));
            Play.Tap("BonusCollectButton");
            Play.Until(() => StandIns.Device.overlays.ContainsKey("video"));
            Assert.Equal(34, Play.Word);
            Play.Until(() => Play.Hints == 4);
            Assert.Equal(35, Play.Word);
        }
    }
}
