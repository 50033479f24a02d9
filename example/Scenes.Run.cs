/*
 * Builds the pieces of a played run in code and wires each component to the objects it uses as it
 * is added, so anything a component is handed must be built first. It finds the intro, flower,
 * menu Manager and LeafFlying that already exist, and puts the flight, control, power and death
 * components on _Leaf. It hangs the HUD, messages and XP bar under _Camera, and makes the pause,
 * coin popup and scoreboard layers. It sets _Tutorial, _Pause, _CoinPopup and _Scoreboard, which
 * the shop, social and tutorial parts read, so it has to run before them.
 */
using System.Collections.Generic;
using MenuStackManager;
using TMPro;
using UnityEngine;

namespace Example
{
	/// <summary>A played run: the leaf and its controls, the camera, the HUD, pause, the end of a run and its score screen.</summary>
	public static partial class Scenes
	{
		/// <summary>
		/// Returns the text component, not its object; callers reach the object and its renderer
		/// through it, as the coin popup's Currency does.
		/// </summary>
		static TextMeshPro Tmp(string name, GameObject parent)
		{
			GameObject go = Obj(name, parent);
			Add<MeshRenderer>(go);
			return Add<TextMeshPro>(go);
		}

		/// <summary>
		/// Returns the anchor's object, a new child of the camera that 2D Toolkit holds at the
		/// given anchor point.
		/// </summary>
		static GameObject Anchor(string name, GameObject camera, tk2dBaseSprite.Anchor point) =>
			Add<tk2dCameraAnchor>(Obj(name, camera), a => a.AnchorPoint = point).gameObject;

