/*
 * Builds the store and the title's power picker in code. ShopParts makes the UI camera, loads the
 * four data sets, and hands each to its list, its tab badge and the store's badge. The generic
 * helpers Row, List and Tab turn a data type into a row prefab, a scrolling list layer and the
 * store button that pushes that list. Powers unlock at set XP levels through the XPCalc under the
 * root, and the title gets one icon, dot and reveal explosion per power type. ShopParts reads
 * _Scoreboard and that XPCalc from RunParts, and _Title, so RunParts must have run first.
 */
using System;
using System.Linq;
using MenuStackManager;
using TMPro;
using UnityEngine;

namespace Example
{
	/// <summary>The shop: the UI camera, the store pushed from the title, one list a tab, the costumes, the new powers and their reveals.</summary>
	public static partial class Scenes
	{
		// Set by ShopParts, for the premium parts: the UI camera and the Premium tab's list.
		static GameObject _UI, _PremiumList;

		/// <summary>A translated text on its own child.</summary>
		static void Label(GameObject parent, string key) =>
			Add<TMPTranslated>(parent, t => { t.StringID = key; t.Text = Tmp("Label", parent); });

		/// <summary>
		/// Returns the button's tk2dUIItem, so Button must have given the object one; GetComponent
		/// yields null otherwise.
		/// </summary>
		static tk2dUIItem LabelButton(string name, GameObject parent, string key)
		{
			GameObject b = Button(name, parent);
			Label(b, key);
			return b.GetComponent<tk2dUIItem>();
		}

		/// <summary>A row prefab: sprite, buy/equip/active buttons, name, description, the price beside its coin, and a
		/// purchase hint for the entry named hint.</summary>
		static GameObject Row<TItem, THandler, T>(string hint = null, int coins = 0)
			where TItem : ShopUIItem<T> where THandler : Component where T : CommonStoreData
		{
			GameObject row = Engine.Prefab("Row");
			tk2dUIItem buy = LabelButton("Buy", row, "BUY");
			TextMeshPro price = Tmp("Price", row), description = Tmp("Description", row);
			Add<CurrencyTextAlign>(row, a => { a.CoinIcon = Obj("Coin", row); a.Text = price; a.Renderer = price.GetComponent<MeshRenderer>(); });
			Add<DescriptionBoxResize>(description.gameObject, d => { d.Orientation = Add<OrientationListener>(row); d.RightAnchor = Obj("Right", row).transform; });
			Add<TItem>(row, i =>
			{
				i.Sprite = Add<tk2dSprite>(Obj("Sprite", row));
				i.PurchaseButton = buy;
				i.EquipButton = LabelButton("Equip", row, "EQUIP");
				i.ActiveButton = LabelButton("Active", row, "ACTIVE");
				i.TMPName = Tmp("Name", row);
				i.TMPDescription = description;
				i.ChaChing = new AudioClip { name = "ChaChing" };
				// Without a hint the row gets an empty array. With one, it gets a single
				// GuidedStoreTouch on a Hint child made with false, which needs the given coins
				// and no earlier purchases and is aimed at the Buy button.
				i.GuidedTouch = hint == null ? new GuidedStoreTouch[0] : new[] { Add<GuidedStoreTouch>(Obj("Hint", row, false), g =>
				{
					g.TriggerPurchase = hint; g.RequiredCoins = coins; g.RequiredPurchases = new string[0]; g.UIItem = buy;
				}) };
			});
			Add<THandler>(row);
			return row;
		}

		/// <summary>A list layer: its rows made from the data when it opens, stacked down a margin apart.</summary>
		static GameObject List<TList, T>(string name, CommonScriptableData<T> data, GameObject row, GameObject failed)
			where TList : ShopMenuItems<T> where T : CommonStoreData
		{
			// Each list layer gets the same ShopIntro and ShopOutro as the store, and its Back
			// button pops it.
			Layer layer = Menu<Layer>(name, l => { l.Intro = Add<ShopIntro>(l.gameObject); l.Outro = Add<ShopOutro>(l.gameObject); });
			GameObject list = layer.gameObject;
			Add<tk2dUIPopMenu>(Button("Back", list), p => p.Layer = layer);
			Add<TList>(list, m =>
			{
				m.Prefab = row; m.ContentTransform = Obj("Content", list).transform; m.ScrollableArea = Add<tk2dUIScrollableArea>(list);
				// Every list shares the one NotEnoughCoins layer as FailedPurchase.
				m.StoreData = data; m.Margin = 1.5f; m.FailedPurchase = failed; m.Layer = layer; m.Orientation = Add<OrientationListener>(list);
			});
			return list;
		}

