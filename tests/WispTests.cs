/*
 * Plays the Forest through Host, placing wisps, coins and the leaf by hand, to check what a run
 * meets: wisp effects on speed and on the run, the five powers, coin counting and banking, bonuses
 * and a key that stays collected. Launch starts a run from the given saved values and freezes the
 * leaf. Hit takes a wisp from the forest's pool, sets its type and holds it still for a few fixed
 * steps. The last test builds a PhysicsCache in an empty host instead.
 */
using System;
using System.IO;
using System.Linq;
using Example;
using UnityEngine;
using Xunit;

namespace Tests
{
	/// <summary>What a run meets, through Common and the Forest as the example builds them: wisps, powers, coins, bonuses and keys.</summary>
	public class WispTests : PrefsTests
	{

		static Leaf Leaf => Game.Leaf.GetComponent<Leaf>();
		static Vector3 LeafAt => Leaf.GetComponentInChildren<CircleCollider2D>().transform.position;
		/// <summary>
		/// This is 0.8 to the right of the leaf's collider: near enough for a close call without a
		/// touch.
		/// </summary>
		static Vector3 Near => LeafAt + new Vector3(0.8f, 0f, 0f);
		static T Find<T>(string name) where T : Component => UnityEngine.Object.FindObjectsOfType<T>().First(c => c.name == name);

		/// <summary>A new start with the saved values given, then the title's Play and a tap; the leaf then holds its speed.</summary>
		void Launch(string prefs = "")
		{
			// Null writes nothing, so the last start's saved values stay, as the key test needs;
			// otherwise the tutorial is turned off ahead of the given values.
			if (prefs != null) File.WriteAllText(_Prefs, "TutorialEnabled\t0\n" + prefs);
			base.Launch();
			Leaf.enabled = false;
		}

		/// <summary>A wisp of the type from the forest's pool, held still at the leaf (or where given) for a few fixed steps.</summary>
		Wisp Hit(Wisp.WispType type, Vector3? at = null)
		{
			Wisp wisp = Find<PowerupSpawner>("GreenWisps").GetWisp().GetComponent<Wisp>();
			wisp.ChangeType(type);
			// With its pattern off the wisp stays where it is put.
			wisp.GetComponent<WispPatterns>().enabled = false;
			wisp.transform.position = at ?? LeafAt;
			// 0.05 s gives the physics a few fixed steps to register the touch.
			_Host.Wait(0.05f);
			return wisp;
		}

		void Greens(int count)
		{
			for (int i = 0; i < count; i++) Hit(Wisp.WispType.Green);
		}

		[Fact]
		public void GreenWispsSpeedTheLeafUpRedOnesSlowItToOneAtLeastABlackOneEndsTheRun()
		{
			Launch();
			Leaf.enabled = true;
			_Host.Wait(2f);
			Assert.Contains(UnityEngine.Object.FindObjectsOfType<Wisp>(), w => w.enabled && w.transform.position.x > LeafAt.x);
			Leaf.enabled = false;

			float speed = Leaf.Speed;
			Wisp green = Hit(Wisp.WispType.Green);
			Assert.Equal(speed + 2f, Leaf.Speed, 3);
			Assert.False(green.gameObject.activeSelf);
			Assert.True(GameObject.Find("CollectWisp").activeSelf);
			// From a set speed of 4.5, the red hit leaves exactly 1.
			Leaf.Speed = 4.5f;
			Hit(Wisp.WispType.Red);
			Assert.Equal(1f, Leaf.Speed, 3);
			Assert.Null(GameObject.Find("CollectWisp"));

			Wisp.WispType close = default;
			Leaf.OnCloseCall += w => close = w.Type;
			// At Near the black wisp only raises OnCloseCall; it stays active and the run goes on
			// until one actually touches.
			Wisp near = Hit(Wisp.WispType.Black, Near);
			Assert.Equal(Wisp.WispType.Black, close);
			Assert.True(near.gameObject.activeSelf);
			Assert.True(Game.RunStarted);
			Hit(Wisp.WispType.Black);
			Assert.False(Game.RunStarted);
			Assert.Equal(0, Engine.Errors);
		}

