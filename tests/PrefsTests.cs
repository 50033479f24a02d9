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

		/// <summary>A new start (the sign-in window closed where it shows), then the title's Play and a tap: the run starts.</summary>
		protected void Launch()
		{
			_Host = new Host();
			_Host.Wait(5f);
			if (GameObject.Find("SocialWindow") != null) Assert.True(_Host.Click("SocialWindow/Close"));
			Assert.True(_Host.Click("Menus/Title(Clone)/Play"));
			_Host.Wait(1f);
			_Host.Tap();
			_Host.Wait(3f);
			Assert.True(Game.RunStarted);
		}
	}
}
