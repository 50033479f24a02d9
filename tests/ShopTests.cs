/*
 * Tests the shop from the title screen. StoreTest, shared with the premium tests, starts a new
 * Host for each Open and waits after every click so menus finish moving. ShopTests writes the
 * prefs file first to set the coin balance and any extra keys. Rows are clicked by a one-based
 * index among the Row(Clone) siblings, and results are read from BankManager, billing, PlayerPrefs
 * and the scene.
 */
using System.IO;
using System.Linq;
using Example;
using UnityEngine;
using Xunit;

namespace Tests
{
	/// <summary>Base of the shop's tests: a click waits half a second after it; Open goes to the store.</summary>
	public abstract class StoreTest : PrefsTests
	{
		/// <summary>
		/// BankManager's balance is compared in places with Unibiller's, to see that both stay in
		/// step.
		/// </summary>
		protected static decimal Balance => GlobalGameObject.GGO<BankManager>.Instance.Balance;

		protected void Click(string path)
		{
			// The test fails at once when the path finds nothing to click.
			Assert.True(_Host.Click(path));
			_Host.Wait(0.5f);
		}

		/// <summary>A new start, then the title's Shop and the tab, if any.</summary>
		protected void Open(string tab)
		{
			// Open always begins a new Host, so prefs written before it are read on that start.
			_Host = new Host();
			_Host.Wait(5f);
			Click("Menus/Title(Clone)/Shop");
			if (tab != null) Click("Menus/Store(Clone)/" + tab);
		}
	}

	/// <summary>The shop through the title and the store as the example builds them: costumes, powers, levels, not enough coins, badges.</summary>
	public class ShopTests : StoreTest
	{
		void Open(string tab, int balance, string prefs = "")
		{
			// Extra prefs follow the balance line, each as a tab-separated key and value ending in
			// a newline.
			File.WriteAllText(_Prefs, "TutorialEnabled\t0\nUnibill.Orbs\t" + balance + "\n" + prefs);
			Open(tab);
		}

		[Fact]
		public void ACostumeBoughtIsDebitedSavedAndWornAndAnOwnedOneIsEquippedWithoutASecondDebit()
		{
			Open("Costumes", 30000);
			Click("Costumes(Clone)/Content/Row(Clone)[2]/Buy");
			// Row 2 costs 20000: 30000 becomes 10000 on both the bank and billing balances.
			Assert.Equal(10000m, Balance);
			Assert.Equal(10000m, Unibiller.GetCurrencyBalance("Orbs"));
			Assert.Equal(1, PlayerPrefs.GetInt("GoldenSkin"));
			Assert.Equal("GoldenSkin", PlayerPrefs.GetString("Skin"));
			// The costume worn is the only child of the leaf's BatParent.
			Transform bat = GameObject.Find("Leaf").GetComponent<LeafCostume>().BatParent;
			Assert.Equal(1, bat.childCount);
			Assert.Equal("GoldenSkin(Clone)", bat.GetChild(0).name);

			// Equipping owned rows switches Skin without a debit; the balance stays 10000.
			Click("Costumes(Clone)/Content/Row(Clone)[1]/Equip");
			Assert.Equal("DefaultSkin", PlayerPrefs.GetString("Skin"));
			Click("Costumes(Clone)/Content/Row(Clone)[2]/Equip");
			Assert.Equal("GoldenSkin", PlayerPrefs.GetString("Skin"));
			Assert.Equal("GoldenSkin(Clone)", bat.GetChild(0).name);
			Assert.Equal(10000m, Balance);
			Assert.Equal(0, Engine.Errors);
		}

		[Fact]
		public void APowerBoughtIsSavedActiveAndRevealedOnlyOnceTheStoreClosesBackToTheTitle()
		{
			Open("Powers", 30000);
			Click("Powers(Clone)/Content/Row(Clone)[3]/Buy");
			// The row 3 power costs 10000: 30000 becomes 20000.
			Assert.Equal(20000m, Balance);
			Assert.Equal(1, PlayerPrefs.GetInt("FireBatPowerUnlocked"));
			Assert.Equal("LeafFire", PlayerPrefs.GetString("ActivePower"));
			FireBatPowerUnlocked fire = GlobalGameObject.GGO<FireBatPowerUnlocked>.Instance;
			Assert.True(fire.NewUnlock);

			// Closing only the powers list does not reveal the power, even after four seconds.
			Click("Powers(Clone)/Back");
			_Host.Wait(4f);
			Assert.Null(GameObject.Find("RevealLeaf"));
			Click("Store(Clone)/Back");
			// The background fades in with no jump and is at full alpha when it settles.
			tk2dSprite bg = UnityEngine.Object.FindObjectsOfType<SetPower>().Single(p => p.Type == SetPower.PowerType.Fire).RevealExplode.BG;
			float alpha = bg.color.a, step = 0f;
			// Over 300 frames the largest rise in alpha between frames is kept; it must stay under
			// 0.1, and the alpha must end at exactly 1.
			for (int i = 0; i < 300; i++)
			{
				_Host.Wait(Host.FrameTime);
				step = Mathf.Max(step, bg.color.a - alpha);
				alpha = bg.color.a;
			}
			Assert.True(step < 0.1f, "alpha step " + step);
			Assert.Equal(1f, alpha);
			Assert.NotNull(GameObject.Find("RevealLeaf"));
			// The reveal is gone within nine more seconds, and NewUnlock is cleared.
			_Host.Wait(9f);
			Assert.Null(GameObject.Find("RevealLeaf"));
			Assert.False(fire.NewUnlock);
			Assert.Equal(0, Engine.Errors);
		}

