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
            Assert.Equal(1, Play.Hints);
            Assert.Equal(answer[0], Game.Word()[0]);
            Assert.Equal(answer.Length, Game.Tray().Count(c => c != '.'));
            Assert.False(Game.TapTile(0));

            play.Relaunch();
            Play.Wait(1f);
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
            Assert.Equal(answer.Substring(0, 2), Game.Word().Replace("_", ""));
        }
    }
}
