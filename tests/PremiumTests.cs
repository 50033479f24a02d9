/*
 * Exercises the Premium tab through the StoreTest helpers, which start a new Host and wait half a
 * second after each click. Billing refuses every purchase unless a test sets Unibiller.TestPays,
 * so the unpaid and paid paths are checked separately against the BankManager balance and the
 * saved prefs. The constructor writes the prefs file before any Host starts, giving every test
 * 1000 coins and the tutorial off.
 */
using System.IO;
using System.Linq;
using System.Reflection;
using Example;
using UnityEngine;
using Xunit;

namespace Tests
{
	/// <summary>Premium purchases through billing (unpaid unless the test pays), remove ads, and the ads that pay coins.</summary>
	public class PremiumTests : StoreTest
	{
		public PremiumTests()
		{
			File.WriteAllText(_Prefs, "TutorialEnabled\t0\nUnibill.Orbs\t1000\n");
		}

		void Open() => Open("Premium");

		[Fact]
		public void UnpaidPacksAndRemoveAdsCreditNothingAndShowTheFailedPopupAndRestoreShowsTheRestoredOne()
		{
			Open();
			// There are six rows in scene order: row 1 is the free ad, rows 2 to 5 are coin packs
			// and row 6 is the 2.99 doubler.
			Assert.Equal(new[] { "Free", "0.99 USD", "1.99 USD", "2.99 USD", "4.99 USD", "2.99 USD" },
				UnityEngine.Object.FindObjectsOfType<PremiumUIItem>().Select(i => i.GetComponent<CurrencyTextAlign>().Text.text));
			// Each unpaid buy shows the failure popup, which is closed before the next row is
			// tried.
			foreach (int row in new[] { 2, 6 })
			{
				Click("Premium(Clone)/Content/Row(Clone)[" + row + "]/Buy");
				Click("PurchaseFailed(Clone)/Close");
			}
			Assert.Equal(1000m, Balance);
			Assert.Equal(0, PlayerPrefs.GetInt("Doubler"));

			Click("Premium(Clone)/Restore");
			Assert.NotNull(GameObject.Find("Restored(Clone)"));
			Click("Restored(Clone)/Close");
			Click("Premium(Clone)/RemoveAds");
			Assert.NotNull(GameObject.Find("PurchaseFailed(Clone)"));
			// An unpaid RemoveAds leaves both ad objects in place and its pref at 0.
			Assert.NotNull(GameObject.Find("RemoveAds"));
			Assert.NotNull(GameObject.Find("Ads"));
			Assert.Equal(0, PlayerPrefs.GetInt("com.valmerio.aerobatical.removeads"));
			Assert.Equal(0, Engine.Errors);
		}

		[Theory]
		[InlineData(2, 20000)]
		[InlineData(3, 50000)]
		[InlineData(4, 100000)]
		[InlineData(5, 250000)]
		[InlineData(6, 0)]
		public void APaidPackCreditsItsCoinsAndThePaidDoublerDoublesCoins(int row, int coins)
		{
			Open();
			// From here on billing succeeds, so the row's buy completes.
			Unibiller.TestPays = true;
			Click("Premium(Clone)/Content/Row(Clone)[" + row + "]/Buy");
			Assert.Equal(1000m + coins, Balance);
			// Row 6 credits no coins but sets Doubler to 1; every other row leaves it at 0. For
			// example, row 3 gives 1000 + 50000 = 51000.
			Assert.Equal(coins == 0 ? 1 : 0, PlayerPrefs.GetInt("Doubler"));
			Assert.NotNull(GameObject.Find("CoinPopup(Clone)"));
		}

