/*
 * Checks the mountain popup that opens when a level ends (Word 9 and Word 19 are solved). A
 * Facebook share or a tweet is logged on the device and gives a hint, and the mountain button
 * gives one more. Closing the popup gives only the share's hint. Waits after closing confirm that
 * no hint arrives late.
 */
using Host;
using Xunit;

namespace Tests
{
    public class LevelTests
    {
        [Fact]
        public void FinishingALevelOpensTheMountainAndAShareAddsAHint()
        {
            new Play().Launch();
            Play.Wait(1f);
            Play.SolveUntil(9);
            int hints = Play.Hints;
            Play.Solve();
            Play.Until(() => Game.Popup() == "MountainPopup");
            Assert.Equal("MEADOWS", Game.Text("MountainLevelText"));
            Assert.Equal("80 WORDS TO THE PEAK", Game.Text("ToSummitText"));
            Play.Tap("FacebookButton");
            Play.Wait(2f);
            // Play.Shown checks the device output for the share text.
            Assert.True(Play.Shown("facebook: Share https://wordpuzzle.invalid/levels/000.php"));
            Assert.Null(Game.Text("FacebookButton"));
            Play.Tap("MountainButton");
            // One hint comes from the share and one from the mountain button.
            Play.Until(() => Play.Hints == hints + 2);
            Assert.Equal(10, Play.Word);
            Assert.Equal("MEADOWS", Game.Text("LevelText"));
        }

        [Fact]
        public void ClosingTheMountainSkipsTheLevelHintButKeepsATweetsHint()
        {
            var play = new Play().Launch();
            play.StartAt(9);
            Play.Solve();
            Play.Until(() => Game.Popup() == "MountainPopup");
            Play.Tap("TwitterButton");
            Play.Wait(2f);
            Assert.True(Play.Shown("tweet: I am climbing in this word puzzle and just reached MEADOWS.  https://wordpuzzle.invalid"));
            Assert.Null(Game.Text("TwitterHintText"));
            Play.Tap("MountainCloseButton");
            Play.Until(() => Play.Word == 10);
            Play.Wait(3f);
            // From 3 hints, only the tweet's hint is added.
            Assert.Equal(4, Play.Hints);

            // The next level closed without a share gives nothing.
            Play.SolveUntil(19, "BonusCloseButton");
            int hints = Play.Hints;
            Play.Solve();
            Play.Until(() => Game.Popup() == "MountainPopup");
            Play.Tap("MountainCloseButton");
            Play.Until(() => Play.Word == 20);
            Play.Wait(3f);
            Assert.Equal(hints, Play.Hints);
        }
    }
}
