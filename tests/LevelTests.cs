/*
 * Plays the levels through the host from a title start with the tutorial off, choosing Forest,
 * ForestHoops, Dune or DuneHoops by a line added to the prefs file. Most tests move the leaf by
 * setting its transform, then wait on the host so that triggers, spawners and timers can react.
 * They check the result through the live objects found in the scene. The helpers build on one
 * another: PassBatch crosses the ruins' start or end trigger, Ahead repeats it until a wanted
 * object lies ahead, and EndsRunAt moves the leaf and checks that the run has ended.
 */
using System.Globalization;
using System.IO;
using System.Linq;
using Example;
using TMPro;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

namespace Tests
{
	/// <summary>Jobs 18, 19 and 21: the levels' ground and hazards, flown from the title with the tutorial done.</summary>
	public class LevelTests : PrefsTests
	{
		/// <summary>
		/// Read again on each use, so it follows whatever object Game.Leaf holds at the time.
		/// </summary>
		Transform Leaf => Game.Leaf.transform;

		/// <summary>A start in the level, then the title's Play and a tap: the run starts.</summary>
		void Launch(string level)
		{
			// The line goes after the base constructor's TutorialEnabled line, and before Launch
			// makes the host.
			File.AppendAllText(_Prefs, "LastLoadedLevel\t" + level + "\n");
			Launch();
		}

		/// <summary>Flies the leaf level at height y for the seconds, or until the run ends.</summary>
		void Fly(float y, float seconds)
		{
			// One 0.1 s wait per tenth, stopping early once the run ends, so a test can fly past
			// the end without waiting on a run that is over.
			for (float t = 0; t < seconds && Game.RunStarted; t += 0.1f)
			{
				Leaf.position = new Vector3(Leaf.position.x, y, 0f);
				// Clears any turn from the last frames, so each step starts level.
				Leaf.rotation = Quaternion.identity;
				_Host.Wait(0.1f);
			}
		}

		/// <summary>Puts the leaf at the point: the run ends there.</summary>
		void EndsRunAt(Vector3 point)
		{
			Leaf.position = point;
			// One 0.1 s wait gives the contact time to register before the check.
			_Host.Wait(0.1f);
			Assert.False(Game.RunStarted);
		}

		/// <summary>Passes the ruins' start trigger at level 0, then the end of the last batch, at a height between the walls and the black columns.</summary>
		void PassBatch(RuinsLayout layout, int level)
		{
			// The start trigger is at the ruins' start at level 0, and the end trigger after that.
			// A height of 7 is used because the summary gives it as clear of the walls and the
			// black columns.
			Leaf.position = new Vector3((level == 0 ? layout.RuinsStart : layout.RuinsEnd).transform.position.x, 7f, 0f);
			_Host.Wait(0.05f);
		}

		static T[] Live<T>() where T : Object => Object.FindObjectsOfType<T>();

		/// <summary>Passes the ruins' batches until a T stands ahead of the leaf, and returns it.</summary>
		T Ahead<T>() where T : Component
		{
			RuinsLayout layout = Live<RuinsLayout>().Single();
			T found = null;
			// Gives up after 60 batches and returns null if no T ever lies ahead.
			for (int level = 0; level < 60 && found == null; level++)
			{
				PassBatch(layout, level);
				found = Live<T>().FirstOrDefault(c => c.transform.position.x > Leaf.position.x);
			}
			return found;
		}

		[Fact]
		public void ForestRuinsArePlacedAheadOfTheLeafAndFlyingIntoOneEndsTheRun()
		{
			Launch("Forest");
			PassBatch(Live<RuinsLayout>().Single(), 0);
			RuinPrefabNode node = Assert.Single(Live<RuinPrefabNode>());
			// The whole ruin starts past the leaf: its centre lies more than half its width beyond
			// it.
			Assert.True(node.transform.position.x > Leaf.position.x + node.Width / 2);
			EndsRunAt(node.GetComponentInChildren<RuinsCollide>().transform.position);
			Assert.Equal(0, Engine.Errors);
		}

