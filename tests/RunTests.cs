/*
 * Plays runs through the Host from PrefsTests and checks the results in the log, PlayerPrefs and
 * the scene. Launch starts a run, EndAt ends it at a given distance and Retry starts the next.
 * Assertions read the lines the game logs, each headed by the scene path of the text that changed.
 * Some tests seed the prefs file before Launch so they begin from a given level or login time.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using StringLeakTest;
using Example;
using UnityEngine;
using Xunit;

namespace Tests
{
	/// <summary>A played run through Common as the example builds it: launch, steering, distance, the end, the score screen, pause, retry, XP, signs and messages.</summary>
	public class RunTests : PrefsTests
	{
		Transform Leaf => Game.Leaf.transform;

		[Fact]
		public void ATapOnTheTitleLaunchesTheLeafAndTheRunSaysGoThenItsFinalDistance()
		{
			Launch();
			float x = Leaf.position.x;
			_Host.Wait(0.5f);
			// After half a second the leaf has moved more than one world unit forward.
			Assert.True(Leaf.position.x > x + 1f);
			Assert.Contains("[Common/Main Camera/Messages/Message] Go!", Log);
			Assert.Contains("GA event: StartFlying", Log);
			EndAt(123);
			_Host.Wait(3f);
			Assert.Contains("[Common/Main Camera/Messages/Message] Final Distance: 123", Log);
			Assert.Equal(0, Engine.Errors);
		}

		[Fact]
		public void DraggingUpTurnsTheLeafUpDraggingDownTurnsItDownAndATapFlaps()
		{
			Launch();
			// Rotation is zeroed so the drag alone sets the angle.
			Leaf.rotation = Quaternion.identity;
			_Host.Press();
			// Dragging up turns the leaf to between 20 and 90 degrees; dragging down to y 300
			// gives 270 to 345, that is -90 to -15, as euler angles wrap.
			_Host.Move(320f, 800f);
			_Host.Wait(0.3f);
			float up = Leaf.eulerAngles.z;
			Assert.InRange(up, 20f, 90f);
			_Host.Move(320f, 300f);
			_Host.Wait(0.3f);
			Assert.InRange(Leaf.eulerAngles.z, 270f, 345f);
			_Host.Release();

			Leaf leaf = Leaf.GetComponent<Leaf>();
			_Host.Wait(1f);
			float speed = leaf.Speed;
			// The tap adds more than 0.5 to the speed at once, with no wait after it.
			_Host.Tap();
			Assert.True(leaf.Speed > speed + 0.5f);
		}

		[Fact]
		public void TheDistanceTextCountsUpAndAFallEndsTheRunWithTheDistanceReached()
		{
			Launch();
			_Host.Wait(1f);
			// Collects every number the HUD distance text logged, dropping the trailing M. It
			// needs more than ten of them, in non-decreasing order.
			int[] shown = Log.Split('\n').Where(l => l.StartsWith("[Common/Main Camera/HUD/Distance] "))
				.Select(l => int.Parse(l.Split(' ').Last().TrimEnd('M', '\r'))).ToArray();
			Assert.True(shown.Length > 10);
			Assert.Equal(shown.OrderBy(d => d), shown);
			Game.RunData ended = default;
			// The handler on the static EndRun event captures the RunData the run ends with.
			Game.EndRun += d => ended = d;
			EndAt(345);
			Assert.Equal(345, ended.Distance);
			Assert.Null(GameObject.Find("HUD"));
		}

		[Fact]
		public void TheScoreScreenShowsTheRunAndSavesTheLevelBestOnlyWhenGreater()
		{
			Launch();
			EndAt(300);
			// A first run of 300 sets the level best, today's best and the saved record.
			Assert.Contains("[Common/Menus/Scoreboard(Clone)/Best] Best 300M", Log);
			Assert.Contains("[Common/Menus/Scoreboard(Clone)/Current] 300M", Log);
			Assert.Contains("[Common/Menus/Scoreboard(Clone)/DailyBest] Today's best 300M", Log);
			Assert.Equal(300, PlayerPrefs.GetInt("DistanceRecord"));
			Assert.True(GameObject.Find("Best").GetComponent<RainbowText>().enabled);
			Color first = GameObject.Find("Best").GetComponent<TMPro.TextMeshPro>().color;
			// The rainbow effect changes the colour within 0.01 seconds.
			_Host.Wait(0.01f);
			Assert.NotEqual(first, GameObject.Find("Best").GetComponent<TMPro.TextMeshPro>().color);

			Retry();
			// A lower run of 100 keeps both records at 300 and turns the rainbow off.
			EndAt(100);
			Assert.Equal(300, PlayerPrefs.GetInt("DistanceRecord"));
			Assert.Equal(300, PlayerPrefs.GetInt("DailyDistanceRecord"));
			Assert.Contains("[Common/Menus/Scoreboard(Clone)/Current] 100M", Log);
			Assert.False(GameObject.Find("Best").GetComponent<RainbowText>().enabled);
		}

		[Fact]
		public void AMilestonePaysOnceAndTheLoginBonusOnlyWhenNoMilestonePays()
		{
			File.WriteAllText(_Prefs, "TutorialEnabled\t0\nloginTime\t1\n");
			Launch();
			// The run to 600 pays the 500M milestone (0 to 500) and leaves loginTime untouched, so
			// the login bonus waits.
			EndAt(600);
			Assert.Contains("[Common/Menus/CoinPopup(Clone)/Panel/Message] 500M distance bonus!", Log);
			Assert.Equal(500, PlayerPrefs.GetInt("Unibill.Orbs"));
			Assert.Equal("1", PlayerPrefs.GetString("loginTime"));

			Assert.True(_Host.Click("Menus/CoinPopup(Clone)/Panel/Close"));
			Retry();
			// The milestone is already paid, so the daily bonus adds 200 (500 to 700). The third
			// run pays neither.
			EndAt(600);
			Assert.Contains("Welcome back! Daily bonus", Log);
			Assert.Equal(700, PlayerPrefs.GetInt("Unibill.Orbs"));

			Assert.True(_Host.Click("Menus/CoinPopup(Clone)/Panel/Close"));
			Retry();
			EndAt(600);
			Assert.Equal(700, PlayerPrefs.GetInt("Unibill.Orbs"));
		}

		[Fact]
		public void TheDistanceTextsDecimalFormKeepsTheMinusOfASmallValueAndCarriesAFractionThatRoundsUp()
		{
			// Formats through the StringBuilder Concat extension. -0.5 keeps its minus even though
			// its whole part is 0, and 1.996 at two decimals carries the rounding into the whole
			// part as 2.00.
			static string Text(float value, uint decimals) => new StringBuilder().Concat(value, decimals).ToString();
			Assert.Equal("-0.5", Text(-0.5f, 1));
			Assert.Equal("2.00", Text(1.996f, 2));
			Assert.Equal("-2.00", Text(-1.996f, 2));
			Assert.Equal("1.25", Text(1.25f, 2));
		}

		[Fact]
		public void PauseStopsTheLeafUntilResumeAndRetryStartsANewRun()
		{
			Launch();
			Assert.True(_Host.Click("HUD/Pause"));
			Vector3 paused = Leaf.position;
			_Host.Wait(1f);
			// While paused, a full second passes with the leaf not moving at all.
			Assert.Equal(paused, Leaf.position);
			Assert.True(_Host.Click("Menus/Pause(Clone)/Resume"));
			_Host.Wait(0.5f);
			Assert.NotEqual(paused, Leaf.position);

			EndAt(50);
			Retry();
			// One StartFlying event per run: two here, so Retry began a fresh run.
			Assert.Equal(2, Log.Split("GA event: StartFlying").Length - 1);
		}

		[Fact]
		public void EachRunAddsItsDistanceToTheSavedLevelAndTheBarShowsTheRise()
		{
			Launch();
			EndAt(100);
			// 100 metres raise the level from 0 to 0.5; a second run of 150 takes it past 1, and
			// the bar shows level 2.
			Assert.Equal(0.5f, PlayerPrefs.GetFloat("CurrentLevel"), 3);
			Retry();
			EndAt(150);
			_Host.Wait(2f);
			Assert.True(PlayerPrefs.GetFloat("CurrentLevel") > 1f);
			Assert.Contains("[Common/Main Camera/XPBar/Level] 2", Log);

			_Host.Quit();
			// A new Host after Quit reads the saved level back into XPCalc.
			new Host().Wait(5f);
			Assert.True(GlobalGameObject.GGO<XPCalc>.Instance.CurrentLevel > 1f);
		}

		[Fact]
		public void AFirstRunOf0MetresLeavesTheLevelAt0()
		{
			Launch();
			Game.RunData ended = default;
			Game.EndRun += d => ended = d;
			EndAt(0);
			Assert.Equal(0, ended.Distance);
			// A 0-metre run leaves the level at exactly 0.
			Assert.Equal(0f, PlayerPrefs.GetFloat("CurrentLevel"));
		}

		[Fact]
		public void ALevelRiseUnlocksThePowersWhoseRequiredLevelItReaches()
		{
			// Starting at 2.99, a 100-metre run lifts the level past 3: Ghost unlocks, FireBat
			// does not.
			File.WriteAllText(_Prefs, "TutorialEnabled\t0\nCurrentLevel\t2.99\n");
			Launch();
			EndAt(100);
			Assert.Equal(1, PlayerPrefs.GetInt("GhostPowerUnlocked"));
			Assert.Equal(0, PlayerPrefs.GetInt("FireBatPowerUnlocked"));
		}

		[Fact]
		public void TheNextRunAndTheNextStartPutTheFirstSignWhereTheBestRunEnded()
		{
			Launch();
			EndAt(200);
			Retry();
			// The best run of 200 puts the first sign 20 units past StartX, ten metres per unit as
			// for the distance. This holds after Retry and after a new Launch.
			TheFirstSignIsAt(Game.StartX + 20f);
			Launch();
			TheFirstSignIsAt(Game.StartX + 20f);
		}

		static void TheFirstSignIsAt(float x)
		{
			tk2dTextMesh sign = UnityEngine.Object.FindObjectsOfType<tk2dTextMesh>().First(t => t.text == "1st");
			// The position is compared to one decimal place.
			Assert.Equal(x, sign.transform.position.x, 1);
		}
	}
}
