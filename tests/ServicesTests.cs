using Host;
using Prime31;
using StandIns;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class ServicesTests
    {
        [Fact]
        public void RatePromptOkGivesAHintOnceAndAFocusLossLeavesAReminder()
        {
            var play = new Play().Launch();
            Play.Quit();
            play.EditSave("CurrentWord", 5);
            play.Launch();
            Play.Wait(120f);
            int hints = Play.Hints;
            Play.Solve();
            Play.Until(() => Device.overlays.ContainsKey("alert"));
            Assert.True(Device.Press("OK!"));
            Play.Until(() => Play.Hints == hints + 1);
            Play.Wait(700f);
            Play.Solve();
            Assert.False(Device.overlays.ContainsKey("alert"));

            Engine.SetFocus(false);
            Assert.Single(EtceteraAndroid.scheduled);
            Engine.SetFocus(true);
            Assert.Empty(EtceteraAndroid.scheduled);
        }
    }
}