		[Fact]
		public void EachPassedBatchPlacesOneAffordableRuinBeyondTheLastWithTwoOut()
		{
			Launch("Forest");
			RuinsLayout layout = Live<RuinsLayout>().Single();
			float last = 0f;
			// last starts at 0, so the first batch only checks that the ruin lies at least
			// breakTime out.
			for (int level = 0; level < 15; level++)
			{
				PassBatch(layout, level);
				RuinPrefabNode[] out_ = Live<RuinPrefabNode>();
				RuinPrefabNode placed = out_.OrderBy(n => n.transform.position.x).Last();
				Assert.True(out_.Length <= 2);
				Assert.True(placed.transform.position.x >= last + layout.breakTime);
				// The curve's value is cut to an int, with a floor of 1. For example, a value of
				// 0.4 gives 0 and allows a score of 1, while 2.7 gives 2.
				Assert.True(placed.Score <= Mathf.Max(1, (int)layout.ScoreDistribution.Evaluate(level / (float)layout.RuinsNodeCount)));
				// The height must match the curve to 3 decimal places, sampled at the level's
				// share of RuinsNodeCount.
				Assert.Equal(layout.HeightDistribution.Evaluate(level / (float)layout.RuinsNodeCount), placed.transform.position.y, 3);
				last = placed.transform.position.x;
			}
			Assert.True(Game.RunStarted);
		}

		[Fact]
		public void ABlackColumnShowsItsWarningsAsTheLeafNearsItAndEndsTheRunOnTouch()
		{
			Launch("Forest");
			BlackWispSpawner column = Ahead<BlackWispSpawner>();
			WarningArea area = column.WarningAreaInstance;
			// Before the leaf reaches the warning area, none of its signs show.
			Assert.All(area.Sign, s => Assert.False(s.activeSelf));
			Leaf.position = new Vector3(area.transform.position.x, 7f, 0f);
			_Host.Wait(0.1f);
			Assert.All(area.Sign, s => Assert.True(s.activeSelf));
			// The fourth Wisp under the column is the one checked to be black.
			Wisp wisp = column.GetComponentsInChildren<Wisp>()[3];
			Assert.Equal(Wisp.WispType.Black, wisp.Type);
			EndsRunAt(wisp.transform.position);
			Assert.Equal(0, Engine.Errors);
		}

		[Fact]
		public void AFireRuinSeenAgainWhileItsSoundFadesKeepsItsSoundAtFullVolume()
		{
			Launch("Forest");
			FireRuins fire = Ahead<FireRuins>();
			Vector3 at = fire.transform.position;
			// The fire held above the leaf, raised out of view for the given tenths of a second.
			void Hold(float up, int tenths)
			{
				for (int i = 0; i < tenths; i++)
				{
					Leaf.position = new Vector3(at.x, 7f, 0f);
					fire.transform.position = at + new Vector3(0f, up, 0f);
					_Host.Wait(0.1f);
				}
			}
			// In view for 0.8 s, out of view for 0.3 s while the sound fades, then back in view
			// for 1.2 s.
			Hold(0f, 8);
			Hold(100f, 3);
			Hold(0f, 12);
			Assert.True(fire.FireSound.isPlaying);
			Assert.Equal(1f, fire.FireSound.volume);
			// The fire was held at the leaf's x but at its own height, so the run goes on.
			Assert.True(Game.RunStarted);
		}

		[Fact]
		public void AtTheKeysHeightAndUnderTheCoinRowsTheLeafPassesEveryRuinAtFullSpeed()
		{
			// Only the title is loaded here, and the keys' heights are read there before Play.
			Start();
			float[] keys = Live<Key>().Select(k => k.transform.position.y).Distinct().ToArray();
			Play();
			RuinsLayout layout = Live<RuinsLayout>().Single();
			LeafFrictionController friction = Game.Leaf.GetComponent<LeafFrictionController>();
			// The friction at the start is the full value. Any slowing from touching a ruin would
			// show as a different value.
			float full = friction.Friction;
			for (int level = 0; level < 30; level++)
			{
				PassBatch(layout, level);
				// The older of the two ruins out: the end trigger lies past the newer one.
				RuinPrefabNode ruin = Live<RuinPrefabNode>().OrderBy(n => n.transform.position.x).First();
				// Checks each key height, plus 5.4 above the ruin's base, taken as under the coin
				// rows.
				foreach (float y in keys.Append(ruin.transform.position.y + 5.4f))
				{
					Leaf.position = new Vector3(ruin.transform.position.x, y, 0f);
					_Host.Wait(0.05f);
					Assert.True(Game.RunStarted, ruin.name + " at y " + y);
					Assert.Equal(full, friction.Friction);
				}
			}
		}

