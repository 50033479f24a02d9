using System;
using System.IO;
using Example;
using UnityEngine;
using Xunit;

namespace Tests
{
	/// <summary>Base of the tests that play: a temp GAME_PREFS file with the tutorial off, and the printed lines kept in Log.</summary>
	public abstract class PrefsTests : IDisposable
	{
		protected readonly string _Prefs = Path.GetTempFileName();
		readonly StringWriter _Log = new StringWriter();

		protected PrefsTests()
		{
			File.WriteAllText(_Prefs, "TutorialEnabled\t0\n");
			Environment.SetEnvironmentVariable("GAME_PREFS", _Prefs);
			Debug.Out = _Log;
		}

		public void Dispose()
		{
			Debug.Out = Console.Out;
			Environment.SetEnvironmentVariable("GAME_PREFS", null);
			File.Delete(_Prefs);
		}

		protected string Log => _Log.ToString();

		protected Host _Host;
		protected static Game Game => GlobalGameObject.GGO<Game>.Instance;

		/// <summary>A new start that waits on the title for the given seconds, the sign-in window closed where it shows.</summary>
		protected void Start(float seconds = 5f)
		{
			_Host = new Host();
			_Host.Wait(seconds);
			if (GameObject.Find("SocialWindow") != null) Assert.True(_Host.Click("SocialWindow/Close"));
		}

		/// <summary>The title's Play and a tap: the run starts three seconds later, or within the given extra seconds.</summary>
		protected void Play(float patience = 0f)
		{
			Assert.True(_Host.Click("Menus/Title(Clone)/Play"));
			_Host.Wait(1f);
			_Host.Tap();
			_Host.Wait(3f);
			for (float t = 0; t < patience && !Game.RunStarted; t += 0.5f) _Host.Wait(0.5f);
			Assert.True(Game.RunStarted);
		}

		/// <summary>A new start, then Play and a tap: the run starts.</summary>
		protected void Launch()
		{
			Start();
			Play();
		}

		/// <summary>Puts the leaf at the given distance and below y -3 in one frame, then waits for the score screen.</summary>
		protected void EndAt(int distance)
		{
			Transform leaf = Game.Leaf.transform;
			leaf.position = new Vector3(Game.StartX + (distance + 0.5f) / 10f, -3.5f, 0f);
			_Host.Wait(1.5f);
			Assert.False(Game.RunStarted);
		}

		/// <summary>The score screen's Retry: a new run starts.</summary>
		protected void Retry()
		{
			Assert.True(_Host.Click("Menus/Scoreboard(Clone)/Retry"));
			_Host.Wait(3f);
			Assert.True(Game.RunStarted);
		}
	}
}
