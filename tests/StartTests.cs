/*
 * Checks the first screen of a fresh save, a second start at a later word on another screen shape,
 * and the fall back to bundled data when the data server can't be reached.
 */
using System.Linq;
using Host;
using Xunit;

namespace Tests
{
    public class StartTests
    {
        [Fact]
        public void FirstStartShowsTheFirstWordAndASecondStartTheMountainFirst()
        {
            var play = new Play().Launch();
            Play.Wait(1f);
            Assert.Contains(StandIns.Device.log, line => line.StartsWith("toast: Welcome to "));
            Assert.True(Play.Shown("screen: Layout 9:16"));
            Assert.Equal(CrosswordGrid.comp.goData.GetWordClue(0).Clue, Game.Text("ClueText"));
            Assert.Equal(new string('_', Play.Answer.Length), Game.Word());
            string tray = Game.Tray();
            // The tray holds 12 letters with, as the next check shows, at least as many of each
            // letter as the answer uses.
            Assert.Equal(12, tray.Length);
            Assert.All(Play.Answer.GroupBy(c => c), g => Assert.True(tray.Count(c => c == g.Key) >= g.Count()));
            Assert.Equal(3, Play.Hints);
            Assert.Equal("FOOTHILLS", Game.Text("LevelText"));
            // Version 2 comes from the data server; the bundled data reports 1 in the next test.
            Assert.Equal("2", Data.instance.GetVersion());

            Play.Quit();
            play.EditSave("CurrentWord", 12);
            // 768 by 1024 gives the 3:4 layout in place of the 9:16 seen first, and it is already
            // chosen before any wait.
            play.settings.width = 768;
            play.settings.height = 1024;
            play.Launch();
            Assert.True(Play.Shown("screen: Layout 3:4"));
            Play.Wait(1f);
            // Starting at saved word 12 opens the mountain pop-up over that word's clue.
            Assert.Equal("MountainPopup", Game.Popup());
            Assert.Equal(CrosswordGrid.comp.goData.GetWordClue(12).Clue, Game.Text("ClueText"));
            Play.Tap("MountainButton");
            Play.Until(() => CrosswordGrid.comp.DoingBigScroll == 0);
            Assert.Equal("", Game.Popup());
            Assert.Equal(Play.Answer.Length, Game.Word().Length);
            Assert.Equal(12, Play.Word);

            // The texts load again, and an empty cell keeps the other languages in their columns.
            Dravevia.TextHandler.SetUpTextFile("langageheadingsMess\tENGLISH\tFRENCH\t1\nhintMess\t\tindice\n", "FRENCH");
            // The header row puts FRENCH in the third column, so hintMess reads from that column.
            Assert.Equal("indice", Dravevia.TextHandler.GetString("hintMess"));
        }

        [Fact]
        public void WithoutTheDataServerTheBundledDataIsUsed()
        {
            var play = new Play();
            play.settings.dataAddress = "file:///nonexistent/";
            play.Launch();
            Assert.Equal("1", Data.instance.GetVersion());
            Assert.Equal(CrosswordGrid.comp.goData.GetWordClue(0).Clue, Game.Text("ClueText"));
        }
    }
}