		[Fact]
		public void ALevelBoughtIsDebitedSavedAndLoaded()
		{
			Open("Levels", 30000);
			// Row 2 of the levels is Dune, at 10000; the two-second wait covers the level load.
			Click("Levels(Clone)/Content/Row(Clone)[2]/Buy");
			_Host.Wait(2f);
			Assert.Equal("Dune", Application.loadedLevelName);
			Assert.Equal("Dune", PlayerPrefs.GetString("LastLoadedLevel"));
			Assert.Equal(1, PlayerPrefs.GetInt("Dune"));
			Assert.Equal(20000m, Balance);
			Assert.Equal(0, Engine.Errors);
		}

		[Fact]
		public void TheScoreScreensLevelButtonOpensTheLevelListWhereALevelChosenLoads()
		{
			File.WriteAllText(_Prefs, "TutorialEnabled\t0\nUnibill.Orbs\t30000\n");
			Launch();
			EndAt(50);
			// The score screen's Level button opens the same list the store uses.
			Click("Menus/Scoreboard(Clone)/Level");
			Click("Levels(Clone)/Content/Row(Clone)[2]/Buy");
			_Host.Wait(2f);
			Assert.Equal("Dune", Application.loadedLevelName);
			Assert.Equal(0, Engine.Errors);
		}

		/// <summary>The dearest costume costs 30,000: the shortfall picks the pack, and its buy goes to billing, unpaid.</summary>
		[Theory]
		[InlineData(10000, "20,000", "0.99 USD")]
		[InlineData(9999, "50,000", "1.99 USD")]
		public void ABuyShortOfCoinsDebitsNothingAndOffersTheSmallestPackThatCoversIt(int balance, string pack, string price)
		{
			Open("Costumes", balance);
			// Row 14 is that costume. A balance of 10000 is 20000 short, which the 20,000 pack
			// covers; 9999 is 20001 short, which needs the 50,000 pack.
			Click("Costumes(Clone)/Content/Row(Clone)[14]/Buy");
			Assert.Equal(balance, Balance);
			Assert.Equal(0, PlayerPrefs.GetInt("DemonSkin"));
			string log = Log;
			Assert.Contains("[Common/Menus/NotEnoughCoins(Clone)/Needed] " + pack, log);
			Assert.Contains("[Common/Menus/NotEnoughCoins(Clone)/NeededPrice] " + price, log);
			Assert.Contains("[Common/Menus/NotEnoughCoins(Clone)/BestPrice] 2.99 USD", log);

			// Buying the offered pack goes to billing, which logs not paid and shows the failure
			// popup; the balance is unchanged.
			Click("NotEnoughCoins(Clone)/Buy");
			Assert.Contains("failed: not paid", Log);
			Assert.NotNull(GameObject.Find("PurchaseFailed(Clone)"));
			Assert.Equal(balance, Balance);
			Assert.Equal(0, Engine.Errors);
		}

		[Fact]
		public void TheBadgesShowOnAFreshStartEachGoesOnceItsTabIsOpenedAndTheShopsOnceAllAre()
		{
			// A null tab stays on the store page, with a balance of 0.
			Open(null, 0);
			GameObject shop = UnityEngine.Object.FindObjectOfType<NewTagStore>().gameObject;
			GameObject[] tabs =
			{
				UnityEngine.Object.FindObjectOfType<NewTagCostumes>().gameObject, UnityEngine.Object.FindObjectOfType<NewTagPowers>().gameObject,
				UnityEngine.Object.FindObjectOfType<NewTagLevels>().gameObject, UnityEngine.Object.FindObjectOfType<NewTagPremium>().gameObject,
			};
			string[] names = { "Costumes", "Powers", "Levels", "Premium" };
			for (int i = 0; i < tabs.Length; i++)
			{
				Assert.True(shop.activeSelf);
				// Before the i-th tab is opened, its badge and all later ones still show, as does
				// the store's.
				Assert.All(tabs.Skip(i), t => Assert.True(t.activeSelf));
				Click("Store(Clone)/" + names[i]);
				Click(names[i] + "(Clone)/Back");
				Assert.False(tabs[i].activeSelf);
			}
			// The store badge goes only after all four tabs have been opened.
			Assert.False(shop.activeSelf);
			Assert.Equal(0, Engine.Errors);
		}

		[Fact]
		public void ABadgeStaysWhileItsListHasGrownSinceItWasViewed()
		{
			// Viewed_Costumes at 13 is below the at least 14 rows the costume list now has, so
			// that badge and the store's show; Powers' count hides its badge.
			Open(null, 0, "Viewed_Costumes\t13\nViewed_Powers\t5\nViewed_Levels\t4\nViewed_Premium\t6\n");
			Assert.NotNull(UnityEngine.Object.FindObjectOfType<NewTagStore>());
			Assert.NotNull(UnityEngine.Object.FindObjectOfType<NewTagCostumes>());
			Assert.Null(UnityEngine.Object.FindObjectOfType<NewTagPowers>());
			Click("Store(Clone)/Costumes");
			// Opening the costumes clears its badge, and with it the store's.
			Assert.Null(UnityEngine.Object.FindObjectOfType<NewTagCostumes>());
			Assert.Null(UnityEngine.Object.FindObjectOfType<NewTagStore>());
		}
	}
}
