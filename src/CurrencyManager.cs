/*
 * Pools coin objects by prefab index. GetCoin hands out a cached or new coin and tracks it as
 * active. Recycle deactivates a coin and returns it to its cache, both when it is collected and
 * when it passes behind the camera's left edge. A collection is forwarded through OnCoinCollected,
 * and the single explosion for that index plays where the coin was. Per-frame work runs through a
 * FastUpdate subscription that follows this component's enabled state.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CurrencyManager : MonoBehaviour {

	public System.Action<Currency> OnCoinCollected;
	public List<GameObject> CoinPrefab;
	public List<GameObject> ExplosionPrefab;
	public List<int> PrecacheCount;

	/// <summary>
	/// Indexed like CoinPrefab, with one inactive stack and one active list per prefab.
	/// </summary>
	List<List<GameObject>> _CachedCoins = new List<List<GameObject>>();
	List<List<GameObject>> _ActiveCoins = new List<List<GameObject>>();
	List<GameObject> _Explosions = new List<GameObject>();
	/// <summary>
	/// Maps each pooled coin to its Currency component. Recycle looks every coin up here, so coins
	/// must come from CreateCoin.
	/// </summary>
	Dictionary<GameObject, Currency> _CachedCurrency = new Dictionary<GameObject, Currency>();
	Dictionary<GameObject, tk2dSpriteAnimator> _ExplosionAnimations = new Dictionary<GameObject, tk2dSpriteAnimator>();
	Dictionary<GameObject, Renderer> _ExplosionRenderer = new Dictionary<GameObject, Renderer>();
	FastUpdate.Interpolation _Index;
	FastUpdate _FastUpdate;
	public Camera MainCamera;
	public static int ONE_VALUE_COIN = 0;
	public static int TEN_VALUE_COIN;
	public Game GameInstance;
	private tk2dCamera _tk2dCameraInstance;

	public GameObject Twenty;
	public GameObject Five;

	void Awake()
	{
		if (GlobalGameObject.GGO<FastUpdate>.Exists()) {
			_FastUpdate = GlobalGameObject.GGO<FastUpdate>.Instance;
		}
		
		if (_FastUpdate!=null) {
			_Index = _FastUpdate.Subscribe( FastUpdate );
		}
		
		if (_Index!=null) {
			_Index.Enabled = enabled;
		}

		// ExplosionPrefab needs at least as many entries as CoinPrefab, because one explosion is
		// made per coin index.
		for (int i=0; i<CoinPrefab.Count; ++i) {
			_CachedCoins.Add( new List<GameObject>() );
			_ActiveCoins.Add( new List<GameObject>() );

			GameObject gObj = Instantiate(ExplosionPrefab[i]) as GameObject;
			gObj.transform.parent = transform;
			_Explosions.Add(gObj);
			_ExplosionAnimations[gObj] = gObj.GetComponent<tk2dSpriteAnimator>();
			_ExplosionAnimations[gObj].AnimationCompleted += OnAnimationComplete;

			_ExplosionRenderer[gObj] = gObj.GetComponent<Renderer>();
			_ExplosionRenderer[gObj].enabled = false;
		}

		// Pads PrecacheCount with zeros so every coin index has a count. Example: three prefabs
		// and a list of [10] become [10, 0, 0].
		for (int i=PrecacheCount.Count; i<CoinPrefab.Count; ++i) {
			PrecacheCount.Add(0);
		}
		GameInstance.StartRun += StartRun;

		_tk2dCameraInstance = MainCamera.GetComponent<tk2dCamera>();
	}

	IEnumerator Start()
	{

		// PreCache Coins
		for (int i=0; i<PrecacheCount.Count; ++i) {
			for (int j=0; j<PrecacheCount[i]; ++j) {
				GameObject gObj = CreateCoin(i);
				_ActiveCoins[i].Add(gObj);
			}
		}

		// The precached coins stay active for two frames before they are all moved into the cache.
		yield return null;
		yield return null;


		// Force them all to cache
		for (int i=0; i<_ActiveCoins.Count; ++i) {
			// Iterates backwards because Recycle removes the coin from this same list.
			for (int j=_ActiveCoins[i].Count-1; j>=0; --j) {
				GameObject gObj = _ActiveCoins[i][j];
				Recycle(gObj);
			}
		}

	}

	private void StartRun()
	{

		// Disable particle effects
		Twenty.SetActive(false);
		Five.SetActive(false);

		// Force them all to cache
		for (int i=0; i<_ActiveCoins.Count; ++i) {
			for (int j=_ActiveCoins[i].Count-1; j>=0; --j) {
				GameObject gObj = _ActiveCoins[i][j];
				Recycle(gObj);
			}
		}
	}

	void OnDestroy()
	{
		if (_Index!=null) {
			_FastUpdate.Unsubscribe(_Index);
		}
	}

	void OnEnable()
	{
		if (_Index!=null) {
			_Index.Enabled = enabled;
		}
	}

	void OnDisable()
	{
		if (_Index!=null) {
			_Index.Enabled = false;
		}
	}

	void FastUpdate()
	{
		// Cutoff is the camera's left edge minus a 5.12 unit margin. Example: a camera at x 100
		// with xMin -5 gives a cutoff of 89.88.
		float cameraX = _tk2dCameraInstance.transform.position.x + _tk2dCameraInstance.ScreenExtents.xMin - 5.12f;

		for (int i=0; i<_ActiveCoins.Count; ++i) {
			for (int j=_ActiveCoins[i].Count-1; j>=0; --j) {
				GameObject gObj = _ActiveCoins[i][j];
				if (gObj.transform.position.x < cameraX) {
					Recycle(gObj);
				} 
			}
		}
	}
		
	public GameObject GetCoin(int index)
	{
		GameObject gObj = GetCachedCoin(index);
		if (gObj==null) {
			gObj = CreateCoin(index);
		}

		_ActiveCoins[index].Add(gObj);

		return gObj;
	}

	private GameObject GetCachedCoin(int index)
	{
		GameObject gObj = null;

		// Takes the most recently cached coin, so each cache works as a stack.
		if (_CachedCoins[index].Count>0) {
			gObj = _CachedCoins[index][_CachedCoins[index].Count-1];
			_CachedCoins[index].RemoveAt(_CachedCoins[index].Count-1);
			gObj.SetActive(true);
		}

		return gObj;
	}

	private GameObject CreateCoin(int index)
	{
		GameObject gObj = Instantiate(CoinPrefab[index]) as GameObject;
		gObj.transform.parent = transform;

		_CachedCurrency[gObj] = gObj.GetComponent<Currency>();
		_CachedCurrency[gObj].Index = index;
		// Subscribed once at creation, so a pooled coin keeps this handler each time it is reused.
		_CachedCurrency[gObj].OnCoinCollected += CoinCollected;

		return gObj;
	}

	private void CoinCollected(Currency coin)
	{
		if (OnCoinCollected!=null) {
			OnCoinCollected(coin);
		}
		Recycle(coin.gameObject);

		// Each index has only one explosion, so a second collection of the same kind moves it and
		// restarts it.
		_Explosions[coin.Index].transform.position = coin.transform.position;
		_ExplosionRenderer[_Explosions[coin.Index]].enabled = true;
		_ExplosionAnimations[_Explosions[coin.Index]].enabled = true;
		_ExplosionAnimations[_Explosions[coin.Index]].Play();

		// Coins worth 20 or 5 also show a matching extra effect at the coin's x and y, keeping the
		// effect's own z. StartRun hides both effects again.
		if(coin.Value == 20)
		{
			Twenty.SetActive(true);
			Twenty.transform.position = new Vector3(coin.transform.position.x, coin.transform.position.y, Twenty.transform.position.z);
		}

		if(coin.Value == 5)
		{
			Five.SetActive(true);
			Five.transform.position = new Vector3(coin.transform.position.x, coin.transform.position.y, Five.transform.position.z);
		}
	}

	private void Recycle(GameObject gObj)
	{
		int index = _CachedCurrency[gObj].Index;
		_ActiveCoins[index].Remove(gObj);
		_CachedCoins[index].Add(gObj);
		gObj.SetActive(false);
	}

	/// <summary>
	/// Hides the explosion when its animation ends, until the next collection shows it again.
	/// </summary>
	private void OnAnimationComplete(tk2dSpriteAnimator animator, tk2dSpriteAnimationClip clip)
	{
		_ExplosionRenderer[animator.gameObject].enabled = false;
		_ExplosionAnimations[animator.gameObject].enabled = false;
	}
}
