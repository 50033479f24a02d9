/*
 * Drives the game through the Host as a player would, then reads the outcome from the log,
 * PlayerPrefs and scene objects. Start, Play, EndAt and Retry come from PrefsTests; log lines
 * carry the scene path of the object that played, stopped or showed something. Sound, rating,
 * options, screen orientation and loading tips are each checked across a run or a restart.
 */
using Example;
using UnityEngine;
using Xunit;

namespace Tests
{
	/// <summary>Colour and sound, rate us, options, orientation and the loading screens, through Common as the example builds it.</summary>
	public class OptionsTests : PrefsTests
	{
		public OptionsTests()
		{
			// xUnit builds a new instance for each test, so this resets the static
			// RateUsLater.Later before every one and keeps one test's value from reaching the
			// next.
			RateUsLater.Later = 0;
		}

		Transform Leaf => Game.Leaf.transform;

		/// <summary>Puts the leaf at the given distance, at its height.</summary>
		void FlyTo(int distance)
		{
			// Ten metres make one world unit: FlyTo(600) sets x to StartX + 60.05. The extra half
			// metre keeps the leaf just past the asked distance rather than on its edge. The wait
			// gives the game frames to react before the caller asserts.
			Leaf.position = new Vector3(Game.StartX + (distance + 0.5f) / 10f, Leaf.position.y, 0f);
			_Host.Wait(0.1f);
		}

		/// <summary>
		/// The tint of the sky sprite is how these tests see the world colour: white at the start
		/// and after a run, coloured while flying past 500.
		/// </summary>
		static Color Sky => GameObject.Find("Forest/Sky").GetComponent<tk2dSprite>().color;

		[Fact]
		public void TheRunsSoundsPlayTheMusicChangesPastItsDistanceAndTheWorldTakesAColour()
		{
			Start();
			Assert.Contains("[Common/Music/Forest] plays Forest", Log);
			Play(5f);
			Assert.Contains("[tk2dUIAudioManager] plays Launch", Log);
			Assert.Equal(Color.white, Sky);
			FlyTo(600);
			Assert.Contains("[Common/Music/Loop] plays Loop", Log);
			// Between 500 and 1000 the loop fades in as the forest fades out.
			AudioSource forest = GameObject.Find("Common/Music/Forest").GetComponent<AudioSource>();
			Assert.InRange(forest.volume, 0.1f, 0.9f);
			// The loop plays at a quarter of the share the forest has lost: forest at 0.6 gives
			// the loop 0.4 * 0.25 = 0.1, compared to two decimal places.
			Assert.Equal((1 - forest.volume) * 0.25f, GameObject.Find("Common/Music/Loop").GetComponent<AudioSource>().volume, 2);
			Assert.NotEqual(Color.white, Sky);
			EndAt(700);
			Assert.Contains("[Common/Music/Loop] stops Loop", Log);
			Assert.Contains("[Common/Music/Death] plays Death", Log);
			Assert.Contains("[tk2dUIAudioManager] plays GameEnd", Log);
			// A run after a plain Start() shows no rate prompt; the rating test reaches one with
			// Start(200f).
			Assert.Null(GameObject.Find("Common/Menus/RateUs(Clone)"));
			Assert.Equal(Color.white, Sky);

			// After a retry the death music stops, and flying past 1000, the far end of the fade,
			// stops the forest track.
			Retry();
			Assert.Contains("[Common/Music/Death] stops Death", Log);
			FlyTo(1100);
			Assert.Contains("[Common/Music/Forest] stops Forest", Log);
			Assert.Equal(0, Engine.Errors);
		}

		/// <summary>After enough play the score screen asks once: Rate opens the store page and keeps "Rated", Later clears it;
		/// either way the next score screen of the session does not ask again.</summary>
		[Theory]
		[InlineData("Rate", 1)]
		[InlineData("Later", 0)]
		public void AfterEnoughPlayTheScoreScreenAsksForARatingOnce(string button, int rated)
		{
			// rated is both the expected Rated pref and whether the store page is opened: Rate
			// gives 1 and opens it, Later gives 0 and opens nothing.
			Start(200f);
			Play(5f);
			EndAt(50);
			Assert.NotNull(GameObject.Find("Common/Menus/RateUs(Clone)"));
			Assert.True(_Host.Click("Menus/RateUs(Clone)/" + button));
			Assert.Equal(rated, PlayerPrefs.GetInt("Rated"));
			Assert.Equal(rated == 1, Log.Contains("OpenURL: market://details?id="));
			_Host.Wait(0.5f);
			Assert.Null(GameObject.Find("Common/Menus/RateUs(Clone)"));

			// Another score screen in the same session, again at 50, must not bring the prompt
			// back.
			Retry();
			EndAt(50);
			Assert.Null(GameObject.Find("Common/Menus/RateUs(Clone)"));
		}