		/// <summary>A store tab: the button that pushes the list, with its new-item badge.</summary>
		static void Tab<TTag, T>(Layer store, GameObject list, CommonScriptableData<T> data) where TTag : NewTag<T> where T : CommonStoreData
		{
			// The tab is named after the list and labelled with its name in upper case: a list
			// object named Powers gives the key POWERS.
			tk2dUIItem tab = LabelButton(list.name, store.gameObject, list.name.ToUpperInvariant());
			Add<tk2dUIPushMenuLayer>(tab.gameObject, p => { p.Layer = store; p.Menu = list; });
			// The new-item badge is given the same data the list shows.
			Add<TTag>(Obj("New", tab.gameObject), t => t.Data = data);
		}

		static void Unlock<T>(GameObject go, SetPower.PowerType type, int level, XPCalc xp) where T : PowerUnlocked =>
			Add<T>(go, p => { p.PowerTypeUnlocked = type; p.LevelRequired = level; p.XPCalc = xp; });

		/// <summary>A title power icon, hidden, with its lock, shine and the explosion that reveals it.</summary>
		static GameObject Ability(GameObject explodes, GameObject abilities, SetPower.PowerType type)
		{
			// The explosion goes under explodes and the hidden icon under abilities, both named
			// after the type, as ShieldExplode and Shield.
			GameObject e = Obj(type + "Explode", explodes), icon = Obj(type.ToString(), abilities, false);
			SetPower power = Add<SetPower>(icon, p =>
			{
				p.Type = type; p.BaseColor = Color.white;
				p.AbilitySprite = Add<tk2dSprite>(Obj("Sprite", icon));
				p.ShineAnimation = Add<SkeletonAnimation>(Obj("Shine", icon));
				p.LockMaterial = new Material((Shader)null); p.LockTexture = new Texture2D(1, 1); p.LockCollectedTexture = new Texture2D(1, 1);
				p.BackgroundWood = Add<tk2dSprite>(Obj("Wood", icon));
			});
			// Icon and explosion point at each other: the power keeps RevealExplode, and the
			// explosion lists the power in PowerIcons.
			power.RevealExplode = Add<PowerRevealExplode>(e, x =>
			{
				x.Pieces = new[] { Obj("Piece", e) };
				// Kinematic, so physics leaves the piece where it is.
				Add<Rigidbody>(x.Pieces[0], r => r.isKinematic = true);
				x.Cracks = Add<tk2dSprite>(Obj("Cracks", e));
				x.BG = Add<tk2dSprite>(Obj("BG", e, false));
				x.PowerIcons = new[] { power };
				x.BlendCurve = Linear();
				x.CrackAnimation = Add<SkeletonAnimation>(Obj("Crack", e, false));
				x.Charge = new AudioClip { name = "Charge" }; x.Explode = new AudioClip { name = "Explode" };
			});
			return icon;
		}

