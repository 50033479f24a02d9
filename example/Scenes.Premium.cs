using MenuStackManager;
using UnityEngine;

namespace Example
{
	/// <summary>Premium: purchases through billing with their popups, restore, remove ads, and the ads that pay coins.</summary>
	public static partial class Scenes
	{
		/// <summary>A popup layer with its text and a close button.</summary>
		static GameObject Popup(string name, string key)
		{
			Layer layer = Menu<Layer>(name);
			Label(layer.gameObject, key);
			Add<tk2dUIPopMenu>(Button("Close", layer.gameObject), p => p.Layer = layer);
			return layer.gameObject;
		}

		static partial void PremiumParts()
		{
			Manager menus = _Menus.GetComponent<Manager>();
			GameObject ui = _UI;

			// Ads: the sponsored panel after a run (past the ad time) plays an ad when tapped.
			GameObject ads = Obj("Ads", ui), sponsored = Obj("SponsoredAd", ads, false);
			Add<UnityAdsTest>(ads, u =>
			{
				u.GameInstance = _Game; u.SkipShow = false; u.AdShowTime = 60f; u.AndroidID = "rewardedVideoAndroid"; u.iosID = "rewardedVideoIos";
				u.SponsoredAd = sponsored; u.SponseredAdText = Text("Text", sponsored, "Watch a video?");
				u.UpsellAd = Button("Upsell", sponsored).GetComponent<tk2dUIItem>(); u.CloseButton = Button("Close", sponsored);
				Add<SocialWindowClose>(u.CloseButton, c => c.SocialWindow = sponsored);
			});

			// Purchases: billing's answers credit the bank or show the restored or failed popup.
			GameObject purchases = Obj("Purchases", _Root);
			Add<PurchaseManager>(purchases);
			Add<PurchaseListener>(purchases, l => l.Blocker = Obj("Blocker", purchases, false));
			Add<PurchasableEvents>(purchases, e =>
			{
				e.BankManagerInstance = _Root.GetComponentInChildren<BankManager>(); e.Manager = menus; e.Prefab = _CoinPopup;
				e.Restored = Popup("Restored", "RESTORED"); e.Failed = Popup("PurchaseFailed", "PURCHASE_FAILED");
			});
			Add<AdWatchThanks>(purchases, a => { a.Manager = menus; a.Prefab = _CoinPopup; });
			Add<OnAdsPurchased>(purchases, o =>
			{
				o.Ads = new[] { ads };
				o.CameraAnchor = new[] { Add<tk2dCameraAnchor>(Obj("AdSpace", ui), a => { a.AnchorPoint = tk2dBaseSprite.Anchor.LowerCenter; a.AnchorOffsetPixels = new Vector2(0, 100); }) };
				o.LightningKey = Add<Key>(Obj("LightningKey", purchases, false), k => k.GameInstance = _Game);
			});

			// The Premium tab: restore, and remove ads with its price.
			Add<RestorePurchasesButton>(LabelButton("Restore", _PremiumList, "RESTORE_PURCHASES").gameObject);
			GameObject remove = Button("RemoveAds", _PremiumList);
			Add<tk2dUITweenItem>(remove);
			Add<RemoveAdsButton>(remove, r => { r.Loader = Obj("Loader", remove, false); r.BlendCurve = Linear(); });
			Add<WritePrice>(Text("Price", remove).gameObject);

			// The watch-ad prompt on the score screen: it rests above, where its outro ends, and slides in on every fifth.
			GameObject prompt = At("WatchAd", _Scoreboard, 0f, 1.5f);
			WatchAdPopup popup = Add<WatchAdPopup>(prompt, w => { w.Orientation = Add<OrientationListener>(prompt); w.Curve = Linear(); });
			Add<WatchAdsButton>(Button("Watch", prompt));
			Add<WatchAdsClose>(Button("Close", prompt), c => c.Popup = popup);
		}
	}
}
