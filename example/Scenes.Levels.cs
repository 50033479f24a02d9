using System.Linq;
using TMPro;
using UnityEngine;

namespace Example
{
	/// <summary>The levels' ground and hazards: the Forest's ruins, the Dune's ground, worm, wind and blobs, and the hoops.</summary>
	public static partial class Scenes
	{
		/// <summary>An object at a local position.</summary>
		static GameObject At(string name, GameObject parent, float x, float y)
		{
			GameObject go = Obj(name, parent);
			go.transform.localPosition = new Vector3(x, y, 0f);
			return go;
		}

		static BoxCollider2D TriggerBox(GameObject go, float w, float h) =>
			Add<BoxCollider2D>(go, b => { b.isTrigger = true; b.size = new Vector2(w, h); });

		/// <summary>Common's part for hoops mode: the countdown text, hidden outside hoops mode.</summary>
		static partial void HoopParts()
		{
			GameObject timer = At("Timer", _Camera, 0f, 4f);
			Add<TimerCounter>(timer, t =>
			{
				t.GameInstance = _Game;
				t.Leaf = _Leaf.GetComponent<Leaf>();
				t.Mesh = Add<TextMeshPro>(timer);
				t.Middle = Obj("TimerMiddle", _Camera).transform;
				t.Bonus = Obj("TimerBonus", timer).transform;
			});
		}

		static partial void LevelParts(string name, GameObject root)
		{
			bool hoops = name.EndsWith("Hoops");
			HoopManager manager = hoops ? Hoops(root) : null;
			if (name.StartsWith("Forest")) Ruins(root, hoops);
			else Dune(root, manager);
		}

		/// <summary>The hoop pool named "HoopManager" with its hoop prefab, and the arrow to the next hoop.</summary>
		static HoopManager Hoops(GameObject root)
		{
			GameObject hoop = Engine.Prefab("Hoop");
			// As tall as the sky the leaf flies in, so a leaf that passes above or below a hoop still misses it.
			TriggerBox(hoop, 0.5f, 40f);
			GameObject model = Obj("Model", hoop);
			Add<Hoop>(hoop, h =>
			{
				h.HoopModel = model;
				h.HoopRenderer = Add<MeshRenderer>(model);
				h.Curve = Linear();
				h.Stars = Add<ParticleSystem>(Obj("Stars", hoop));
				h.FailStars = Obj("FailStars", hoop, false);
				h.Clip = new AudioClip { name = "Hoop" };
				h.MissClip = new AudioClip { name = "HoopMiss" };
			});
			HoopManager manager = Add<HoopManager>(Obj("HoopManager", root), m => { m.HoopPrefab = hoop; m.PrecacheCount = 4; });
			GameObject next = Obj("NextHoop", root);
			Add<tk2dSprite>(Obj("Arrow", next));
			Add<NextHoop>(next, n => n.HoopManagerInstance = manager);
			return manager;
		}

