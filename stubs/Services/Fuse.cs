// Stand-in for the Fuse ads SDK: an ad is always available, and a shown ad plays to its end on the next frame (reward, then close).
using System;
using UnityEngine;

namespace FuseMisc
{
	public enum FuseError { NONE }

	public struct RewardedInfo
	{
		public string ZoneId;
		public override string ToString() => "reward for zone " + ZoneId;
	}
}

public static class FuseSDK
{
	public static event Action<FuseMisc.RewardedInfo> RewardedAdCompletedWithObject;
	public static event Action AdWillClose;
	static Player _Current;

	/// <summary>A new start: no handler from an earlier one and no ad playing.</summary>
	internal static void Reset() { RewardedAdCompletedWithObject = null; AdWillClose = null; _Current = null; }

	public static bool IsAdAvailableForZoneID(string zoneId) => true;

	public static void ShowAdForZoneID(string zoneId)
	{
		if (_Current != null) return;
		Debug.Log("Ads: showing ad for zone " + zoneId);
		var go = new GameObject("FuseAd");
		UnityEngine.Object.DontDestroyOnLoad(go);
		_Current = go.AddComponent<Player>();
		_Current.Zone = zoneId;
	}

	/// <summary>Plays the ad: on its first Update it completes and closes, then goes.</summary>
	class Player : MonoBehaviour
	{
		internal string Zone;

		void Update()
		{
			_Current = null;
			Debug.Log("Ads: ad for zone " + Zone + " played to its end");
			RewardedAdCompletedWithObject?.Invoke(new FuseMisc.RewardedInfo { ZoneId = Zone });
			AdWillClose?.Invoke();
			Destroy(gameObject);
		}
	}
}
