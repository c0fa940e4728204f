/*
 * Types words through the letter tray: a wrong last letter, taking a tile back, solving, the
 * counts after a solve, the state kept over a relaunch, and input after the final word.
 */
using System.Linq;
using Host;
using Xunit;

namespace Tests
{
    public class WordTests
    {
        [Fact]
        public void WrongFillTakeBackAndTwoSolvedWordsSurviveARestart()
        {
            var play = new Play().Launch();
            Play.Wait(1f);
            string answer = Play.Answer;
            Assert.True(Game.Type(answer.Substring(0, answer.Length - 1)));
            // The first uppercase tray letter that differs from the answer's last letter, so the
            // filled word is wrong.
            string free = Game.Tray().Where(char.IsUpper).Select(c => c.ToString()).First(c => c[0] != answer[answer.Length - 1]);
            Assert.True(Game.Type(free));
            Play.Wait(1f);
            // Every cell of the wrong word is marked with '!' and the wrong sound plays.
            Assert.Equal(answer.Length, Game.Word().Count(c => c == '!'));
            Assert.True(Play.Shown("sound: InCorrect1"));

            // Tapping the last tile takes its letter back, leaving that cell blank.
            Assert.True(Game.TapTile(answer.Length - 1));
            Play.Wait(1f);
            Assert.Equal(answer.Substring(0, answer.Length - 1) + "_", Game.Word());
            Play.Fill();
            Play.Until(() => Play.Word == 1);
            Assert.Equal("1", CrosswordGrid.comp.WordAmountText.text);
            // One word solved leaves 9 of the 10 needed for the next level.
            Assert.Equal("9", CrosswordGrid.comp.NextLevelAmountText.text);
            Play.Wait(2f);
            Assert.Equal(CrosswordGrid.comp.goData.GetWordClue(1).Clue, Game.Text("ClueText"));

            Play.Solve();
            Assert.Equal(2, Play.Word);
            // Read before the relaunch; both must come back unchanged.
            string tray = Game.Tray(), word = Game.Word();
            play.Relaunch();
            Play.Until(() => CrosswordGrid.comp.DoingBigScroll == 0);
            Assert.Equal(2, Play.Word);
            Assert.Equal(tray, Game.Tray());
            Assert.Equal(word, Game.Word());
        }
    
        [Fact]
        public void AfterTheLastWordTapsDoNothing()
        {
            var play = new Play().Launch();
            int total = CrosswordGrid.comp.goData.TotalWordClues;
            play.StartAt(total - 1);
            Play.Solve();
            Play.Until(() => Game.Popup() == "MountainPopup");
            Play.Tap("MountainCloseButton");
            // After index total - 1 is solved and the pop-up closed, the current word equals
            // total, past the last clue.
            Play.Until(() => Play.Word == total);
            string word = Game.Word(), tray = Game.Tray();
            Play.Tap("Letter" + tray.IndexOf(tray.First(char.IsUpper)));
            Play.Tap("PlaceALetterButton");
            Play.Wait(1f);
            Assert.Equal(word, Game.Word());
            Assert.Equal(tray, Game.Tray());
            // Neither a letter tap nor the place-a-letter button changes word, tray or the
            // starting 3 hints.
            Assert.Equal(3, Play.Hints);
        }
    }
}