		[Theory]
		[InlineData("LeafMoonpower")]
		[InlineData("LeafFire")]
		[InlineData("LeafLightning")]
		[InlineData("LeafGhost")]
		[InlineData("LeafEcho")]
		public void FiveGreensInARowStartTheEquippedPowerAndItActsOnTheWisps(string power)
		{
			// Every power unlocked: the title's picker then keeps the saved one rather than the first.
			Launch("ActivePower\t" + power + "\n" + string.Concat(Enum.GetValues<SetPower.PowerType>()
				.Select(t => PowerUnlocked.TypeUnlocked(t).Name + "\t1\n")));
			Assert.Equal(power, PlayerPrefs.GetString("ActivePower"));
			var lp = (LeafPower)Leaf.GetComponent(Type.GetType(power + ", Game"));
			Transform bug = GameObject.Find("Bugs").transform.GetChild(0);
			Assert.Equal(Vector3.zero, bug.position);
			bool on = false;
			lp.OnPowerStart += () => on = true;
			lp.OnPowerEnd += () => on = false;
			// The red wisp breaks the streak, so four more greens start nothing and only the fifth
			// green in a row does.
			Greens(4);
			Hit(Wisp.WispType.Red);
			Greens(4);
			Assert.False(on);
			Greens(1);
			Assert.True(on);

			float speed = Leaf.Speed;
			switch (power)
			{
				case "LeafMoonpower":
					// Moonpower takes the first red without slowing and ends; the next red then
					// costs 4 speed.
					Hit(Wisp.WispType.Red);
					Assert.Equal(speed, Leaf.Speed);
					Assert.False(on);
					Hit(Wisp.WispType.Red);
					Assert.Equal(speed - 4f, Leaf.Speed, 3);
					break;
				case "LeafFire":
					Hit(Wisp.WispType.Black);
					Assert.True(Game.RunStarted);
					Assert.True(GameObject.Find("Explosion/One").activeSelf);
					_Host.Wait(2f);
					Assert.False(on);
					break;
				case "LeafLightning":
					Assert.True(bug.gameObject.activeSelf);
					_Host.Wait(0.5f);
					// A red wisp 0.35 from the active bug is removed before it can slow the leaf.
					Wisp struck = Hit(Wisp.WispType.Red, bug.transform.position + new Vector3(0.35f, 0f, 0f));
					Assert.False(struck.gameObject.activeSelf);
					Assert.Equal(speed, Leaf.Speed);
					_Host.Wait(2.5f);
					Assert.False(bug.gameObject.activeSelf);
					break;
				case "LeafGhost":
					Assert.Equal(LayerMask.NameToLayer("GhostLeaf"), Leaf.GetComponentInChildren<CircleCollider2D>().gameObject.layer);
					Wisp passed = Hit(Wisp.WispType.Black);
					Assert.True(passed.gameObject.activeSelf);
					Assert.True(Game.RunStarted);
					// A run ended while the ghost is on leaves the leaf on the dead layer.
					Assert.True(on);
					// Dropping the leaf to -3.5 ends the run while the ghost is still on.
					Leaf.transform.position = new Vector3(Leaf.transform.position.x, -3.5f, 0f);
					_Host.Wait(0.1f);
					Assert.Equal(LayerMask.NameToLayer("LeafDead"), Leaf.GetComponentInChildren<CircleCollider2D>().gameObject.layer);
					break;
				case "LeafEcho":
					_Host.Wait(1f);
					// The echo with the largest x scale is picked, and a red wisp 0.3 along its
					// right axis turns green.
					Echo echo = UnityEngine.Object.FindObjectsOfType<Echo>().OrderBy(e => -e.transform.localScale.x).First();
					Wisp converted = Hit(Wisp.WispType.Red, echo.transform.position + echo.transform.right * 0.3f);
					Assert.Equal(Wisp.WispType.Green, converted.Type);
					break;
			}
			Assert.Equal(0, Engine.Errors);
		}

		[Fact]
		public void CoinsTouchedCountUpInTheCoinTextAndAreBankedAtTheEndTwiceOverWithTheDoubler()
		{
			foreach (int doubler in new[] { 0, 1 })
			{
				Launch("Doubler\t" + doubler + "\n");
				Assert.Equal(doubler == 1, GameObject.Find("CoinDoubler") != null);
				Leaf.enabled = true;
				_Host.Wait(2f);
				Assert.Contains(UnityEngine.Object.FindObjectsOfType<SinCurrency>(), c => c.transform.position.x > LeafAt.x);
				Leaf.enabled = false;
				_Host.Wait(Host.FrameTime);
				decimal before = GlobalGameObject.GGO<BankManager>.Instance.Balance;
				GameObject coin = GlobalGameObject.GGO<CurrencyManager>.Instance.GetCoin(1);
				coin.GetComponent<SinCurrency>().Spawn(LeafAt);
				_Host.Wait(0.05f);
				Assert.False(coin.activeSelf);
				// Each coin counts 5, or 10 with Doubler saved as 1, on top of the balance read
				// before.
				Assert.Contains("[Common/Main Camera/CoinCount] " + (before + 5 * (1 + doubler)), Log);
				// Ending the run banks the coins, so the saved Orbs balance must then match the
				// text.
				Leaf.transform.position = new Vector3(Leaf.transform.position.x, -3.5f, 0f);
				_Host.Wait(0.1f);
				Assert.Equal(before + 5 * (1 + doubler), Unibiller.GetCurrencyBalance("Orbs"));
			}
		}