		[Fact]
		public void PaidRemoveAdsIsSavedRemovesTheAdsAndIsKeptAcrossAStartWithThePauseBestShown()
		{
			Open();
			Unibiller.TestPays = true;
			Click("Premium(Clone)/RemoveAds");
			Assert.Equal(1, PlayerPrefs.GetInt("com.valmerio.aerobatical.removeads"));
			Assert.Null(GameObject.Find("RemoveAds"));
			Assert.Null(GameObject.Find("Ads"));

			// The second Open is a new Host that reads the saved prefs, so the ads stay gone after
			// a restart.
			Open();
			Assert.Null(GameObject.Find("Ads"));
			Assert.Null(GameObject.Find("RemoveAds"));
			// The pack buy fails after this restart and leaves 1000, yet remove ads was kept.
			Click("Premium(Clone)/Content/Row(Clone)[2]/Buy");
			Assert.Equal(1000m, Balance);
			Click("PurchaseFailed(Clone)/Close");
			Click("Premium(Clone)/Back");
			Click("Store(Clone)/Back");
			Click("Menus/Title(Clone)/Play");
			_Host.Wait(0.5f);
			_Host.Tap();
			_Host.Wait(5f);
			Click("HUD/Pause");
			// HighScore is found on the pause menu of this ad-free run.
			Assert.NotNull(GameObject.Find("HighScore"));
			Assert.Equal(0, Engine.Errors);
		}

		[Fact]
		public void TheWatchAdRowPlaysAnAdThatPays200WithAThankYouOnceAnAd()
		{
			Open();
			Click("Premium(Clone)/Content/Row(Clone)[1]/Buy");
			// Each play of row 1 adds 200: 1000 becomes 1200, and after the popup closes a second
			// play makes 1400.
			Assert.Equal(1200m, Balance);
			Assert.Contains("[Common/Menus/CoinPopup(Clone)/Panel/Message] Thank you!", Log);
			Click("CoinPopup(Clone)/Panel/Close");
			Click("Premium(Clone)/Content/Row(Clone)[1]/Buy");
			Assert.Equal(1400m, Balance);
			Assert.Equal(0, Engine.Errors);
		}

		[Fact]
		public void TwoTapsOnTheScoreScreensWatchButtonInOneFramePay200OnceWithOneThankYou()
		{
			Launch();
			EndAt(0);
			decimal before = Balance;
			tk2dUIItem watch = UnityEngine.Object.FindObjectOfType<WatchAdsButton>().GetComponent<tk2dUIItem>();
			// Both clicks land in the same frame with no wait between, so only one may pay.
			watch.SimulateClick();
			watch.SimulateClick();
			_Host.Wait(0.5f);
			Assert.Equal(before + 200, Balance);
			// Splitting on the text and subtracting one counts its occurrences; exactly one
			// thank-you is allowed.
			Assert.Equal(1, Log.Split("Thank you!").Length - 1);
			Assert.Equal(0, Engine.Errors);
		}

		[Fact]
		public void AfterARunPastTheAdTimeTheSponsoredPanelCanBeClosedComesBackOnlyPastTheAdTimeAgainAndIsTappedToPlayAnAdAndTheScoreScreensButtonPays200()
		{
			// A launch counts the score screens afresh, as a new process does.
			typeof(WatchAdPopup).GetField("Counter", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, 0);
			// Starting without Open shows the social window, which must be closed; waiting 61
			// seconds passes the ad time before the first run.
			_Host = new Host();
			_Host.Wait(61f);
			Click("SocialWindow/Close");
			Click("Menus/Title(Clone)/Play");
			_Host.Wait(0.5f);
			_Host.Tap();
			_Host.Wait(3f);
			EndAt(0);
			// The watch-ad prompt rests above the score screen until its every-fifth slide-in.
			Assert.Equal(1.5f, GameObject.Find("Scoreboard(Clone)/WatchAd").transform.localPosition.y);
			Click("SponsoredAd/Close");
			Assert.Null(GameObject.Find("SponsoredAd"));
			Retry();
			EndAt(0);
			// Once closed, the panel stays away on the next run until another 60 seconds have
			// passed.
			Assert.Null(GameObject.Find("SponsoredAd"));
			_Host.Wait(60f);
			Retry();
			EndAt(0);
			Click("SponsoredAd/Upsell");
			// Tapping Upsell plays the rewarded ad to its end and removes the panel.
			Assert.Contains("Ads: ad for zone rewardedVideoAndroid played to its end", Log);
			Assert.Null(GameObject.Find("SponsoredAd"));

			decimal before = Balance;
			Click("Scoreboard(Clone)/WatchAd/Watch");
			Assert.Equal(before + 200, Balance);
			Assert.Equal(0, Engine.Errors);
		}
	}
}
