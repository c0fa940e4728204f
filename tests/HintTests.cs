/*
 * Checks the two hint buttons and the store behind them. PlaceALetterButton fills an answer
 * letter, and DiscardLettersButton leaves only as many tray tiles as the answer has letters. Each
 * costs a hint, and the result survives a relaunch. With no hints left the store popup opens, and
 * a paid purchase restores hints. The second test searches the puzzle for a word where a hint has
 * no free tile to use and must take its letter back from a wrongly placed tile.
 */
using System.Linq;
using Host;
using Xunit;

namespace Tests
{
    public class HintTests
    {
        [Fact]
        public void RevealAndDiscardSpendHintsAndSurviveARestartThenTheStoreOpens()
        {
            var play = new Play().Launch();
            Play.Wait(1f);
            string answer = Play.Answer;
            Play.Tap("PlaceALetterButton");
            Play.Tap("DiscardLettersButton");
            Play.Wait(1f);
            // Two hints were spent, which leaves 1.
            Assert.Equal(1, Play.Hints);
            Assert.Equal(answer[0], Game.Word()[0]);
            Assert.Equal(answer.Length, Game.Tray().Count(c => c != '.'));
            // A revealed letter cannot be tapped off its tile.
            Assert.False(Game.TapTile(0));

            play.Relaunch();
            Play.Wait(1f);
            // Only the revealed first letter survives the relaunch, so an answer TREE shows T___.
            Assert.Equal(answer[0] + new string('_', answer.Length - 1), Game.Word());
            Assert.Equal(answer.Length, Game.Tray().Count(c => c != '.'));
            Assert.Equal(1, Play.Hints);

            Play.Tap("PlaceALetterButton");
            Play.Wait(1f);
            Assert.Equal(answer.Substring(0, 2), Game.Word().Substring(0, 2));
            Assert.Equal(0, PlayerProgress.GetNumHints());
            Play.Tap("PlaceALetterBackButton");
            Play.Wait(1f);
            Assert.Equal("StorePopup", Game.Popup());
            Assert.Equal(0, PlayerProgress.GetNumHints());
            // At zero hints the tap opens the store and changes neither the hint count nor the
            // word.
            Assert.Equal(answer.Substring(0, 2), Game.Word().Replace("_", ""));
            UnityEngine.Purchasing.UnityPurchasing.paysForTests = true;
            Play.Tap("StoreButton2");
            Play.Wait(2f);
            Play.Tap("InfoCloseButton");
            // Until keeps calling Game.Tap until it returns true.
            Play.Until(() => Game.Tap("PlaceALetterButton"));
            Assert.Equal(79, PlayerProgress.GetNumHints());
        }
    
        [Fact]
        public void WithNoFreeTileAHintTakesTheLetterBackFromOneWrongTileOnly()
        {
            var play = new Play().Launch();
            GoData goData = CrosswordGrid.comp.goData;
            for (int n = 1; n < goData.TotalWordClues; n++)
            {
                GoWordClue w = goData.GetWordClue(n), prev = goData.GetWordClue(n - 1);
                // shared is the index in w of the tile it shares with the previous word: with w.Y
                // 5 and prev.Y 3 it is 2.
                int shared = w.Down ? w.Y - prev.Y : prev.X - w.X;
                // The shared tile is already filled by the previous word, so only the other
                // indices count as empty.
                var empty = Enumerable.Range(0, w.Word.Length).Where(i => i != shared).ToList();
                // A letter needed twice among the empty tiles, first needed after two other empty tiles.
                int p = empty.Skip(2).Where(i => empty.Count(j => w.Word[j] == w.Word[i]) == 2 && empty.First(j => w.Word[j] == w.Word[i]) == i)
                    .DefaultIfEmpty(-1).First();
                if (p < 0) continue;
                play.StartAt(n);
                char x = w.Word[p];
                // Words whose tray does not hold exactly two copies of x are skipped.
                if (Game.Tray().Count(c => c == x) != 2) continue;
                // Typing fills the empty tiles in order. Both x tiles land on empty[0] and
                // empty[1], which need other letters, then the correct letters fill the tiles up
                // to p, so no x is left free for the hint.
                Assert.True(Game.Type(new string(x, 2) + string.Concat(empty.Skip(2).TakeWhile(i => i < p).Select(i => w.Word[i]))));
                Play.Tap("PlaceALetterButton");
                Play.Wait(1f);
                string word = Game.Word();
                Assert.Equal(x, word[p]);
                Assert.Equal('_', word[empty[0]]);
                // The hint took x back from empty[0] only, and the x on empty[1] stays and can
                // still be tapped off.
                Assert.Equal(x, word[empty[1]]);
                Assert.True(Game.TapTile(empty[1]));
                return;
            }
            // Reached only if the loop found no usable word.
            Assert.Fail("no word of the puzzle has a letter needed twice");
        }
    }
}