		/// <summary>The reveals of a new power: a fake leaf (not named "Leaf") with fake powers, its wisps, the
		/// obstacle and the echoes, on one object.</summary>
		static void Reveals(GameObject parent)
		{
			GameObject reveal = Obj("PowerReveal", parent), fake = Obj("RevealLeaf", reveal, false);
			Add<FakeLeaf>(fake);
			GameObject green = Obj("GreenWisp", reveal, false), black = Obj("BlackWisp", reveal, false);
			Add<Wisp>(green, w => { w.Fake = true; w.Type = Wisp.WispType.Green; });
			Add<Wisp>(black, w => { w.Fake = true; w.Type = Wisp.WispType.Black; });
			GameObject bg = Obj("BlackBackGround", reveal, false), meter = Obj("WispCollectorMeter", reveal, false), overlay = Obj("BlackOverlay", reveal, false);
			Add<MeshRenderer>(bg);
			Add<tk2dSprite>(overlay);
			GameObject echo = Obj("Echo", reveal, false);
			Add<tk2dSprite>(echo);
			// Every reveal adds its fake power to the same fake leaf, which ends up with five fake
			// powers. The ghost reveal also gets an obstacle and the fake leaf's
			// SkeletonAnimation, and the echo reveal gets a controller whose LeafInstance is the
			// fake leaf.
			PowerReveal[] reveals =
			{
				Add<ShieldPowerReveal>(reveal, r => { r.PowerType = SetPower.PowerType.Shield; r.Power = Add<LeafMoonpower>(fake, p => { p.Fake = true; p.GameInstance = _Game; }); }),
				Add<GhostPowerReveal>(reveal, r =>
				{
					r.PowerType = SetPower.PowerType.Ghost; r.Power = Add<LeafGhost>(fake, p => { p.Fake = true; p.GameInstance = _Game; });
					r.Obstacle = Obj("Obstacle", reveal, false); r.LeafInstance = Add<SkeletonAnimation>(fake);
				}),
				Add<FireBatPowerReveal>(reveal, r => { r.PowerType = SetPower.PowerType.Fire; r.Power = Add<LeafFire>(fake, p => { p.Fake = true; p.GameInstance = _Game; }); }),
				Add<LightningPowerReveal>(reveal, r => { r.PowerType = SetPower.PowerType.Lightning; r.Power = Add<LeafLightning>(fake, p => { p.Fake = true; p.GameInstance = _Game; }); }),
				Add<EchoPowerReveal>(reveal, r =>
				{
					r.PowerType = SetPower.PowerType.Echo; r.Power = Add<LeafEcho>(fake, p => { p.Fake = true; p.GameInstance = _Game; });
					r.EchoSFX = Sound(Obj("EchoSFX", reveal));
					r.EchoControllerInstance = Add<EchoController>(Obj("Echoes", reveal), c =>
					{
						c.LeafInstance = fake; c.EchoInstances = new[] { Add<Echo>(echo, x => x.AlphaCurve = Linear()) };
					});
				}),
			};
			// The shared parts are set after the array, so all five reveals use the same fake
			// leaf, wisps, background, meter and overlay.
			foreach (PowerReveal r in reveals)
			{
				r.Leaf = fake; r.BlendCurve = Linear(); r.GreenWisps = new[] { green }; r.BlackWisps = new[] { black };
				r.BlackBackGround = bg; r.WispCollectorMeter = meter; r.BlackOverlay = overlay;
			}
		}

