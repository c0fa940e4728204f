/*
 * Drives the game through the Host helpers Play and Game to check two rewards: the bonus popup
 * that follows a run of words and the daily reward on a new day. Collecting either reward adds one
 * hint, and closing the bonus adds none. Both tests launch a fresh Play. They then alternate
 * actions (Solve, Tap) with Wait or Until, so that the engine's delayed callbacks have run before
 * any assertion.
 */
using System;
using System.IO;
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
            // The last play date is stored as 365 * year + day of year, so day 33 of year Y is
            // saved as 365 * Y + 33.
            Assert.Equal(365 * now.Year + now.DayOfYear, PlayerProgress.GetLastPlayDate());
            for (int i = 0; i < 4; i++) Play.Solve();
            Assert.Contains(CrosswordGrid.comp.BonusStars, s => s.activeSelf);
            Play.Solve();
            // The fifth solve opens the bonus, and Word stays at 4 while the popup is open; it
            // moves to 5 only after collecting.
            Assert.Equal("BonusPopup", Game.Popup());
            Assert.Equal(4, Play.Word);
            Play.Tap("BonusCollectButton");
            Play.Until(() => Play.Hints == 4);
            Assert.Equal(5, Play.Word);

            Assert.Equal("", Game.Popup());
            Play.Quit();
            // Setting the saved date one day back makes the next launch count as a new day, and a
            // new day opens the daily reward.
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
            // Waiting 3 seconds after closing shows that no hint arrives late: the count stays at
            // 3.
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

            // A bonus every 10 words: from word 26 the bonus is the next block's end, 29, pushed to 34.
            string server = Path.Combine(play.settings.dataPath, "server");
            Directory.CreateDirectory(Path.Combine(server, "test"));
            foreach (string file in Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "DataServer", "test")))
                File.WriteAllText(Path.Combine(server, "test", Path.GetFileName(file)), File.ReadAllText(file).Replace("BonusEveryXWords\t5", "BonusEveryXWords\t10"));
            // The trailing slash makes AbsoluteUri a file URI that ends in the folder, so relative
            // file names resolve inside it.
            play.settings.dataAddress = new Uri(server + "/").AbsoluteUri;
            play.StartAt(26);
            Assert.Equal(34, CrosswordGrid.comp.bonusWordNum);
        }
    }
}
