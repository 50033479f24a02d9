using MenuStackManager;
using UnityEngine;

namespace Example
{
	/// <summary>Colour and sound, rate us, options, the screen's orientation and the loading screens (jobs 26, 32-35).</summary>
	public static partial class Scenes
	{
		/// <summary>A sprite with its renderer, for the parts that read the renderer's bounds or material.</summary>
		static GameObject Sprite(string name, GameObject parent)
		{
			GameObject go = Obj(name, parent);
			Add<tk2dSprite>(go);
			Add<MeshRenderer>(go);
			return go;
		}

		/// <summary>An option button that flips a saved 0/1 value and shows it on its label.</summary>
		static GameObject Toggle(string name, GameObject parent, string key, string label)
		{
			GameObject b = Button(name, parent);
			Add<OnOffToggle>(b, t => { t.Key = key; t.DefaultValue = 1; t.Values = new[] { "off", "on" }; t.ButtonText = label; t.Text = Text("Label", b); });
			return b;
		}

		/// <summary>A marker on a prefab: a level's FollowGlobalAnchor names the Common anchor it follows by the marker's type.</summary>
		static T Marker<T>() where T : MonoBehaviour => Add<T>(Engine.Prefab(typeof(T).Name));

		static partial void OptionsParts()
		{
			Manager menus = _Menus.GetComponent<Manager>();
			OrientationListener orientation = _Camera.GetComponent<OrientationListener>();
			var pop = new AudioClip { name = "Pop" };

			// Sound: the music follows the run, the run's moments play their clips, the saved setting applies at load.
			GameObject music = Obj("Music", _Root);
			Add<MainMusic>(music, m =>
			{
				m.Loop = Sound(Obj("Loop", music));
				m.Forest = Sound(Obj("Forest", music));
				m.Forest.playOnAwake = true;
				m.Death = Sound(Obj("Death", music));
				m.PowerReveal = Sound(Obj("PowerReveal", music));
				m.GameInstance = _Game;
				m.PowerReveals = _Root.GetComponentsInChildren<PowerReveal>(true);
			});
			GameObject sfx = Obj("SFX", _Root);
			Add<SFXOnLoad>(sfx);
			AudioSource launch = Sound(Obj("Launch", sfx)), end = Sound(Obj("GameEnd", sfx));
			Add<OnLaunchSFX>(launch.gameObject, s => { s.GameInstance = _Game; s.LaunchClips = new[] { launch }; });
			Add<OnGameEndSFX>(end.gameObject, s => { s.GameInstance = _Game; s.LaunchClips = new[] { end }; });
			LeafPower[] powers = _Leaf.GetComponents<LeafPower>();
			Add<OnPowerStartSFX>(Sound(Obj("PowerStart", sfx)).gameObject, s => s.Power = powers);
			Add<OnPowerEndSFX>(Sound(Obj("PowerEnd", sfx)).gameObject, s => s.Power = powers);
			Add<AimerEnabled>(Sprite("Aimer", _Leaf));

			// Orientation: the UI camera's view for the menus' anchors, anchors on the main camera that the levels follow, the menus laid out per orientation.
			Add<Camera>(_UI);
			Add<AnchorTopLeft>(Anchor("TopLeft", _Camera, tk2dBaseSprite.Anchor.UpperLeft));
			Add<AnchorTopCenter>(Anchor("TopCenter", _Camera, tk2dBaseSprite.Anchor.UpperCenter));
			Add<AnchorTopRight>(Anchor("TopRight", _Camera, tk2dBaseSprite.Anchor.UpperRight));
			GameObject adjusted = Anchor("TopRightAdjusted", _Camera, tk2dBaseSprite.Anchor.UpperRight);
			adjusted.GetComponent<tk2dCameraAnchor>().AnchorOffsetPixels = new Vector2(-100f, -100f);
			Add<AnchorTopRightAdjusted>(adjusted);
			Add<AnchorMiddleRight>(Anchor("MiddleRight", _Camera, tk2dBaseSprite.Anchor.MiddleRight));
			Add<AnchorMiddleMiddle>(Anchor("MiddleMiddle", _Camera, tk2dBaseSprite.Anchor.MiddleCenter));

			// Loading: a tip on the level loading screen, an overlay that fades once the level is in, the title's logo.
			LevelManager levels = _Root.GetComponentInChildren<LevelManager>();
			Add<Tips>(Tmp("Tip", levels.Loading).gameObject, t => { t.TipIDs = new[] { "TIP_1", "TIP_2", "TIP_3", "TIP_4", "TIP_5", "TIP_6" }; t.Cam = _Camera.GetComponent<tk2dCamera>(); });
			GameObject overlay = Sprite("LoadingOverlay", _Camera);
			Add<FullScreenStretch>(overlay);
			Add<LoadingFade>(overlay, f => { f.LM = levels; f.BlendCurve = Linear(); });
			GameObject logo = Obj("Logo", _Camera);
			Add<LogoInit>(logo);
			Add<Logo>(logo, l =>
			{
				l.IntroControllerInstance = _Root.GetComponentInChildren<IntroController>();
				l.Width = 4f;
				l.Angle = -90f;
				l.WhiteGlow = Add<tk2dSprite>(Obj("WhiteGlow", logo));
				l.TealGlow = Add<tk2dSprite>(Obj("TealGlow", logo));
			});

			// Options: sound, the aimer, the tutorial, the player ID and contact us; pushed from the title and the pause layer.
			Layer options = Menu<Layer>("Options");
			GameObject o = options.gameObject;
			GameObject panel = Obj("Panel", o);
			// Its own listener, as the shop's lists have: one made after a turn still hears the orientation.
			OrientationListener own = Add<OrientationListener>(o);
			Add<OrientationPositioner>(panel, p =>
			{
				p.Orientation = own;
				p.Anchor = tk2dBaseSprite.Anchor.MiddleCenter;
				p.PortraitScale = Vector3.zero;
				p.LandscapeScale = new Vector3(0.5f, 1f, 1f);
			});
			tk2dSlicedSprite background = Add<tk2dSlicedSprite>(Obj("Background", panel));
			FullScreenUIResize resize = Add<FullScreenUIResize>(background.gameObject, r => { r.Sprites = new[] { background }; r.TiledSprites = new tk2dTiledSprite[0]; });
			Add<OrientationUIResize>(background.gameObject, r => { r.Orientation = own; r.Resize = resize; });
			GameObject sound = Button("Sound", panel);
			Add<SFXButton>(sound, s => { s.SoundOn = Obj("On", sound); s.SoundOff = Obj("Off", sound); });
			Add<ResetAimer>(Toggle("Aimer", panel, "AimerEnabled", "Aimer {0}"));
			Add<ResetTutorial>(Toggle("Tutorial", panel, "TutorialEnabled", "Tutorial {0}"));
			Add<WriteFTID>(Tmp("FTID", panel).gameObject);
			Add<ContactUsButton>(Button("ContactUs", panel));
			GameObject back = Button("Back", o);
			Add<tk2dUIPopMenu>(back, p => p.Layer = options);
			Add<tk2dCameraAnchor>(back, a => a.AnchorPoint = tk2dBaseSprite.Anchor.UpperLeft);
			Add<ForceTk2DCamera>(back);

			GameObject fromTitle = Button("Options", _Title.gameObject);
			Add<tk2dUIPushMenu>(fromTitle, p => { p.Manager = menus; p.Menu = o; });
			Add<OrientationLocalPositioner>(fromTitle, p => { p.Orientation = orientation; p.PortraitPosition = new Vector3(2f, -4f, 0f); p.LandscapePosition = new Vector3(6f, -1.5f, 0f); });
			Add<tk2dUITweenItem>(fromTitle);
			Add<OrientationScaler>(fromTitle, s => s.Orientation = orientation);
			Add<tk2dUIPushMenu>(Button("Options", _Pause), p => { p.Manager = menus; p.Menu = o; });

			// Rate us: after a while of play the score screen asks once; Rate opens the store page, Later puts it off.
			Layer rate = Menu<Layer>("RateUs");
			Add<tk2dTextTranslated>(rate.gameObject, t => { t.StringID = "RATE_US"; t.Text = Text("Label", rate.gameObject); });
			Add<WidthScale>(Sprite("Background", rate.gameObject), w => w.Max = 1f);
			GameObject rateButton = Button("Rate", rate.gameObject);
			Add<RateUs>(rateButton);
			Add<tk2dUIPopMenu>(rateButton, p => p.Layer = rate);
			GameObject later = Button("Later", rate.gameObject);
			Add<RateUsLater>(later);
			Add<tk2dUIPopMenu>(later, p => p.Layer = rate);
			Add<RateUsTimer>(_Scoreboard, r => { r.Layer = _Scoreboard.GetComponent<Layer>(); r.Prefab = rate.gameObject; });

			foreach (GameObject layer in new[] { _Title.gameObject, _Pause, _Scoreboard, o, rate.gameObject })
				Add<PopPlaySFX>(layer, p => p.SFX = pop);
		}

