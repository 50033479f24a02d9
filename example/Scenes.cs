using System;
using System.Linq;
using MenuStackManager;
using UnityEngine;

namespace Example
{
	/// <summary>
	/// The scene builders: each makes the objects that its scene holds, with the inspector values the code
	/// needs. Art is left blank.
	/// </summary>
	public static partial class Scenes
	{
		public const string First = "Splash";

		// What the Common builder has made so far, for the parts that join it (one file a part).
		static GameObject _Root, _Leaf, _Menus, _Camera;
		static Game _Game;
		static Layer _Title;
		static TutorialController _Tutorial;
		// Set by RunParts: the score screen, pause and coin popup prefabs.
		static GameObject _Scoreboard, _Pause, _CoinPopup;

		static partial void RunParts();
		static partial void WispParts();
		static partial void ShopParts();
		static partial void PremiumParts();
		static partial void TutorialParts();
		static partial void ServerParts();
		static partial void OptionsParts();
		static partial void SocialParts();
		static partial void HoopParts();
		static partial void LevelParts(string name, GameObject root);
		static partial void LevelWisps(string name, GameObject root);
		static partial void LevelColour(string name, GameObject root);
		static partial void SplashParts(GameObject root);
		public static readonly string[] Levels = Enum.GetNames(typeof(LevelManager.Level));

		public static void Register()
		{
			Engine.Scenes["Splash"] = Splash;
			Engine.Scenes["Common"] = Common;
			foreach (string level in Levels)
				Engine.Scenes[level] = () => Level(level);
		}

		/// <summary>Makes an object under parent; inactive ones are built that way.</summary>
		public static GameObject Obj(string name, GameObject parent = null, bool active = true)
		{
			var go = new GameObject(name);
			if (parent != null) go.transform.SetParent(parent.transform, false);
			go.SetActive(active);
			return go;
		}

		/// <summary>Adds a component and sets its inspector values.</summary>
		public static T Add<T>(GameObject go, Action<T> set = null) where T : Component
		{
			T c = go.AddComponent<T>();
			set?.Invoke(c);
			return c;
		}

		public static AnimationCurve Linear() => AnimationCurve.Linear(0f, 0f, 1f, 1f);

		/// <summary>A curve through the (time, value) pairs given in turn.</summary>
		public static AnimationCurve Curve(params float[] tv) =>
			new AnimationCurve(Enumerable.Range(0, tv.Length / 2).Select(i => new Keyframe(tv[2 * i], tv[2 * i + 1])).ToArray());

		public static AudioSource Sound(GameObject go) => Add<AudioSource>(go, a => a.clip = new AudioClip { name = go.name });

		public static tk2dTextMesh Text(string name, GameObject parent, string text = "") =>
			Add<tk2dTextMesh>(Obj(name, parent), t => t.text = text);

		/// <summary>A button: an object with a tk2dUIItem, for the components that the code puts on it.</summary>
		public static GameObject Button(string name, GameObject parent)
		{
			GameObject b = Obj(name, parent);
			Add<tk2dUIItem>(b);
			return b;
		}

		/// <summary>A menu prefab, pushed on the Menus manager, with its layer component.</summary>
		public static T Menu<T>(string name, Action<T> set = null) where T : Layer => Add(Engine.Prefab(name), set);

		public static GameObject MainCamera(GameObject parent)
		{
			GameObject cam = Obj("Main Camera", parent);
			cam.tag = "MainCamera";
			Add<Camera>(cam);
			Add<tk2dCamera>(cam);
			return cam;
		}

