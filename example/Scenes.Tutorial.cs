/*
 * Builds the tutorial steps under the TutorialController that RunParts made, reading the Leaf and
 * LeafController on _Leaf and the camera's CameraFollowLeaf, so RunParts must run first. Each step
 * is handed the step before it as ParentTutorial, and the spine step takes the starting control
 * step. The dive, wave and surface steps share one set of dots, up and down prompts, fake leaf and
 * teacher, wired alike by the local Steer function.
 */
using System.Linq;
using UnityEngine;

namespace Example
{
	public static partial class Scenes
	{
		/// <summary>
		/// The tutorial's steps under the TutorialController, chained as the code runs them: the control panels start
		/// it, the spine animation follows, then the dive, the wave and the surface that the flying teacher asks for.
		/// The HUD's pause button hides while it runs.
		/// </summary>
		static partial void TutorialParts()
		{
			TutorialController tc = _Tutorial;
			GameObject t = tc.gameObject;
			Leaf leaf = _Leaf.GetComponent<Leaf>();
			LeafController control = _Leaf.GetComponent<LeafController>();

			GameObject controls = Button("Controls", t);
			Add<BoxCollider>(controls);
			tc.StartingTutorial = Add<ControlTutorial>(controls, c =>
			{
				c.TutorialControllerInstance = tc; c.LeafInstance = leaf; c.LeafControllerInstance = control;
				// Two children, Hold and Release in that order, each with a ControlTouchAlpha
				// given the real LeafController.
				c.Tutorials = new[] { "Hold", "Release" }.Select(n => Add<ControlTouchAlpha>(Obj(n, controls), a => a.LeafControllerInstance = control).gameObject).ToArray();
			});
			GameObject spineObj = Obj("Spine", t);
			Add<MeshRenderer>(spineObj);
			Add<SkeletonAnimation>(spineObj);
			SpineTutorial spine = Add<SpineTutorial>(spineObj, s =>
			{
				s.TutorialControllerInstance = tc; s.ParentTutorial = tc.StartingTutorial; s.LeafInstance = leaf; s.LeafControllerInstance = control;
			});

			// What the direction steps share: the preview's dots, the up and down prompts, the fake leaf, the teacher.
			GameObject dir = Obj("Direction", t);
			// Twelve dots, Dot0 to Dot11, each made with false and with a trigger collider, so
			// they report overlaps without blocking anything.
			GameObject[] dots = Enumerable.Range(0, 12).Select(i =>
			{
				GameObject d = Obj("Dot" + i, dir, false);
				Add<tk2dSprite>(d);
				Add<Animator>(d);
				Add<CircleCollider2D>(d, c => c.isTrigger = true);
				return Add<Dot>(d).gameObject;
			}).ToArray();
			GameObject up = Obj("Up", dir, false), down = Obj("Down", dir, false), fake = Obj("FakeLeaf", dir);
			Add<LeafMoonpower>(fake, p => { p.Fake = true; p.GameInstance = _Game; });
			Add<LeafFire>(fake, p => { p.Fake = true; p.GameInstance = _Game; });
			Add<LeafFrictionController>(fake);
			// The fake copies the leaf's Gravity, -5 as RunParts sets it, when it is built; the
			// float is copied, so a later change on the real leaf does not reach the fake.
			FakeLeaf fakeLeaf = Add<FakeLeaf>(fake, f => f.Gravity = leaf.Gravity);
			FakeLeafController fakeControl = Add<FakeLeafController>(fake, f => f.LeafControllerInstance = control);
			GameObject teacherObj = Obj("Teacher", dir);
			FlyingTeacher teacher = Add<FlyingTeacher>(teacherObj, f => { f.LeafInstance = leaf; f.GameInstance = _Game; });
			Add<FlyingTeacherTouchEnable>(teacherObj, f =>
			{
				f.L = Obj("L", teacherObj, false); f.R = Obj("R", teacherObj, false); f.TutorialInstance = tc; f.GameInstance = _Game;
			});
			// A local function gives the three direction steps the same wiring; only the parent
			// differs.
			void Steer(TutorialDirection d, Tutorial parent)
			{
				d.TutorialControllerInstance = tc; d.ParentTutorial = parent; d.FlyingTeacherInstance = teacher;
				d.LeafInstance = leaf; d.LeafControllerInstance = control; d.FakeLeafInstance = fakeLeaf; d.FakeLeafController = fakeControl;
				d.Dots = dots; d.Up = up; d.Down = down;
			}
			TutorialDive dive = Add<TutorialDive>(Obj("Dive", t), d => Steer(d, spine));
			TutorialWave wave = Add<TutorialWave>(Obj("Wave", t), d => Steer(d, dive));
			Add<TutorialSurface>(Obj("Surface", t), d => Steer(d, wave));

			Add<TutorialExplosions>(Obj("Explosions", t));
			Add<TutorialStorePosition>(Obj("StorePosition", t), s =>
			{
				s.TutorialControllerInstance = tc; s.Leaf = _Leaf; s.Cam = _Camera.GetComponent<CameraFollowLeaf>();
			});
			GameObject bg = Obj("BG", t);
			Add<MeshRenderer>(bg, r => r.enabled = false);
			Add<tk2dSlicedSprite>(bg);
			Add<TutorialBG>(bg, b => b.TutorialInstance = tc);
			GameObject skip = Button("Skip", t);
			skip.transform.localPosition = new Vector3(0f, 6f, 0f);
			Add<BoxCollider>(skip);
			// The Skip button is placed at y 6 and given y 4 as OnScreenPos, two units lower.
			Add<TutorialSkipButton>(skip, s => { s.TutorialControllerInstance = tc; s.OnScreenPos = new Vector3(0f, 4f, 0f); });
			// Takes the first PauseGameButton under the camera, inactive ones included. At least
			// one must be there, or indexing the empty array throws.
			Add<InactiveDuringTutorial>(_Camera.GetComponentsInChildren<PauseGameButton>(true)[0].gameObject, i => i.TutorialControllerInstance = tc);
		}
	}
}