		static partial void ShopParts()
		{
			// The tag must be defined in the project, since Unity throws on an undefined one.
			GameObject ui = _UI = Obj("UI Camera", _Root);
			ui.tag = "MainUICamera";
			Add<tk2dCamera>(ui);

			// Each data set is loaded once, and the same object goes to its list, its tab badge
			// and the store's badge.
			CostumeData costumes = ShopDataLoader.Costumes();
			PowersData powers = ShopDataLoader.Powers();
			LevelsData levels = ShopDataLoader.Levels();
			PremiumData premium = ShopDataLoader.Premium();

			// Costumes: the leaf wears one skin and one trail, loaded by name from the assets.
			Add<LeafCostume>(_Leaf, c => { c.BatParent = Obj("Bat", _Leaf).transform; c.TrailParent = Obj("Trail", _Leaf).transform; c.Costumes = costumes; });
			// A Skin costume is registered under Costumes/Skin/ plus its CostumeTypeUnlocked name;
			// every other mod type goes under Costumes/Trails/.
			foreach (Costume c in costumes.Data)
				Engine.RegisterAsset((c.ModType == Costume.CostumeModType.Skin ? "Costumes/Skin/" : "Costumes/Trails/") + c.CostumeTypeUnlocked,
					Engine.Prefab(c.CostumeTypeUnlocked.ToString()));

			// Powers: what is unlocked, by XP level or by a buy.
			GameObject newPower = Obj("NewPower", _Root);
			// The XPCalc that RunParts put on the XP bar; without it the unlocks get null.
			XPCalc xp = _Root.GetComponentInChildren<XPCalc>();
			// Levels 0, 3, 6, 9 and 12: the shield needs none, then one more power every three
			// levels.
			Unlock<ShieldPowerUnlocked>(newPower, SetPower.PowerType.Shield, 0, xp);
			Unlock<GhostPowerUnlocked>(newPower, SetPower.PowerType.Ghost, 3, xp);
			Unlock<FireBatPowerUnlocked>(newPower, SetPower.PowerType.Fire, 6, xp);
			Unlock<LightningPowerUnlocked>(newPower, SetPower.PowerType.Lightning, 9, xp);
			Unlock<EchoPowerUnlocked>(newPower, SetPower.PowerType.Echo, 12, xp);

			// Not enough coins: the smallest pack that covers the price, and the best one.
			NotEnoughCoinsLayer poor = Menu<NotEnoughCoinsLayer>("NotEnoughCoins", l =>
			{
				Label(l.gameObject, "NOT_ENOUGH_COINS");
				l.Needed = Tmp("Needed", l.gameObject);
				l.NeededPrice = Tmp("NeededPrice", l.gameObject);
				l.BestPrice = Tmp("BestPrice", l.gameObject);
				l.NeededPurchaseButton = Add<PurchaseButton>(Button("Buy", l.gameObject), b => b.Layer = l);
				Add<tk2dUIPopMenu>(Button("Close", l.gameObject), p => p.Layer = l);
			});
			// The one layer every list uses as FailedPurchase.
			GameObject failed = poor.gameObject;

			Layer store = Menu<Layer>("Store", l => { l.Intro = Add<ShopIntro>(l.gameObject); l.Outro = Add<ShopOutro>(l.gameObject); });
			Add<tk2dUIPopMenu>(Button("Back", store.gameObject), p => p.Layer = store);
			// Costumes and Premium rows carry no purchase hint. The Powers row hints
			// GhostPowerUnlocked and the Levels row ForestHoops, both needing 5000 coins.
			Tab<NewTagCostumes, Costume>(store, List<CostumeMenuItems, Costume>("Costumes", costumes,
				Row<CostumeUIItem, CostumeUIHandler, Costume>(), failed), costumes);
			Tab<NewTagPowers, Power>(store, List<PowersMenuItems, Power>("Powers", powers,
				Row<PowerUIItem, PowersUIHandler, Power>(nameof(GhostPowerUnlocked), 5000), failed), powers);
			// Kept in a variable because three things use it: its store tab, the scoreboard's
			// level button and the Forest button inside it.
			GameObject levelList = List<LevelsMenuItems, Level>("Levels", levels, Row<LevelUIItem, LevelsUIHandler, Level>("ForestHoops", 5000), failed);
			Tab<NewTagLevels, Level>(store, levelList, levels);
			// The score screen's level button opens the same list.
			Add<tk2dUIPushMenuLayer>(_Scoreboard.GetComponentInChildren<EndRunLevelButton>().gameObject, p => { p.Layer = _Scoreboard.GetComponent<Layer>(); p.Menu = levelList; });
			GameObject forest = Button("Forest", levelList);
			Add<LoadLevel>(forest, l => { l.Level = LevelManager.Level.Forest; l.Layer = levelList.GetComponent<Layer>(); });
			Add<TMPLevelSwitch>(forest);
			_PremiumList = List<PremiumMenuItems, Premium>("Premium", premium, Row<PremiumUIItem, PremiumUIHandler, Premium>(), failed);
			Tab<NewTagPremium, Premium>(store, _PremiumList, premium);

			GameObject title = _Title.gameObject;
			// The title's Shop button pushes the store, with the ShopPush and ShopPop on the title
			// object handed over as its push and pop actions.
			tk2dUIItem shop = LabelButton("Shop", title, "SHOP");
			Add<tk2dUIPushMenuLayerPushPop>(shop.gameObject, p =>
			{
				p.Layer = _Title; p.Menu = store.gameObject; p.PushAction = Add<ShopPush>(title); p.PopAction = Add<ShopPop>(title);
			});
			// The store's badge is given all four data sets at once.
			Add<NewTagStore>(Obj("New", shop.gameObject), t => { t.Costumes = costumes; t.Levels = levels; t.Powers = powers; t.Premium = premium; });

			// The title's power picker: the explosions wake before the icons that use them.
			GameObject explodes = Obj("Explodes", title), abilities = Obj("Abilities", title);
			// Enum.GetValues gives the types in order of their values, and both arrays below are
			// built from this one array, so Powers[i] and Actives[i] belong to the same type.
			SetPower.PowerType[] types = (SetPower.PowerType[])Enum.GetValues(typeof(SetPower.PowerType));
			SetActiveAbility picker = Add<SetActiveAbility>(abilities, a =>
			{
				a.Powers = types.Select(t => Ability(explodes, abilities, t)).ToArray();
				a.Actives = types.Select(t => Obj(t + "Dot", abilities)).ToArray();
			});
			Add<IncrementPower>(Button("Next", title), i => { i.Ability = picker; i.Increment = 1; });
			Add<IncrementPower>(Button("Previous", title), i => { i.Ability = picker; i.Increment = -1; });
			// The reveals hang under the UI camera made at the start.
			Reveals(ui);
		}
	}
}
