/*
 * Checks what a start does with the saved values: the first launch loads Forest and writes its
 * start-up keys, a later start loads the level saved last in its mode, and only the first launch
 * counts as a new user. Each test gets its own prefs file through GAME_PREFS. Test parallelization
 * is turned off because that variable, PlayerPrefs and Debug.Out are shared by the whole process.
 */
using System;
using System.IO;
using Example;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
	/// <summary>Job 1: the splash loads Common, which loads the last played level and saves the start-up keys.</summary>
	public class StartUpTests : IDisposable
	{
		readonly string _Prefs = Path.GetTempFileName();

		public StartUpTests()
		{
			// GetTempFileName creates the file, and deleting it lets the first start find no saved
			// values.
			File.Delete(_Prefs);
			Environment.SetEnvironmentVariable("GAME_PREFS", _Prefs);
		}

		public void Dispose()
		{
			// Clearing the variable stops a later test from reading this path.
			Environment.SetEnvironmentVariable("GAME_PREFS", null);
			File.Delete(_Prefs);
		}

		[Fact]
		public void FirstLaunchLoadsForestAndASecondStartLoadsTheLevelSavedLast()
		{
			var host = new Host();
			host.Wait(5f);
			Assert.Equal("Forest", Application.loadedLevelName);
			Assert.Equal(1, PlayerPrefs.GetInt("Version"));
			Assert.True(PlayerPrefs.HasKey("loginTime"));
			Assert.Equal("DefaultSkin", PlayerPrefs.GetString("Skin"));
			Assert.Equal("Forest", PlayerPrefs.GetString("LastLoadedLevel"));
			Assert.Equal(0, Engine.Errors);

			PlayerPrefs.SetString("LastLoadedLevel", "Dune");
			PlayerPrefs.Save();
			host = new Host();
			host.Wait(5f);
			Assert.Equal("Dune", Application.loadedLevelName);
			Assert.NotNull(GameObject.Find("Dune"));
			Assert.Null(GameObject.Find("MeldaVio"));
		}

		/// <summary>Runs a start and gives back what it printed.</summary>
		static string Start(float seconds = 5f)
		{
			var log = new StringWriter();
			// Debug output goes to the writer for this one start, and finally puts the console
			// back even if the start throws.
			Debug.Out = log;
			try { new Host().Wait(seconds); }
			finally { Debug.Out = Console.Out; }
			return log.ToString();
		}

		[Fact]
		public void OnlyTheFirstLaunchIsANewUserAndAChosenSkinIsKept()
		{
			Assert.Contains("NewUser", Start());
			PlayerPrefs.SetString("Skin", "GoldenSkin");
			PlayerPrefs.Save();
			string second = Start();
			Assert.Contains("GA event: Start", second);
			Assert.DoesNotContain("NewUser", second);
			Assert.Equal("GoldenSkin", PlayerPrefs.GetString("Skin"));
			Assert.Equal("DefaultTrail", PlayerPrefs.GetString("Trail"));
		}

		[Theory]
		[InlineData("Nowhere", "Forest", Game.Mode.Normal)]
		[InlineData("DuneHoops", "DuneHoops", Game.Mode.Hoops)]
		public void TheSavedLevelPicksTheSceneAndTheModeAndAnUnknownOneFallsBackToForest(string saved, string loaded, Game.Mode mode)
		{
			// The prefs file holds one tab-separated key and value per line, so this start finds
			// only the saved level.
			File.WriteAllText(_Prefs, "LastLoadedLevel\t" + saved + "\n");
			Start();
			Assert.Equal(loaded, Application.loadedLevelName);
			Assert.Equal(mode, GlobalGameObject.GGO<Game>.Instance.CurrentMode);
		}
	}
}