		/// <summary>The splash: the logo drops in, the loading text fades in, then "Common" loads.</summary>
		static void Splash()
		{
			MainCamera(null);
			GameObject root = Obj("MeldaVio");
			Sound(root);
			Add<MeldaVio>(root, m =>
			{
				m.Interactive = Add<tk2dSprite>(Obj("Interactive", root));
				m.MeldaVioSprite = Add<tk2dSprite>(Obj("Logo", root));
				m.BG = Add<tk2dSprite>(Obj("BG", root));
				m.MotionCurve = Linear();
				m.AlphaCurve = Linear();
				m.Loading = Text("Loading", root, "Loading...");
				m.LoadingSpinner = Obj("Spinner", root, false);
				m.Tutorial = Obj("Tutorial", root, false);
				Add<LoadingTutorial>(m.Tutorial, l => l.Frames = new[] { Obj("Frame1", m.Tutorial), Obj("Frame2", m.Tutorial, false) });
			});
			SplashParts(root);
		}

		/// <summary>What lives across levels: start-up, the run, the leaf, the menus and the level manager.</summary>
		static void Common()
		{
			GameObject root = Obj("Common");
			Add<Common>(root);
			Add<FastUpdate>(Obj("FastUpdate", root));
			GameObject cam = MainCamera(root);
			AudioListener listener = Add<AudioListener>(cam);

			// The leaf and its flower stand one launch (FlyingTimer's 1 s) short of x 0, so flight begins at x 0,
			// where the signs and the spawners count from.
			var launch = new Vector3(-11.5f, 0f, 0f);
			GameObject leaf = Obj("Leaf", root);
			leaf.transform.position = launch;
			LeafFlying flying = Add<LeafFlying>(leaf);
			Game game = Add<Game>(Obj("Game", root), g => g.Leaf = leaf);
			game.gameObject.tag = "Game";

			GameObject menus = Obj("Menus", root);
			Add<Manager>(menus);
			Layer titleLayer = Menu<Layer>("Title");
			GameObject title = titleLayer.gameObject;
			Text("Caption", title, "Tap to fly");
			Add<tk2dUIPopMenu>(Button("Play", title), p => p.Layer = titleLayer);

			IntroController intro = Add<IntroController>(Obj("Intro", root), i =>
			{
				i.StartText = Text("StartText", root);
				i.SocialWindow = Obj("SocialWindow", root, false);
				i.LogoIntro = Obj("LogoIntro", root, false);
				i.Menus = menus;
			});
			GameObject flower = Obj("Flower", root);
			flower.transform.position = launch;
			Add<OnGameStartAnimate>(flower, a =>
			{
				a.GameInstance = game;
				a.IntroControllerInstance = intro;
				a.SkeletonAnimationComponent = Add<SkeletonAnimation>(flower, s => s.loop = true);
				a.Charge = Sound(Obj("Charge", flower));
				a.Fire = new[] { Sound(Obj("Fire", flower)) };
				a.Tap = Sound(Obj("Tap", flower));
				a.ChargeParticles = Add<ParticleSystem>(Obj("ChargeParticles", flower));
				a.ChargeParticlesShort = Add<ParticleSystem>(Obj("ChargeParticlesShort", flower));
			});
			flying.LauncherAnimation = flower.GetComponent<OnGameStartAnimate>();

			Add<LevelManager>(Obj("LevelManager", root), l =>
			{
				l.Loading = Obj("Loading", l.gameObject, false);
				l.GameInstance = game;
			});
			GameObject init = Obj("Init", root);
			Add<Init>(init, i => i.AudioListenerInstance = listener);
			Add<InitTK2D>(init);
			Add<InitStoreDefaults>(init);
			Add<InterpolationTicker>(init);

			_Root = root; _Leaf = leaf; _Menus = menus; _Camera = cam; _Game = game; _Title = titleLayer;
			RunParts();
			WispParts();
			// After the leaf's powers, as the project's script order has it: their Start reads the saved power before the title shows it.
			Add<FirstLoad>(menus, f => f.FirstMenu = title);
			ShopParts();
			PremiumParts();
			TutorialParts();
			ServerParts();
			HoopParts();
			OptionsParts();
			SocialParts();
		}

		/// <summary>A level: what the level scene holds beside the common objects.</summary>
		static void Level(string name)
		{
			GameObject root = Obj(name);
			LevelParts(name, root);
			LevelWisps(name, root);
			LevelColour(name, root);
		}
	}
}
