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
            play.StartAt(5);
            // Two minutes of game time pass first, and the alert is awaited only after the solve
            // that follows.
            Play.Wait(120f);
            int hints = Play.Hints;
            Play.Solve();
            Play.Until(() => Device.overlays.ContainsKey("alert"));
            Assert.True(Device.Press("OK!"));
            Play.Until(() => Play.Hints == hints + 1);
            // 700 s is longer than the 600 s after which a cancelled alert returns, so no alert
            // here shows that an accepted one is not asked again.
            Play.Wait(700f);
            Play.Solve();
            Assert.False(Device.overlays.ContainsKey("alert"));

            // Losing focus schedules exactly one notification, and regaining focus clears it.
            Engine.SetFocus(false);
            Assert.Single(EtceteraAndroid.scheduled);
            Engine.SetFocus(true);
            Assert.Empty(EtceteraAndroid.scheduled);
        }

        [Fact]
        public void RatePromptCancelAsksAgainLater()
        {
            var play = new Play().Launch();
            play.StartAt(5);
            Play.Wait(120f);
            Play.Solve();
            Play.Until(() => Device.overlays.ContainsKey("alert"));
            Assert.True(Device.Press("Cancel"));
            // A solve right after cancelling raises no alert, but one after 600 s does; the hint
            // count stays at the starting 3.
            Play.Solve();
            Assert.False(Device.overlays.ContainsKey("alert"));
            Play.Wait(600f);
            Play.Solve();
            Assert.True(Device.overlays.ContainsKey("alert"));
            Assert.Equal(3, Play.Hints);
        }

        [Fact]
        public void BannersAlternateAndHideUnderPopUps()
        {
            new Play().Launch();
            Play.Wait(2f);
            // The banner is removed while settings is open, and each 30 s wait brings the other
            // provider.
            Assert.Equal("AdMob smartBanner banner, TopCenter", Device.overlays["banner"]);
            Play.Tap("SettingsButton");
            Play.Wait(1f);
            Assert.False(Device.overlays.ContainsKey("banner"));
            Play.Tap("SettingsCloseButton");
            Play.Wait(30f);
            Assert.Equal("Amazon banner, top", Device.overlays["banner"]);
            Play.Wait(30f);
            Assert.StartsWith("AdMob", Device.overlays["banner"]);
        }

        [Fact]
        public void AnalyticsGetTheUserAndEventsAndTapjoyPlacementsLoad()
        {
            var placements = new System.Collections.Generic.List<string>();
            new Play().Launch();
            // Subscribed after launch, so only placements reported during the waits below are
            // caught.
            TapjoyAssistant.onPlacementAvailable += placements.Add;
            Play.Wait(2f);
            Assert.Equal(SystemInfo.deviceUniqueIdentifier, FlurryAnalytics.userId);
            Play.Tap("HintsButton");
            // The event says Current Word=1 while clue index 0 is on screen.
            Assert.Contains("FE_HINTS_HUD_CLICKED {playerID=" + FlurryAnalytics.userId + ", Current Word=1, Hints owned=3}", FlurryAnalytics.events);
            Assert.Contains(Facebook.Unity.FB.appEvents, e => e.StartsWith("FE_HINTS_HUD_CLICKED"));
            Play.Wait(10f);
            Assert.Contains("App Launch", placements);
        }
    }
}