		[Fact]
		public void OptionsTurnSoundAndTheAimerOffAndTheTutorialBackOnAndARestartReadsThemBack()
		{
			Start();
			Play(5f);
			Assert.True(_Host.Click("HUD/Pause"));
			Assert.True(_Host.Click("Menus/Pause(Clone)/Options"));
			Assert.True(_Host.Click("Menus/Options(Clone)/Panel/Sound"));
			// Turning sound off both saves SFX as 0 and mutes the global AudioListener at once.
			Assert.Equal(0, PlayerPrefs.GetInt("SFX"));
			Assert.Equal(0f, AudioListener.volume);
			Assert.True(_Host.Click("Menus/Options(Clone)/Panel/Aimer"));
			Assert.Equal(0, PlayerPrefs.GetInt("AimerEnabled"));
			Assert.Null(GameObject.Find("Common/Leaf/Aimer"));
			Assert.True(_Host.Click("Menus/Options(Clone)/Panel/Tutorial"));
			Assert.Equal(1, PlayerPrefs.GetInt("TutorialEnabled"));
			Assert.Equal(1, GameObject.FindWithTag("Tutorial").GetComponent<TutorialController>().Enabled);
			Assert.True(_Host.Click("Menus/Options(Clone)/Back"));
			// The Back button's pop still reaches the audio manager, which logs it as muted.
			Assert.Contains("[tk2dUIAudioManager] plays Pop (muted)", Log);
			Assert.Equal(0, Engine.Errors);

			_Host.Quit();
			// The log length marks where the second start begins, so the label checks below look
			// only at text logged after the restart.
			int restart = Log.Length;
			Start();
			Assert.Equal(0f, AudioListener.volume);
			Assert.Null(GameObject.Find("Common/Leaf/Aimer"));
			Assert.True(_Host.Click("Menus/Title(Clone)/Options"));
			Assert.Contains("[Common/Menus/Options(Clone)/Panel/Aimer/Label] Aimer off", Log.Substring(restart));
			Assert.Contains("[Common/Menus/Options(Clone)/Panel/Tutorial/Label] Tutorial on", Log.Substring(restart));
			// Only the label prefix is checked here; the ID after it is covered in ServerTests.
			Assert.Contains("[Common/Menus/Options(Clone)/Panel/FTID] FTID: ", Log.Substring(restart));
		}

		[Fact]
		public void TurningTheScreenLaysTheCameraAndTheMenusOutForItAndBack()
		{
			Start();
			Assert.True(_Host.Click("Menus/Title(Clone)/Options"));
			tk2dCamera cam = Camera.main.GetComponent<tk2dCamera>();
			Transform options = GameObject.Find("Title(Clone)/Options").transform, panel = GameObject.Find("Options(Clone)/Panel").transform;
			Assert.Equal(0f, panel.localPosition.x);

			// A screen wider than tall switches the camera to FitWidth and moves the Options
			// button to (6, -1.5) at double scale. It also shifts the open panel right past x = 4;
			// portrait puts all three back.
			_Host.Run("screen 1136 640");
			_Host.Wait(0.1f);
			Assert.Equal(tk2dCameraResolutionOverride.AutoScaleMode.FitWidth, cam.CurrentResolutionOverride.autoScaleMode);
			Assert.Equal(new Vector3(6f, -1.5f, 0f), options.localPosition);
			Assert.Equal(2f, options.localScale.x);
			Assert.True(panel.localPosition.x > 4f);

			_Host.Run("screen 640 1136");
			_Host.Wait(0.1f);
			Assert.Equal(tk2dCameraResolutionOverride.AutoScaleMode.FitHeight, cam.CurrentResolutionOverride.autoScaleMode);
			Assert.Equal(new Vector3(2f, -4f, 0f), options.localPosition);
			Assert.Equal(1f, options.localScale.x);
			Assert.Equal(0f, panel.localPosition.x);

			// Opened after a turn, the panel takes its landscape place too.
			Assert.True(_Host.Click("Menus/Options(Clone)/Back"));
			// The one-second wait lets the panel finish closing before the screen turns.
			_Host.Wait(1f);
			_Host.Run("screen 1136 640");
			_Host.Wait(0.1f);
			Assert.True(_Host.Click("Menus/Title(Clone)/Options"));
			_Host.Wait(0.1f);
			Assert.True(GameObject.Find("Options(Clone)/Panel").transform.localPosition.x > 4f);
		}

		[Fact]
		public void TheLoadingScreenShowsTheNextTipEachStartAndFadesOut()
		{
			Start();
			// The first start shows the first tip and saves 1 as the next index; the second start
			// shows that tip and saves 2.
			Assert.Contains("[Common/LevelManager/Loading/Tip] Drag up to climb, drag down to dive; hold still to keep your heading.", Log);
			Assert.Equal(1, PlayerPrefs.GetInt("TipIndex"));
			// The loading overlay has faded and been removed by the time Start returns.
			Assert.Null(GameObject.Find("Common/Main Camera/LoadingOverlay"));

			Start();
			Assert.Contains("[Common/LevelManager/Loading/Tip] Tap to flap for a quick lift.", Log);
			Assert.Equal(2, PlayerPrefs.GetInt("TipIndex"));
			Assert.Equal(0, Engine.Errors);
		}
	}
}
