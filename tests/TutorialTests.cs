using System;
using System.IO;
using System.Linq;
using Example;
using UnityEngine;
using Xunit;

namespace Tests
{
	/// <summary>Job 22: the tutorial on the first run, with its steps as Common builds them.</summary>
	public class TutorialTests : PrefsTests
	{
		/// <summary>Fresh prefs: a first launch, with the tutorial on.</summary>
		public TutorialTests() => File.Delete(_Prefs);

		TutorialController Tutorial => GlobalGameObject.GGO<TutorialController>.Instance;
		T Step<T>() where T : Tutorial => Tutorial.GetComponentInChildren<T>();
		Leaf Leaf => GameObject.Find("Leaf").GetComponent<Leaf>();

		/// <summary>A new start (the sign-in window closed where it shows), then Play and a tap on the title; the first step shows its panel a second into the run.</summary>
		void Launch(bool start = true)
		{
			if (start)
			{
				_Host = new Host();
				_Host.Wait(5f);
				_Host.Click("SocialWindow/Close");
			}
			Assert.True(_Host.Click("Menus/Title(Clone)/Play"));
			_Host.Wait(1f);
			_Host.Tap();
			_Host.Wait(5f);
		}

		/// <summary>Runs frames until done holds, doing each before every frame; at most 20 seconds.</summary>
		void Until(Func<bool> done, Action each = null)
		{
			for (int i = 0; i < 1200 && !done(); i++)
			{
				each?.Invoke();
				_Host.Wait(Host.FrameTime);
			}
			Assert.True(done());
		}

		/// <summary>
		/// A player following a direction step's preview: a press once the dots are laid, then the finger keeps the leaf
		/// aimed lead degrees ahead of the fake leaf until the step has run (the steering aims at atan of the finger's
		/// height over 0.4 inch, from the heading at the press), and a release.
		/// </summary>
		void Follow(TutorialDirection step, float lead)
		{
			Until(() => step.Busy);
			_Host.Wait(0.55f);
			float y = Input.mousePosition.y, from = Tan(Leaf.transform, 0f);
			_Host.Press();
			Until(() => step.Ran, () => _Host.Move(320f, y + 0.4f * Screen.dpi * (Tan(step.FakeLeafInstance.transform, lead) - from)));
			_Host.Release();
		}

		/// <summary>A launch, the controls step closed by its two taps, then the spine step's panel up past its half second.</summary>
		SpineTutorial ToTheSpineStep()
		{
			Launch();
			Assert.Contains("GA event: OnChildTutorialStart", Log);
			Assert.False(Leaf.enabled);
			Assert.True(_Host.Click("Tutorial/Controls"));
			_Host.Wait(0.6f);
			Assert.True(_Host.Click("Tutorial/Controls"));
			SpineTutorial spine = Step<SpineTutorial>();
			Until(() => spine.Busy);
			_Host.Wait(0.6f);
			return spine;
		}

		static float Tan(Transform t, float lead) => MathF.Tan(MathF.Atan2(t.right.y, t.right.x) + lead * Mathf.Deg2Rad);

		[Fact]
		public void AFirstRunWalksThroughEveryStepSavesTheTutorialDoneAndTheNextStartHasNone()
		{
			SpineTutorial spine = ToTheSpineStep();
			Until(() => spine.Ran, _Host.Tap);

			// The preview lays the dots along the dive, each further on than the one before.
			TutorialDive dive = Step<TutorialDive>();
			Until(() => dive.Busy);
			Vector3[] dots = dive.Dots.Where(d => d.activeSelf).Select(d => d.transform.position).ToArray();
			Assert.True(dots.Length >= 5);
			for (int i = 1; i < dots.Length; i++) Assert.True(dots[i].x - dots[i - 1].x > 0.05f);
			Follow(dive, -5f);
			Follow(Step<TutorialWave>(), 5f);
			Follow(Step<TutorialSurface>(), 5f);

			Assert.True(Tutorial.Done);
			Assert.Contains("GA event: OnTutorialDone", Log);
			Assert.Equal(0, PlayerPrefs.GetInt("TutorialEnabled"));
			Assert.Equal(0, Engine.Errors);
			_Host.Quit();
			int before = Log.Length;
			Launch();
			Assert.DoesNotContain("OnChildTutorialStart", Log.Substring(before));
			Assert.True(Leaf.enabled);
		}

		[Fact]
		public void ATapInAFrameWithoutAFixedStepClosesTheSpineStep()
		{
			SpineTutorial spine = ToTheSpineStep();
			float stepAt = 0f;
			Action step = () => stepAt = Time.time;
			Engine.OnFixedStep += step;
			// The next frame (60 a second) holds no fixed step (50 a second).
			Until(() => stepAt > 0f && stepAt + Time.fixedDeltaTime > Time.time + Host.FrameTime + 1e-5f);
			Engine.OnFixedStep -= step;
			_Host.Tap();
			Assert.True(spine.Ran);
			Assert.Equal(0, Engine.Errors);
		}

		[Fact]
		public void TheSkipButtonTakesNoTouchBeforeTheTutorialAndDuringItEndsItAtOnce()
		{
			_Host = new Host();
			_Host.Wait(5f);
			Assert.True(_Host.Click("SocialWindow/Close"));
			_Host.Click("Tutorial/Skip");
			Assert.DoesNotContain("SkipTutorial", Log);

			Launch(false);
			ControlTutorial controls = Step<ControlTutorial>();
			Assert.True(controls.Busy);
			Assert.True(_Host.Click("Tutorial/Skip"));
			_Host.Wait(0.1f);
			Assert.Contains("GA event: SkipTutorial", Log);
			Assert.True(Tutorial.Done);
			Assert.False(controls.Busy);
			Assert.True(Leaf.enabled && Leaf.GetComponent<LeafController>().enabled);
			Assert.Equal(0, PlayerPrefs.GetInt("TutorialEnabled"));
			Assert.Equal(0, Engine.Errors);
		}
	}
}