		/// <summary>The Forest's ground: the ruins streamed ahead of the leaf, and the parallax background.</summary>
		static void Ruins(GameObject root, bool hoops)
		{
			GameObject layout = Obj("Ruins", root);
			GameObject left = Anchor("BottomLeft", root, tk2dBaseSprite.Anchor.LowerLeft);
			GameObject right = Anchor("BottomRight", root, tk2dBaseSprite.Anchor.LowerRight);
			GameObject warning = Engine.Prefab("Warning");
			warning.SetActive(false);
			Add<SkeletonAnimation>(warning);
			Add<WarningSign>(warning, w => { w.BottomLeftAnchor = left; w.BottomRightAnchor = right; });
			// The column's wisps keep their Wisp off until hit, so a new run does not recycle them.
			GameObject black = WispPrefab();
			black.GetComponent<Wisp>().enabled = false;

			GameObject[] kinds =
			{
				Ruin("Arch", 1, 8f, hoops, r =>
				{
					// The arch's own span and height, below its coin row.
					GameObject zone = At("ShieldZone", r, 0f, 2f);
					TriggerBox(zone, 8f, 4f);
					Add<ShieldRuinCollider>(zone);
				}),
				Ruin("FireRuin", 2, 10f, hoops, r => Add<FireRuins>(At("Fire", r, 0f, 3f), f =>
				{
					Add<MeshRenderer>(f.gameObject);
					f.FireSound = Sound(f.gameObject);
				})),
				Ruin("LightningRuin", 3, 8f, hoops, r =>
				{
					GameObject strike = Trigger("Strike", r, 1.5f);
					strike.transform.localPosition = new Vector3(0f, 2f, 0f);
					Add<MeshRenderer>(strike);
					Add<LightningRuin>(strike, l =>
					{
						l.LightningInstance = Bolt("Bolt", r);
						l.VisibleInstance = Add<Visible>(strike);
						l.Fire = new AudioClip { name = "Lightning" };
					});
				}),
				Ruin("BlackRuin", 2, 6f, hoops, r =>
				{
					GameObject area = At("WarningArea", r, -10f, 6f);
					TriggerBox(area, 16f, 30f);
					Add<BlackWispSpawner>(At("BlackWisps", r, 0f, 10f), b =>
					{
						b.WispObject = black;
						b.Warning = warning;
						b.WarningAreaInstance = Add<WarningArea>(area);
					});
				}),
			};
			GameObject start = At("RuinsStart", layout, 22f, 0f), end = At("RuinsEnd", layout, -100f, 0f);
			foreach (GameObject trigger in new[] { start, end })
			{
				// Wider than two frames of a fast leaf, which one fixed step can see at once.
				TriggerBox(trigger, 4f, 60f);
				Add<RuinsSpawnCollider>(trigger);
			}
			Add<RuinsLayout>(layout, r =>
			{
				// Three of each, so the pool always holds one while two batches are out.
				r.NodePrefabs = kinds.SelectMany(k => new[] { k, k, k }).ToArray();
				r.ScoreDistribution = AnimationCurve.Linear(0f, 1f, 1f, 3f);
				r.HeightDistribution = AnimationCurve.Linear(0f, -2f, 1f, 2f);
				r.RuinsStart = start;
				r.RuinsEnd = end;
				r.breakTime = 20f;
				r.RuinsNodeCount = 20;
			});

			GameObject back = Obj("Parallax", root);
			Add<ParallaxLayer>(back, p =>
			{
				p.Layers = new[] { -12f, 0f, 12f }.Select(x => Add<tk2dSprite>(At("Tile", back, x, -2f)).gameObject).ToArray();
				p.Scale = 0.5f;
			});
		}

		/// <summary>A ruin prefab: its node, a wall that ends the run, its mesh, a row of coins, and a hoop in hoops mode.</summary>
		static GameObject Ruin(string name, int score, float width, bool hoops, System.Action<GameObject> parts)
		{
			GameObject ruin = Engine.Prefab(name);
			Add<RuinPrefabNode>(ruin, n => { n.Score = score; n.Width = width; });
			// The wall stands on the node as high as its mesh, above the fall line at y -3.
			GameObject wall = At("Wall", ruin, 0f, 2f);
			TriggerBox(wall, width * 0.6f, 4f);
			Add<RuinsCollide>(wall);
			GameObject mesh = Obj("Mesh", ruin);
			Add<MeshFilter>(mesh);
			Add<MeshRenderer>(mesh);
			Add<RuinsMesh>(mesh, m =>
			{
				m.From = At("From", mesh, -width / 2, 0f);
				m.To = At("To", mesh, width / 2, 0f);
				m.segmentCurve = Curve(0f, 0f, 0.5f, 4f, 1f, 0f);
			});
			GameObject coins = At("Coins", ruin, -8f, 6f);
			Add<Respawnable>(coins);
			Add<CurrencySpawner>(coins);
			if (hoops)
			{
				GameObject spawner = At("HoopSpawner", ruin, 0f, 9f);
				Add<Respawnable>(spawner);
				Add<HoopSpawner>(spawner);
			}
			parts(ruin);
			return ruin;
		}