		/// <summary>The level's sky and stars, tinted along a run, following the camera's anchors; sparkles over the dune where the level has one.</summary>
		static partial void LevelColour(string name, GameObject root)
		{
			GameObject sky = Sprite("Sky", root);
			Add<FollowGlobalAnchor>(sky, f => f.GlobalComponent = Marker<AnchorMiddleMiddle>());
			Add<BGStretch>(sky);
			GameObject stars = Sprite("Stars", root);
			Add<FollowGlobalAnchor>(stars, f => f.GlobalComponent = Marker<AnchorTopCenter>());
			Add<Stars>(stars, s => s.YOffset = 8f);
			Add<WorldColorize>(root, w => w.WorldSprites = new[] { sky.GetComponent<tk2dSprite>(), stars.GetComponent<tk2dSprite>() });
			DuneMesh dune = root.GetComponentInChildren<DuneMesh>();
			if (dune == null) return;
			GameObject sparkle = Engine.Prefab("Sparkle");
			Add<tk2dSprite>(sparkle);
			Add<Sparkle>(sparkle);
			Add<Sparklies>(Obj("Sparklies", root), s => { s.Prefab = sparkle; s.Dune = dune; s.Width = 2f; });
		}

		/// <summary>The splash's spinner and its loading line.</summary>
		static partial void SplashParts(GameObject root)
		{
			MeldaVio m = root.GetComponent<MeldaVio>();
			Add<LoaderSpin>(m.LoadingSpinner);
			Add<LoadingText>(m.Loading.gameObject, t => t.LoadingTexts = new[] { "Loading...", "Waking the wisps...", "Raking the leaves..." });
		}
	}
}