		[Fact]
		public void ALeafFasterThanTheFixedStepStillPassesTheRuinsTriggers()
		{
			Launch("Forest");
			RuinsLayout layout = Live<RuinsLayout>().Single();
			PassBatch(layout, 0);
			// With Leaf off, the leaf moves only where the loop puts it.
			Game.Leaf.GetComponent<Leaf>().enabled = false;
			for (int level = 1; level < 9; level++)
			{
				float end = layout.RuinsEnd.transform.position.x;
				// 120 units a second, one frame at a time, across the end trigger, each crossing a quarter unit further on.
				for (float x = end - 4f + level * 0.25f; x < end + 4f; x += 2f)
				{
					Leaf.position = new Vector3(x, 7f, 0f);
					_Host.Wait(1f / 60f);
				}
				// The end trigger has moved on, so the batch counted even though no frame put the
				// leaf inside it.
				Assert.True(layout.RuinsEnd.transform.position.x > end, "batch " + level);
			}
		}

		[Fact]
		public void EachRuinPlacedOnTheNextHoopsRunGetsAHoop()
		{
			Launch("ForestHoops");
			RuinsLayout layout = Live<RuinsLayout>().Single();
			PassBatch(layout, 0);
			PassBatch(layout, 1);
			// Ends the first hoops run at distance 300, so that the Retry starts the next run.
			EndAt(300);
			Retry();
			for (int level = 0; level < 3; level++)
			{
				PassBatch(layout, level);
				// The one just placed ends where the end trigger now stands.
				float end = layout.RuinsEnd.transform.position.x;
				// Finds the ruin by its right edge, x plus half its width, which lies within 0.01
				// of the end trigger.
				RuinPrefabNode placed = Live<RuinPrefabNode>().Single(n => Mathf.Abs(n.transform.position.x + n.Width / 2 - end) < 0.01f);
				Assert.NotNull(placed.GetComponentInChildren<Hoop>());
			}
		}

		[Fact]
		public void AHoopFlownOverWellAboveItMovesOnWithItsRuin()
		{
			Launch("ForestHoops");
			RuinsLayout layout = Live<RuinsLayout>().Single();
			PassBatch(layout, 0);
			Hoop hoop = Assert.Single(Live<Hoop>());
			RuinPrefabNode ruin = hoop.GetComponentInParent<RuinPrefabNode>();
			float x = ruin.transform.position.x;
			Game.Leaf.GetComponent<Leaf>().enabled = false;
			// Frame by frame across the hoop, 10 above it; a hoop let go goes back to the pool 3 s later.
			for (float across = x - 1f; across < x + 1f; across += 0.25f)
			{
				Leaf.position = new Vector3(across, hoop.transform.position.y + 10f, 0f);
				_Host.Wait(1f / 60f);
			}
			_Host.Wait(3.1f);
			// Passes batches until the ruin is placed again, for at most nine tries.
			for (int level = 1; level < 10 && ruin.transform.position.x == x; level++) PassBatch(layout, level);
			Assert.True(ruin.transform.position.x > x);
			// The hoop has gone back onto its ruin, matching the ruin's new x to 2 decimal places.
			Assert.Equal(ruin.transform.position.x, ruin.GetComponentInChildren<Hoop>().transform.position.x, 2);
		}

		TextMeshPro Timer => GameObject.Find("Common/Main Camera/Timer").GetComponent<TextMeshPro>();
		/// <summary>
		/// The timer's text read as a number, with the invariant culture so that the decimal point
		/// does not depend on the machine.
		/// </summary>
		float Seconds => float.Parse(Timer.text, CultureInfo.InvariantCulture);

		[Fact]
		public void HoopsCountDownFromTenTheArrowPointsAtTheNextHoopAndFlyingThroughItAddsTime()
		{
			Launch("ForestHoops");
			// The range allows for the time already counted down while the run started.
			Assert.InRange(Seconds, 9.5f, 10f);
			PassBatch(Live<RuinsLayout>().Single(), 0);
			Fly(10f, 0.2f);
			Hoop hoop = Assert.Single(Live<Hoop>());
			float y = hoop.transform.position.y;
			Assert.InRange(GameObject.Find("NextHoop").transform.position.y, y - 0.5f, y + 0.5f);

			float before = Seconds;
			Leaf.position = hoop.transform.position;
			_Host.Wait(0.1f);
			// The range 2.5 to 3 above the reading taken before the 0.1 s wait allows for the
			// countdown during that wait.
			Assert.InRange(Seconds, before + 2.5f, before + 3f);
			Assert.Equal(0, Engine.Errors);
		}