		static partial void RunParts()
		{
			// These three are looked up, not made: the intro and the flower must already sit under
			// _Root and the Manager on _Menus. A missing intro makes the assignment to its
			// LeafInstance throw.
			IntroController intro = _Root.GetComponentInChildren<IntroController>();
			OnGameStartAnimate flower = _Root.GetComponentInChildren<OnGameStartAnimate>();
			Manager menus = _Menus.GetComponent<Manager>();
			// LeafFlying must already be on _Leaf; the death and the explosion below are both
			// given it.
			LeafFlying flying = _Leaf.GetComponent<LeafFlying>();
			// The Leaf made here is kept on the intro, and the DeathExplosion below reaches it
			// through the intro.
			intro.LeafInstance = Add<Leaf>(_Leaf, l =>
			{
				l.GameInstance = _Game;
				l.LauncherIntro = flower;
				// The flight: launched at 45 degrees the leaf climbs for over 3 s, tips over at the top and dives past speed
				// 5, which is what the flying teacher waits for between the tutorial's dive, wave and surface.
				l.InitialSpeed = 20f;
				l.Gravity = -5f;
				l.HoopEffect = Add<ParticleSystem>(Obj("HoopEffect", _Leaf));
			});
			_Leaf.transform.rotation = Quaternion.Euler(0f, 0f, 45f);
			// One listener on the camera, shared with the LeafController below.
			OrientationListener orientation = Add<OrientationListener>(_Camera);
			Add<CameraFollowLeaf>(_Camera, c => c.Leaf = _Leaf);

			// The tutorial is built before the LeafController because the controller is handed it.
			_Tutorial = Add<TutorialController>(Obj("Tutorial", _Root), t => t.GameInstance = _Game);
			// Unity throws when a tag is set that the project does not define, so Tutorial and
			// Leaf must both exist as tags.
			_Tutorial.tag = "Tutorial";

			GameObject collider = Obj("Collider", _Leaf);
			collider.tag = "Leaf";
			Add<CircleCollider2D>(collider, c => c.radius = 0.2f);
			// Kinematic, so Unity's gravity and forces leave the collider alone and it moves only
			// with the leaf.
			Add<Rigidbody2D>(collider, r => r.isKinematic = true);
			GameObject graphic = Obj("Graphic", _Leaf);
			Add<SkeletonAnimation>(graphic, s => { s.loop = true; s.AnimationName = "Final1"; });
			Add<MeshRenderer>(graphic);
			Add<LeafAnimationController>(graphic);
			Add<LeafGraphicRotation>(graphic);

			Add<LeafIntro>(_Leaf, l => l.IntroControllerInstance = intro);
			LeafController controller = Add<LeafController>(_Leaf, c =>
			{
				c.GameInstance = _Game;
				c.TutorialControllerInstance = _Tutorial;
				c.Orientation = orientation;
				// The preview's fake leaf turns RotatingSpeed(1) degrees a fixed step: the wave's 2.85 s then turn 71 degrees.
				c.RotatingSpeed = AnimationCurve.Linear(0f, 0f, 1f, 0.5f);
				c.ControllerBlend = Linear();
			});
			Add<FlapController>(_Leaf, f =>
			{
				f.LeafObject = graphic;
				f.BlendCurve = Curve(0f, 0f, 0.5f, 1f, 1f, 0f);
				// One flap sound, on its own child of the leaf.
				f.Flap = new[] { Sound(Obj("Flap", _Leaf)) };
			});
			Add<LeafMaxHeight>(_Leaf);
			Add<LeafForceRotate>(_Leaf, f => f.RotationTime = 0.5f);
			Add<LeafWispTime>(_Leaf);
			Add<BarrelRollDetector>(_Leaf);
			Add<LeafMoonpower>(_Leaf, p => p.GameInstance = _Game);
			Add<LeafFire>(_Leaf, p => p.GameInstance = _Game);
			// Before LeafDeadLayer: a ghost power ended by the run's end puts the layers back before the dead layer is set.
			Add<LeafGhost>(_Leaf, p => p.GameInstance = _Game);
			Add<LeafFrictionController>(_Leaf);
			Add<Pausable>(_Leaf, p => p.DisableComponent = new MonoBehaviour[0]);
			Add<LeafDeadLayer>(_Leaf, d => { d.GameInstance = _Game; d.PhysicGameObjects = new[] { collider }; });
			// The LeafDead layer then collides with nothing: the loop runs over all 32 layers
			// Unity has, 0 to 31, LeafDead itself included.
			for (int layer = 0; layer < 32; layer++)
				Physics2D.IgnoreLayerCollision(LayerMask.NameToLayer("LeafDead"), layer);

			GameObject death = Skeleton("LeafDeath", _Root, false);
			Add<LeafDeath>(death, d => d.LeafInstance = flying);
			GameObject explosion = Obj("DeathExplosion", _Root);
			Add<MeshRenderer>(explosion, r => r.enabled = false);
			// Both death objects get the same LeafFlying; the explosion also gets the Leaf that
			// the intro holds.
			Add<DeathExplosion>(explosion, d => { d.LeafFlyingInstance = flying; d.LeafInstance = intro.LeafInstance; });

			GameObject meter = Obj("TouchMeter", _Root);
			Add<TouchMeter>(meter, m =>
			{
				m.Bar = new[] { Obj("Bar", meter) };
				m.Leaf = _Leaf;
				m.LeafController = controller;
				m.GameInstance = _Game;
			});

			// The in-run HUD: distance, pause and spin buttons, shown from the start of a run to its end.
			GameObject hud = Obj("HUD", _Camera);
			Add<OnGameStartEnable>(hud, h => h.GameInstance = _Game);
			Add<LeafDistance>(hud, d => { d.GameInstance = _Game; d.Text = Text("Distance", hud); });
			GameObject spin = Button("Spin", hud);
			Add<SpinControls>(spin, s => { s.LeafControllerInstance = controller; s.Buttons = new[] { Obj("Arrow", spin).transform }; });
			// The intro's StartText must be set, or reaching its object throws.
			Add<StartTextGameStart>(intro.StartText.gameObject, s =>
			{
				s.IntroControllerInstance = intro;
				s.Touch = Obj("Touch", s.gameObject, false);
			});

			// _Pause keeps the layer's object so the HUD button below can push it and the tutorial
			// can find the pause button later.
			Layer pause = Menu<Layer>("Pause");
			_Pause = pause.gameObject;
			Text("Caption", _Pause, "Paused");
			Add<PauseHighScore>(Text("HighScore", _Pause, "Best {0}M").gameObject);
			GameObject resume = Button("Resume", _Pause);
			// One button both clears the pause and pops the pause layer.
			Add<PauseGameButton>(resume, p => p.Pause = false);
			Add<tk2dUIPopMenu>(resume, p => p.Layer = pause);
			// Made after the pause layer, which this button pushes onto the Manager's stack as it
			// sets the pause.
			GameObject pauseButton = Button("Pause", hud);
			Add<PauseGameButton>(pauseButton, p => p.Pause = true);
			Add<tk2dUIPushMenu>(pauseButton, p => { p.Manager = menus; p.Menu = _Pause; });
			Add<OnPauseDisable>(pauseButton);

			// The coin popup that bonuses and gifts push.
			CoinPopupLayer popup = Menu<CoinPopupLayer>("CoinPopup");
			_CoinPopup = popup.gameObject;
			GameObject panel = Obj("Panel", _CoinPopup);
			popup.Message = Tmp("Message", panel);
			TextMeshPro coins = Tmp("Coins", panel);
			popup.Currency = Add<CurrencyTextAlignDouble>(coins.gameObject, c =>
			{
				c.Text = coins;
				c.Renderer = coins.GetComponent<MeshRenderer>();
				c.CoinIcon = new[] { Obj("CoinLeft", coins.gameObject), Obj("CoinRight", coins.gameObject) };
				// One offset for each of the two coin icons, both zero, since a new array holds
				// only zeros.
				c.CoinOffset = new Vector3[2];
			});
			popup.Intro = Add<CoinPopupIntro>(_CoinPopup, i => { i.Curve = Linear(); i.Popup = panel.transform; i.FromPos = new Vector3(0f, -10f, 0f); });
			// Close sits on the panel but pops the whole popup layer.
			Add<tk2dUIPopMenu>(Button("Close", panel), p => p.Layer = popup);

			// The coin popup must already exist, since the scoreboard keeps its object as
			// DistanceBonus.
			ScoreboardLayer score = Menu<ScoreboardLayer>("Scoreboard", s =>
			{
				s.BestScoreString = "BEST_SCORE";
				s.CurrentScoreString = "{0}M";
				s.DistanceBonus = _CoinPopup;
			});
			_Scoreboard = score.gameObject;
			score.BestScore = Tmp("Best", _Scoreboard);
			var rainbow = new Texture2D(3, 1);
			// A 3 by 1 strip: pixel 0 red, pixel 1 green, pixel 2 blue.
			rainbow.SetPixel(0, 0, Color.red); rainbow.SetPixel(1, 0, Color.green); rainbow.SetPixel(2, 0, Color.blue);
			Add<RainbowText>(score.BestScore.gameObject, r => { r.RainbowTexture = rainbow; r.enabled = false; });
			score.CurrentScore = Tmp("Current", _Scoreboard);
			score.DailyBestScore = Tmp("DailyBest", _Scoreboard);
			score.recordDistance = Add<RecordDistanceAward>(_Scoreboard);
			score.dailyRecordDistance = Add<DailyRecordAward>(_Scoreboard);
			tk2dSlicedSprite background = Add<tk2dSlicedSprite>(Obj("Background", _Scoreboard));
			// Intro and outro are given the same background sprite.
			score.Intro = Add<ScoreScreenIntro>(_Scoreboard, i => i.BackgroundSprite = background);
			score.Outro = Add<ScoreScreenOutro>(_Scoreboard, o => o.BackgroundSprite = background);
			GameObject retry = Button("Retry", _Scoreboard);
			Add<RetryButton>(retry, r => { r.Layer = score; r.RetrySpinner = Obj("Spinner", retry); });
			GameObject level = Button("Level", _Scoreboard);
			Add<tk2dSprite>(level);
			Add<EndRunLevelButton>(level, b => b.Levels = ShopDataLoader.Levels());
			// Given the finished scoreboard object as Prefab and the Manager found at the start.
			Add<EndRunShowScore>(Obj("EndRunShowScore", _Root), e => { e.GameInstance = _Game; e.ManagerInstance = menus; e.Prefab = _Scoreboard; });

			GameObject bank = Obj("Bank", _Root);
			// The coin, explosion and precache lists start empty rather than null.
			CurrencyManager currency = Add<CurrencyManager>(bank, c =>
			{
				c.CoinPrefab = new List<GameObject>();
				c.ExplosionPrefab = new List<GameObject>();
				c.PrecacheCount = new List<int>();
				c.MainCamera = _Camera.GetComponent<Camera>();
				c.GameInstance = _Game;
				c.Twenty = Obj("Twenty", bank, false);
				c.Five = Obj("Five", bank, false);
			});
			// BankManager reaches the coins through this one CurrencyManager.
			Add<BankManager>(bank, b => { b.GameInstance = _Game; b.Manager = currency; });

			GameObject messages = Obj("Messages", _Camera);
			// RunMessage holds the MessagePump, the pump holds the GameMessage, and that holds the
			// text and the animator, all on one object.
			GameMessage message = Add<GameMessage>(messages, m =>
			{
				m.TextMeshInstance = Text("Message", messages);
				m.AnimatorInstance = Add<Animator>(messages);
			});
			MessagePump pump = Add<MessagePump>(messages, p => p.GameMessageInstance = message);
			Add<RunMessage>(messages, r => { r.GameInstance = _Game; r.MessagePumpInstance = pump; });

			GameObject xp = Obj("XPBar", _Camera);
			// This one XPCalc is shared by the bar and the level text, and ShopParts later finds
			// it under _Root for the power unlocks.
			XPCalc calc = Add<XPCalc>(xp, x => { x.GameInstance = _Game; x.XPCurve = Curve(0f, 0f, 200f, 1f, 55000f, 15f); });
			Add<XPBar>(xp, b => { b.XPCalculator = calc; b.SlicedSprite = Add<tk2dSlicedSprite>(Obj("Fill", xp)); });
			Add<XPBarIntroOutro>(xp, b => b.BlendCurve = Linear());
			Add<XPBarLevel>(xp, b => { b.XPCalculator = calc; b.Text = Text("Level", xp); b.Explosion = Add<ParticleSystem>(Obj("Explosion", xp)); });
			Add<XPLevelSound>(xp, s => { s.XPLevelSFX = Sound(Obj("XPLevel", xp)); s.XPLeveledUpSFX = Sound(Obj("XPLeveledUp", xp)); });

			// The sign prefab gets its Text child before SignController is handed it.
			GameObject sign = Engine.Prefab("Sign");
			Text("Text", sign);
			Add<SignController>(Obj("Signs", _Root), s =>
			{
				s.SignPrefab = sign;
				s.GameInstance = _Game;
				// The two anchors, middle-left and upper-right, give the signs the view's left
				// edge and top-right corner.
				s.CamLeft = Anchor("CamLeft", _Camera, tk2dBaseSprite.Anchor.MiddleLeft).transform;
				s.CamTopRight = Anchor("CamTopRight", _Camera, tk2dBaseSprite.Anchor.UpperRight).transform;
				s.Leaf = _Leaf.transform;
				s.No1 = Obj("No1", s.gameObject).transform;
			});
		}
	}
}