		/// <summary>The Dune's ground that follows the leaf, its coins, wisps and blobs, the worm, the wind, and the hoops in hoops mode.</summary>
		static void Dune(GameObject root, HoopManager manager)
		{
			GameObject ground = Obj("Ground", root);
			Add<MeshFilter>(ground);
			Add<MeshRenderer>(ground);
			GameObject contact = Trigger("GroundCollider", ground, 2f);
			Add<RuinsCollide>(contact);
			DuneMesh dune = Add<DuneMesh>(ground, d =>
			{
				d.segmentCurve = Curve(0f, 0f, 0.6f, 1.5f, 1f, 0f);
				d.ScaleCurve = AnimationCurve.Linear(10f, 0f, 400f, 3f);
				d.Collider = contact;
			});
			Add<DuneColorize>(root, c => c.Dune = dune);

			GameObject blob = Engine.Prefab("Blob");
			blob.SetActive(false);
			Add<CircleCollider2D>(blob, c => { c.isTrigger = true; c.radius = 0.5f; });
			Add<RuinsCollide>(blob);
			Add<Blob>(blob, b =>
			{
				b.Velocity = -1.5f;
				b.SpawnSFX = new AudioClip { name = "Blob" };
				b.Animation = Add<SkeletonAnimation>(blob, s => { s.loop = true; s.AnimationName = "walking"; });
			});
			GameObject explosion = Engine.Prefab("WispExplosion");
			Add<ParticleSystem>(explosion);

			// Ahead of the leaf and off screen, where the dune's coins, wisps, blobs and hoops appear.
			GameObject spawners = Obj("Spawners", root);
			Add<FollowLeafPosition>(spawners, f => { f.Offset = new Vector3(8f, 0f, 0f); f.SpeedScale = 0f; });
			Add<DuneCurrencySpawner>(spawners, s => { s.Dune = dune; s.Yoffset = 1.5f; s.ConstSpawnRate = 20f; });
			Add<WispExplosions>(spawners, w => w.Prefab = explosion);
			Add<DunePowerupSpawner>(spawners, s =>
			{
				s.Dune = dune;
				// Green, so the worm eats them; they hover where they are placed above the dune.
				s.Prefab = WispPrefab();
				s.Prefab.tag = "Green";
				s.Prefab.GetComponent<WispPatterns>().MaxSpeed = 0f;
				s.Anchor = root;
				s.WispType = Wisp.WispType.Green;
				s.Variance = Linear();
				s.Width = 4f;
				s.Height = 3f;
				s.ConstSpawnRate = 60f;
				s.Precache = 0;
			});
			Add<DuneBlobSpawner>(spawners, s =>
			{
				s.Dune = dune;
				s.Prefab = blob;
				s.Anchor = root;
				s.ConstSpawnRate = 80f;
				s.ActivateDistance = 20f;
				s.Precache = 0;
			});
			if (manager != null)
				Add<HoopDuneSpawner>(spawners, s => { s.Manager = manager; s.Dune = dune; s.Yoffset = 3f; s.ConstSpawnRate = 100f; });

			GameObject worm = Obj("Worm", root);
			GameObject body = Trigger("Body", worm, 1f);
			Add<DuneWormCollide>(body, c => c.HitClip = new AudioClip { name = "WormEat" });
			Add<DuneWormCoinPoop>(body);
			GameObject strip = Obj("WarningStrip", body);
			Add<WarningStrip>(strip, s => { s.Sprite = Add<tk2dSprite>(strip); s.BlendCurve = Linear(); });
			Add<DuneWorm>(worm, w => { w.Worm = body.transform; w.SpawnSFX = new AudioClip { name = "Worm" }; });

			GameObject gust = At("Wind", root, -50f, 0f);
			TriggerBox(gust, 3f, 20f);
			Add<WindFollowDune>(gust, f => f.DuneMeshInstance = dune);
			Add<WindRotate>(Obj("Swirl", gust), r => r.Factor = 5f);
			Wind wind = Add<Wind>(gust, w =>
			{
				w.Speed = 20f;
				w.Factor = 6f;
				w.Trails = new[] { Add<TrailRenderer>(Obj("Trail", gust)) };
				w.WindSound = new[] { Sound(gust) };
			});
			Add<DuneWindController>(Obj("WindController", root), c => c.WindInstance = wind);
			GameObject area = Obj("WindArea", root);
			TriggerBox(area, 6f, 30f);
			Add<WindArea>(area, a => a.WindInstance = wind);
		}
	}
}