		[Fact]
		public void TheHoopsRunEndsWhenTheTimerReachesZero()
		{
			Launch("ForestHoops");
			TextMeshPro timer = Timer;
			// Above the hoops, and early enough in the run that no black column is placed.
			Fly(16f, 11f);
			Assert.False(Game.RunStarted);
			// The timer is kept as read before the run, because at the end it shows 0 and is
			// turned off.
			Assert.Equal("0", timer.text);
			Assert.False(timer.gameObject.activeSelf);
			Assert.Equal(0, Engine.Errors);
		}

		[Fact]
		public void OnTheDuneHoopsSitAboveTheGround()
		{
			Launch("DuneHoops");
			Fly(12f, 2f);
			Transform hoop = Live<Hoop>().First().transform;
			// The hoop stands 2.5 to 3.5 above the dune's surface at its x.
			Assert.InRange(hoop.position.y - Live<DuneMesh>().Single().SamplePosition(hoop.position.x), 2.5f, 3.5f);
		}

		[Fact]
		public void InTheForestTheTimerStaysHidden()
		{
			Launch("Forest");
			Assert.Null(GameObject.Find("Common/Main Camera/Timer"));
			// No line in the log names the timer, so it never came on in the Forest.
			Assert.DoesNotContain("[Common/Main Camera/Timer]", Log);
			Assert.Null(GameObject.Find("NextHoop"));
		}

		[Fact]
		public void TheDuneFollowsTheLeafABlobWalksItWindPushesAndFlyingIntoItEndsTheRun()
		{
			Launch("Dune");
			DuneMesh dune = Live<DuneMesh>().Single();
			Leaf leaf = Game.Leaf.GetComponent<Leaf>();
			// The coins come one a spawn step from the start of flight, none stacked.
			Fly(8f, 1f);
			float[] coins = Live<Currency>().Select(c => c.transform.position.x).Where(x => x > 0f).OrderBy(x => x).ToArray();
			Assert.NotEmpty(coins);
			// Each pair of neighbouring coins is more than 1.5 apart, so none are stacked.
			Assert.All(coins.Zip(coins.Skip(1)), p => Assert.True(p.Second - p.First > 1.5f));
			bool pushed = false;
			// Flies for up to 8 s in tenths until the wind pushes the leaf forward.
			for (int i = 0; i < 80 && !pushed; i++)
			{
				Fly(8f, 0.1f);
				pushed = leaf.Wind.x > 0f;
			}
			Assert.True(pushed);
			Fly(8f, 2f);
			Transform contact = dune.Collider.transform;
			Assert.Equal(Leaf.position.x, contact.position.x, 1);
			// The dune's collider follows the leaf's x and sits 2 below the surface.
			Assert.Equal(dune.SamplePosition(contact.position.x) - 2f, contact.position.y, 1);
			Transform blob = Live<Blob>().OrderBy(b => b.transform.position.x).Last().transform;
			float x = blob.position.x;
			_Host.Wait(0.2f);
			// Within 0.2 s, the blob that is furthest on has moved back toward the leaf.
			Assert.True(blob.position.x < x);
			Assert.Equal(dune.SamplePosition(blob.position.x) - 0.1f, blob.position.y, 2);
			// At least one coin rests 1.5 above the surface.
			Assert.Contains(Live<Currency>(), c => Mathf.Abs(dune.SamplePosition(c.transform.position.x) + 1.5f - c.transform.position.y) < 0.01f);

			// Half a unit below the surface, which lies inside the dune.
			EndsRunAt(new Vector3(Leaf.position.x, dune.SamplePosition(Leaf.position.x) - 0.5f, 0f));
			Assert.Equal(0, Engine.Errors);
		}

		[Fact]
		public void TheWormEndsTheRunAndTheNextRunHasNewDunes()
		{
			Launch("Dune");
			DuneMesh dune = Live<DuneMesh>().Single();
			// The height at x 300 is saved so it can be compared with the next run's dunes.
			float height = dune.SamplePosition(300f);
			Transform worm = Live<DuneWormCollide>().Single().transform;
			// Flies for up to 5 s until the worm rises to y 0.
			for (int i = 0; i < 50 && worm.position.y < 0f; i++) Fly(8f, 0.1f);
			EndsRunAt(worm.position);

			_Host.Wait(1.5f);
			Assert.True(_Host.Click("Menus/Scoreboard(Clone)/Retry"));
			_Host.Wait(3f);
			Assert.True(Game.RunStarted);
			Assert.NotEqual(height, dune.SamplePosition(300f));
		}
	}
}
