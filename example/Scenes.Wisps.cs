using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Example
{
	/// <summary>What a run meets: the leaf's powers and their effects, the wisp counter, coins, bonuses and keys in
	/// Common; the wisp and coin spawners in the forest levels.</summary>
	public static partial class Scenes
	{
		static partial void WispParts()
		{
			GameObject root = _Root, leaf = _Leaf, hud = _Camera;
			Leaf leafc = leaf.GetComponent<Leaf>();
			// The ghost leaf's layer passes through what lies on the default one: wisps, ruins, coins and keys.
			Physics2D.IgnoreLayerCollision(LayerMask.NameToLayer("GhostLeaf"), 0);

			// The moon power and fire are on the leaf already: its friction reads them.
			LeafMoonpower moon = leaf.GetComponent<LeafMoonpower>();
			LeafFire fire = leaf.GetComponent<LeafFire>();
			LeafLightning lightning = Add<LeafLightning>(leaf, p => p.GameInstance = _Game);
			LeafGhost ghost = leaf.GetComponent<LeafGhost>();
			LeafEcho echo = Add<LeafEcho>(leaf, p => p.GameInstance = _Game);
			LeafPower[] powers = { moon, fire, lightning, ghost, echo };

			// Shield (the moon power): the aura and the shield's skeleton.
			Add<LeafMoonbeamController>(leaf, m => m.MoonAura = Glow("MoonAura", leaf));
			Add<ShieldController>(Skeleton("Shield", leaf, false), s => s.LeafMoonpowerInstance = moon);
			// Fire: its particles, and the explosion that follows the leaf and bursts the wisps it touches.
			Add<LeafFireParticle>(leaf, f => { f.FirePower = fire; f.Particle = Add<ParticleSystem>(Obj("FireParticles", leaf)); });
			GameObject boom = Obj("Explosion", root);
			leafc.FireHit = new AudioClip { name = "FireHit" };
			leafc.ExplosionInstance = Add<Explosion>(boom, e =>
			{
				e.ExplodeOne = Add<tk2dSprite>(Obj("One", boom, false));
				e.ExplodeTwo = Add<tk2dSprite>(Obj("Two", boom, false));
				e.BlendCurve = Linear();
				e.AlphaBlendCurve = Linear();
				e.FirePower = fire;
				e.Particles = Add<ParticleSystem>(boom);
			});
			// Lightning: the glow and the bug that orbits the leaf and strikes red and black wisps.
			Add<LeafLightningGlow>(Glow("LightningGlow", leaf).gameObject, g => g.LeafLightningInstance = lightning);
			GameObject bugs = Obj("Bugs", root);
			Add<HideBug>(bugs, h => { h.LeafInstance = leaf.GetComponent<LeafFlying>(); h.GameInstance = _Game; });
			GameObject bug = Trigger("LightningBug", bugs, 0.3f, "LightningBug");
			Add<MeshRenderer>(bug);
			Add<LightningBug>(bug, b =>
			{
				b.Leaf = leaf.transform;
				b.LeafInstance = leafc;
				b.LightningEffect = Bolt("Lightning", bug);
				b.MaxRadius = 1.2f;
				b.TimeMultiply = 4f;
				b.FireSound = new AudioClip { name = "Zap" };
			});
			// Ghost: the leaf's colliders move to the ghost layer and its look changes.
			Add<LeafGhostCollider>(leaf, g =>
			{
				g.LeafGhostInstance = ghost;
				g.PhysicGameObjects = leaf.GetComponentsInChildren<Collider2D>().Select(c => c.gameObject).Distinct().ToArray();
			});
			Add<GhostEffect>(leaf.GetComponentInChildren<LeafAnimationController>().gameObject, g => { g.LeafGhostInstance = ghost; g.TargetShader = new Shader { name = "Ghost" }; });
			// Echo: echoes fired ahead of the leaf turn the red and black wisps they meet green.
			EchoController echoes = Add<EchoController>(Obj("Echoes", root), c =>
			{
				c.LeafInstance = leaf;
				c.LeafEchoInstance = echo;
				c.ReloadTime = 0.4f;
				c.Convert = new AudioClip { name = "Convert" };
				c.EchoInstances = new[] { EchoObj("Echo1", c.gameObject), EchoObj("Echo2", c.gameObject), EchoObj("Echo3", c.gameObject) };
			});

			// The green streak counter, and the wisp sounds.
			GameObject counter = Obj("WispCounter", hud);
			counter.transform.localPosition = new Vector3(-1.5f, 4.8f, 1f);
			Add<WispCounter>(counter, w =>
			{
				w.LeafInstance = leafc;
				w.Powers = powers;
				w.GameInstance = _Game;
				w.Counters = Enumerable.Range(1, 5).Select(i => Add<tk2dSprite>(Obj("Counter" + i, counter), s => s.transform.localPosition = new Vector3(i * 0.5f, 0f, 0f))).ToArray();
				w.Bars = new[] { Add<tk2dSlicedSprite>(Obj("Bar", counter)) };
				w.CollectWisps = Add<CollectWisps>(Obj("CollectWisp", counter), c => { Add<tk2dSprite>(c.gameObject); c.BlendCurve = Linear(); });
				w.OffColor = Color.white;
				w.OnColor = Color.green;
				w.BlueColor = Color.blue;
			});
			GameObject good = Obj("OnWispHitGood", root);
			Sound(good);
			Add<OnWispHitGood>(good, g =>
			{
				g.LeafInstance = new[] { leafc };
				g.Audio2 = Sound(Obj("Good", good));
				g.GoodWispOverload = Sound(Obj("Overload", good));
				g.Powers = powers;
				g.GameInstance = _Game;
			});
			GameObject bad = Obj("OnWispHitBad", root);
			Add<OnWispHitBad>(bad, b => { b.LeafInstance = new[] { leafc }; b.LaunchClips = new[] { Sound(Obj("Bad", bad)) }; });

			// Coins: placed ones (1), the moving ones of the forest (5) and the dune worm's (20); the coin text.
			CurrencyManager coins = root.GetComponentInChildren<CurrencyManager>();
			BankManager bank = root.GetComponentInChildren<BankManager>();
			coins.CoinPrefab = new List<GameObject> { Coin("Coin", 1), Coin("MovingCoin", 5, true), Coin("WormCoin", 20) };
			coins.ExplosionPrefab = new List<GameObject> { CoinBurst(), CoinBurst(), CoinBurst() };
			coins.PrecacheCount = new List<int> { 32, 4, 2 };
			GameObject count = Obj("CoinCount", hud);
			count.transform.localPosition = new Vector3(1.5f, 5f, 1f);
			Add<CurrencyTextAlign>(count, a =>
			{
				a.Text = Add<TMPro.TextMeshPro>(count);
				a.Renderer = Add<MeshRenderer>(count);
				a.CoinIcon = Obj("CoinIcon", count);
				a.CoinOffset = new Vector3(-0.3f, 0f, 0f);
			});
			Add<CurrencyCount>(count, c => { c.GameInstance = _Game; c.Bank = bank; c.Renderers = new Renderer[] { count.GetComponent<MeshRenderer>() }; });
			Add<CoinDoublerText>(Add<tk2dSprite>(Obj("CoinDoubler", count), s => s.SetSprite("x2")).gameObject, d => d.GameInstance = _Game);

			// Bonuses: each pays its Value into the bank and shows its text.
			GameObject bonuses = Obj("Bonuses", hud);
			bonuses.transform.localPosition = new Vector3(0f, 2f, 1f);
			Add<BonusTextManager>(bonuses, m => { m.Leaf = leaf; m.TextPrefab = BonusTextPrefab(); });
			Add<BonusCurrency>(bonuses, b => b.Bank = bank);
			Bonus<CloseCallBonus>(bonuses, 10, "BONUS_CLOSE_CALL", b => { b.LeafInstance = leafc; b.WispsNeeded = 1; });
			Bonus<Collect>(bonuses, 20, "BONUS_STREAK", b => { b.LeafInstance = leafc; b.TriggerValue = 10; });
			Bonus<FireOne>(bonuses, 25, "BONUS_FIRE_ONE", b => { b.LeafInstance = leafc; b.Power = fire; b.TriggerValue = 3; });
			Bonus<FireTwo>(bonuses, 25, "BONUS_FIRE_TWO", b => { b.LeafInstance = leafc; b.Power = fire; b.TriggerValue = 3; });
			Bonus<FireThree>(bonuses, 50, "BONUS_FIRE_THREE", b => { b.LeafInstance = leafc; b.Power = fire; b.TriggerValue = 3; });
			Bonus<ShieldOne>(bonuses, 25, "BONUS_SHIELD_ONE", b => { b.LeafInstance = leafc; b.Power = moon; b.TimeTrigger = 2f; });
			Bonus<ShieldTwo>(bonuses, 25, "BONUS_SHIELD_TWO", b => { b.LeafInstance = leafc; b.Power = moon; b.TimeTrigger = 2f; });
			Bonus<ShieldThree>(bonuses, 50, "BONUS_SHIELD_THREE", b => { b.LeafInstance = leafc; b.Power = moon; b.TriggerValue = 10; });
			Bonus<LightningOne>(bonuses, 25, "BONUS_LIGHTNING", b => { b.LeafInstance = leafc; b.Power = lightning; b.TriggerValue = 3; });
			Bonus<EchoOne>(bonuses, 25, "BONUS_ECHO", b => { b.LeafInstance = leafc; b.Power = echo; b.Echo = echoes; b.TriggerValue = 3; });

			// Keys: shown 20 units ahead once the run passes their distance, each with its own way of moving; at y 7.5, over
			// the ruins' walls (up to y 6), zones and lightning, and under the black columns (from y 9.5).
			GameObject keys = Obj("Keys", root);
			Sound(keys);
			Key[] all =
			{
				KeyObj("KeyForest", keys, 300, 7.5f, k => { }),
				KeyObj("KeyGhost", keys, 600, 7.5f, k => Add<KeyGhost>(k, g =>
				{
					g.Skeleton = k.GetComponent<SkeletonAnimation>();
					g.ColliderInstance = k.GetComponentInChildren<Collider2D>();
					g.Particles = Add<ParticleSystem>(Obj("Particles", k));
				})),
				KeyObj("KeyRunner", keys, 900, 7.5f, k => { Add<KeyHorizontalMovement>(k); Add<KeySinusoidalSpeed>(k); }),
				KeyObj("KeyBobbing", keys, 1200, 7.5f, k => Add<KeySinusoidalVertical>(k)),
				KeyObj("KeyTeleporter", keys, 1500, 8f, k => Add<KeyTeleporter>(k, t => { t.LightningInstance = Bolt("Lightning", k); t.TopY = 8f; t.BottomY = 7f; })),
				KeyObj("KeySparking", keys, 1800, 7.5f, k => Add<KeyTeleporterRandom>(k, t => t.LightningInstance = Bolt("Lightning", k))),
			};
			Add<KeyCollector>(keys, c =>
			{
				c.Keys = all;
				c.PS = Add<ParticleSystem>(Obj("KeyParticles", keys));
				c.ExplosionAnimation = Add<SkeletonAnimation>(Obj("KeyExplosion", keys));
				c.GoldColor = new Color(1f, 0.84f, 0f, 1f);
			});
		}

		/// <summary>The wisp and coin spawners of the forest levels, following the leaf.</summary>
		static partial void LevelWisps(string name, GameObject root)
		{
			if (name != "Forest" && name != "ForestHoops") return;
			GameObject pool = Obj("Wisps", root), wisp = WispPrefab();
			pool.transform.position = new Vector3(0f, -30f, 0f);
			WispSpawner("GreenWisps", root, pool, wisp, Wisp.WispType.Green, 4f, 0f);
			WispSpawner("RedWisps", root, pool, wisp, Wisp.WispType.Red, 10f, 150f);
			GameObject coins = Obj("MovingCoins", root);
			Add<FollowLeafPosition>(coins, f => f.Offset = new Vector3(2f, 0f, 0f));
			Add<TenCurrencySpawner>(coins, s => { s.Precache = 0; s.ConstSpawnRate = 15f; s.Width = 3f; s.Height = 4f; });
		}

		/// <summary>A wisp: its trigger, body and fall, its particles for black, and the wider close-call trigger with a body of its own.</summary>
		public static GameObject WispPrefab()
		{
			GameObject w = Engine.Prefab("Wisp");
			Add<CircleCollider2D>(w, c => c.isTrigger = true);
			Add<Rigidbody2D>(w);
			Add<WispPatterns>(w);
			Add<MeshRenderer>(w);
			Add<tk2dSprite>(w);
			Add<Visible>(w);
			GameObject black = Obj("BlackParticles", w);
			Add<ParticleSystem>(black);
			Wisp wisp = Add<Wisp>(w, x =>
			{
				x.GreenWispColor = Color.green;
				x.RedWispColor = Color.red;
				x.BlackWispColor = Color.black;
				x.BlackParticles = black;
				x.GreenRadius = 0.3f;
				x.RedRadius = 0.3f;
				x.BlackRadius = 0.35f;
			});
			GameObject near = Trigger("CloseCall", w, 0.9f);
			Add<Rigidbody2D>(near, r => r.isKinematic = true);
			Add<WispCloseCall>(near, c => c.Wisp = wisp);
			return w;
		}

		static void WispSpawner(string name, GameObject root, GameObject pool, GameObject prefab, Wisp.WispType type, float rate, float from)
		{
			GameObject s = Obj(name, root);
			Add<FollowLeafPosition>(s, f => f.Offset = new Vector3(3f, 2.5f, 0f));
			Add<WispExplosions>(s, e => { e.Prefab = Engine.Prefab(name + "Burst"); Add<ParticleSystem>(e.Prefab); });
			Add<PowerupSpawner>(s, p =>
			{
				p.Prefab = prefab;
				p.Anchor = pool;
				p.Precache = 4;
				p.ConstSpawnRate = rate;
				p.Width = 3f;
				p.Height = 6f;
				p.Yoffset = 0f;
				p.BaseMaxSpeed = 1.5f;
				p.Variance = AnimationCurve.Linear(0f, 0f, 60f, 0.5f);
				p.WispType = type;
				p.ActivateDistance = from;
			});
		}

		/// <summary>An object with a trigger circle, tagged as the code looks it up.</summary>
		static GameObject Trigger(string name, GameObject parent, float radius, string tag = "Untagged", bool active = true)
		{
			GameObject go = Obj(name, parent, active);
			go.tag = tag;
			Add<CircleCollider2D>(go, c => { c.isTrigger = true; c.radius = radius; });
			return go;
		}

		/// <summary>A sprite whose renderer is hidden until its effect shows it.</summary>
		static tk2dSprite Glow(string name, GameObject parent)
		{
			GameObject go = Obj(name, parent);
			Add<MeshRenderer>(go, r => r.enabled = false);
			return Add<tk2dSprite>(go);
		}

		static GameObject Skeleton(string name, GameObject parent, bool shown)
		{
			GameObject go = Obj(name, parent);
			Add<SkeletonAnimation>(go);
			Add<MeshRenderer>(go, r => r.enabled = shown);
			return go;
		}

		/// <summary>A lightning bolt drawn from its object to where it is fired.</summary>
		static Lightning Bolt(string name, GameObject parent)
		{
			GameObject go = Obj(name, parent);
			Add<MeshFilter>(go);
			Add<MeshRenderer>(go);
			return Add<Lightning>(go, l =>
			{
				l.StartPosition = Add<ParticleSystem>(Obj("Start", go)).gameObject;
				l.EndPosition = Add<ParticleSystem>(Obj("End", go)).gameObject;
				l.CameraInstance = _Camera;
				l.BlendCurve = Linear();
				l.AlphaBlendCurve = AnimationCurve.Linear(0f, 1f, 1f, 0f);
			});
		}

		static Echo EchoObj(string name, GameObject parent)
		{
			GameObject go = Trigger(name, parent, 0.6f, "Echo", false);
			Add<tk2dSprite>(go);
			return Add<Echo>(go, e => { e.Speed = 3f; e.LifeTime = 1.5f; e.AlphaCurve = AnimationCurve.Linear(0f, 1f, 1f, 0f); });
		}

		static GameObject Coin(string name, int value, bool moving = false)
		{
			GameObject go = Engine.Prefab(name);
			go.transform.position = new Vector3(-100f, -30f, 0f);
			Add<CircleCollider2D>(go, c => { c.isTrigger = true; c.radius = 0.25f; });
			Add<MeshRenderer>(go);
			Add<tk2dSprite>(go);
			Add<Currency>(go, c => { c.Value = value; c.Clip = new AudioClip { name = "Coin" }; });
			if (moving) Add<SinCurrency>(go, s => { s.Velocity = 0.5f; s.SinHeight = 0.5f; s.SinSpeed = 2f; });
			return go;
		}

		static GameObject CoinBurst()
		{
			GameObject go = Engine.Prefab("CoinBurst");
			Add<MeshRenderer>(go);
			Add<tk2dSpriteAnimator>(go, a => a.DefaultClip = new tk2dSpriteAnimationClip { name = "Burst", frameCount = 8 });
			return go;
		}

		static GameObject BonusTextPrefab()
		{
			GameObject go = Engine.Prefab("BonusText");
			Add<BonusText>(go, t =>
			{
				t.Text = Add<TMPro.TextMeshPro>(Obj("Text", go), x => x.fontSize = 4f);
				t.Plus = Add<TMPro.TextMeshPro>(Obj("Plus", go), x => x.fontSize = 4f);
				t.Sprite = Add<tk2dSprite>(Obj("Coin", go));
				t.Offset = 0.3f;
				t.YOffset = 0.5f;
				t.IntroAlpha = AnimationCurve.Linear(0f, 1f, 1f, 0f);
				t.IntroPos = Linear();
			});
			return go;
		}

		static T Bonus<T>(GameObject parent, int value, string id, Action<T> set) where T : Bonus =>
			Add<T>(Obj(typeof(T).Name, parent), b => { b.Value = value; b.StringID = id; b.GameInstance = _Game; set(b); });

		/// <summary>A key, saved under its name: a kinematic body holding the trigger child, and its skeleton.</summary>
		static Key KeyObj(string name, GameObject parent, float distance, float y, Action<GameObject> movers)
		{
			GameObject go = Skeleton(name, parent, true);
			go.transform.position = new Vector3(-50f, y, 0f);
			Add<Rigidbody2D>(go, r => r.isKinematic = true);
			Add<BoxCollider2D>(Obj("Collider", go), c => { c.isTrigger = true; c.size = new Vector2(0.6f, 0.6f); });
			movers(go);
			return Add<Key>(go, k => { k.GameInstance = _Game; k.DistanceRequired = distance; });
		}
	}
}