		[Fact]
		public void ACloseCallPaysItsBonusOnceARunAndAShortShieldPaysItsOwn()
		{
			Launch("ActivePower\tLeafMoonpower\n");
			decimal start = Unibiller.GetCurrencyBalance("Orbs");
			Hit(Wisp.WispType.Red, Near);
			_Host.Wait(0.5f);
			// A close call pays 10, and a second one in the same run pays nothing.
			Assert.Equal(start + 10, Unibiller.GetCurrencyBalance("Orbs"));
			Assert.True(Find<BonusText>("BonusText(Clone)").gameObject.activeSelf);
			Assert.Contains("[Common/Main Camera/CoinCount] " + (start + 10), Log);
			Hit(Wisp.WispType.Red, Near);
			_Host.Wait(0.5f);
			Assert.Equal(start + 10, Unibiller.GetCurrencyBalance("Orbs"));

			Greens(5);
			Hit(Wisp.WispType.Red);
			// Five greens and then a red: the red ends the shield early, and a total of 35 means
			// that paid 25.
			Assert.Equal(start + 35, Unibiller.GetCurrencyBalance("Orbs"));

			// Under the shield a red wisp touched is not hit, so its close call just before still pays.
			Launch("ActivePower\tLeafMoonpower\n");
			start = Unibiller.GetCurrencyBalance("Orbs");
			Greens(5);
			// Held at Near for its steps, the close call counts first; moved onto the leaf, the
			// red then ends the shield, so 10 + 25 are paid.
			Hit(Wisp.WispType.Red, Near).transform.position = LeafAt;
			_Host.Wait(0.5f);
			Assert.Equal(start + 35, Unibiller.GetCurrencyBalance("Orbs"));
		}

		[Fact]
		public void AKeyShowsPastItsDistanceIsCollectedByTheLeafAndStaysCollectedOnTheNextStart()
		{
			Launch();
			Assert.Null(GameObject.Find("KeyForest"));
			Leaf.transform.position = new Vector3(Game.StartX + 31f, 1f, 0f);
			_Host.Wait(0.1f);
			GameObject key = GameObject.Find("KeyForest");
			// Passing 31 units from the start shows the key, which is placed at x 50.
			Assert.Equal(50f, key.transform.position.x, 3);
			Leaf.transform.position = key.transform.position;
			_Host.Wait(0.1f);
			Assert.False(key.activeSelf);
			Assert.Equal(1, PlayerPrefs.GetInt("KeyForest"));
			Assert.Equal(0, Engine.Errors);

			// Launch(null) keeps the saved KeyForest, so at the same place the next start shows no
			// key.
			Launch(null);
			Leaf.transform.position = new Vector3(Game.StartX + 31f, 1f, 0f);
			_Host.Wait(0.1f);
			Assert.Null(GameObject.Find("KeyForest"));
		}

		[Fact]
		public void APhysicsCacheHandsOutEveryColliderItWarmedUpBeforeMakingNewOnesAndKeepsOneHandedOutMeanwhile()
		{
			_Host = new Host();
			GameObject prefab = Engine.Prefab("Pooled");
			prefab.AddComponent<SphereCollider>();
			PhysicsCache cache = null;
			// Six colliders are to be warmed up, and held is taken right after the build, before
			// any time passes.
			Engine.Build(() => cache = Scenes.Add<PhysicsCache>(new GameObject("Cache"), c => { c.ColliderPrefab = prefab; c.PrecacheCount = 6; }));
			GameObject held = cache.GetCollider();
			_Host.Wait(0.1f);
			// None of the six later calls returns the held collider, and seven clones exist in
			// all: the held one plus six.
			for (int i = 0; i < 6; i++) Assert.NotSame(held, cache.GetCollider());
			Assert.Equal(7, UnityEngine.Object.FindObjectsOfType<SphereCollider>().Count(c => c.name == "Pooled(Clone)"));
		}
	}
}
