using System;
using System.IO;
using UnityEngine;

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
	}
}
