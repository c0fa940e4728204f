using System.Linq;
using Host;
using UnityEngine.Purchasing;
using Xunit;

namespace Tests
{
    public class StoreTests
    {
        [Fact]
        public void StoreListsThePacksADeclinedPurchaseFailsAndAPaidOneAddsHints()
        {
            new Play().Launch();
            Play.Wait(2f);
            Play.Tap("HintsButton");
            Play.Wait(1f);
            Assert.Equal("StorePopup", Game.Popup());
            Assert.Equal("25 HINTS", Game.Text("StoreButton1Amount"));
            Assert.Equal("+ NO MORE ADVERTS", Game.Text("StoreButton1Extra"));
            Assert.Equal(new[] { "$1.99", "$4.99", "$9.99" }, new[] { 1, 2, 3 }.Select(i => Game.Text("StoreButton" + i + "Cost")));

            // With paysForTests still false the purchase fails and the count stays at 3.
            Play.Tap("StoreButton1");
            Play.Wait(2f);
            Assert.Equal("PURCHASE FAILED", Game.Text("InfoText"));
            Assert.Equal(3, Play.Hints);

            Play.Tap("InfoCloseButton");
            Play.Wait(1f);
            UnityPurchasing.paysForTests = true;
            Play.Tap("HintsButton");
            Play.Wait(1f);
            Play.Tap("StoreButton2");
            Play.Wait(2f);
            Assert.Equal("YOU PURCHASED", Game.Text("InfoText"));
            Assert.Equal("80 HINTS", Game.Text("InfoAmountText"));
            // 3 starting hints plus the 80 of pack two make 83.
            Assert.Equal(83, Play.Hints);
            Assert.Single(AppsFlyer.receipts);
            // The $4.99 pack is recorded as a lifetime value of 5.
            Assert.Equal(5, PlayerProgress.GetlifetimeIAPvalue());
            Assert.Contains(FlurryAnalytics.events, e => e.StartsWith("FE_PURCHASE_MADE"));
        }

        [Fact]
        public void APaidFirstPackAlsoStopsAdvertsAndBanners()
        {
            new Play().Launch();
            Play.Wait(2f);
            UnityPurchasing.paysForTests = true;
            Play.Tap("HintsButton");
            Play.Wait(1f);
            Play.Tap("StoreButton1");
            Play.Wait(2f);
            // 3 starting hints plus the 25 of pack one make 28.
            Assert.Equal(28, Play.Hints);
            Assert.Equal(1, PlayerProgress.GetNoAdverts());
            Play.Tap("InfoCloseButton");
            // 61 s spans two 30 s banner turns, yet none shows once adverts are off.
            Play.Wait(61f);
            Assert.False(StandIns.Device.overlays.ContainsKey("banner"));
            Play.Tap("HintsButton");
            Play.Wait(1f);
            // The no-adverts line is dropped from pack one once it is owned.
            Assert.Equal("", Game.Text("StoreButton1Extra"));
        }
    }
}
