/*
 * Lays out an endless strip of ruins from pooled prefab instances grouped by the score each
 * RuinPrefabNode declares. Awake creates one instance per prefab slot and parks it to the left,
 * and Start moves them all into per-prefab queues two frames later. Each time a Leaf passes the
 * start or end trigger, OnTriggerPassed picks a prefab whose score fits a budget from
 * ScoreDistribution, places a queued instance at the running offset and a height from
 * HeightDistribution, moves RuinsEnd past it, and recycles the instance placed two passes earlier.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class RuinsLayout : MonoBehaviour
{
	public System.Action OnRuinsSpawned;

	public GameObject[] NodePrefabs;

	public GameObject ForcePrefab;

	public Game GameInstance;

	public float breakTime = 50f;

	public int RuinsNodeCount = 50;

	public AnimationCurve ScoreDistribution;
	public AnimationCurve HeightDistribution;

	public GameObject RuinsStart;
	public GameObject RuinsEnd;

	private int _CurrentLevel;

	private int _ActivateSpawnedList;
	private int _RecycleIndex;

	/// <summary>
	/// Idle instances per prefab; GetCachedGameObject takes from these queues and Recycle fills
	/// them.
	/// </summary>
	private Dictionary<GameObject, Queue<GameObject>> _CachedInstances = new Dictionary<GameObject, Queue<GameObject>>();

	/// <summary>
	/// Maps each created instance back to its prefab so Recycle can find the right queue.
	/// </summary>
	private Dictionary<GameObject, GameObject> _InstanceTypes = new Dictionary<GameObject, GameObject>();

	private List<RuinsNode> RuinsNodes = new List<RuinsNode>();

	/// <summary>
	/// Two alternating lists of placed instances; _ActivateSpawnedList selects the one the next
	/// pass empties and refills.
	/// </summary>
	private List< List<GameObject> > _Spawned = new List< List<GameObject> >();

	private float _CurrentOffset;

	private Dictionary<int, List<GameObject>> ScoreToPrefabs = new Dictionary<int, List<GameObject>>();

	/// <summary>
	/// Distinct prefab scores sorted ascending; the counting loop in OnTriggerPassed depends on
	/// this order.
	/// </summary>
	private List<int> _Rolls = new List<int>();
	// Use this for initialization
	void Awake ()
	{
		_Spawned.Add(new List<GameObject>());
		_Spawned.Add(new List<GameObject>());

		// With ForcePrefab set, every slot becomes that prefab, so only it is ever spawned.
		if(ForcePrefab != null)
		{
			for(int i = 0; i < NodePrefabs.Length; i++)
			{
				NodePrefabs[i] = ForcePrefab;
			}
		}

		for(int i = 0; i < NodePrefabs.Length; i++)
		{
			RuinPrefabNode node = NodePrefabs[i].GetComponent<RuinPrefabNode>();

			if(!ScoreToPrefabs.ContainsKey(node.Score))
			{
				ScoreToPrefabs[node.Score] = new List<GameObject>();
			}

			ScoreToPrefabs[node.Score].Add(NodePrefabs[i]);
		}

		// Seeds Unity's Random from a new GUID's hash, so each session gives a different layout.
		Random.seed = System.Guid.NewGuid().GetHashCode();

		for(int i = 0; i < _Spawned.Count; i++)
		{
			_Spawned[i].Capacity = 20;
		}

		foreach(KeyValuePair<int, List<GameObject>> kvp in ScoreToPrefabs)
		{
			_Rolls.Add(kvp.Key);
		}

		_Rolls.Sort();

		for(int i = 0; i < NodePrefabs.Length; i++)
		{
			for(int j = 0; j < 1; j++)
			{
				GameObject instance = Create(NodePrefabs[i]);
				instance.transform.parent = transform;
				instance.transform.localPosition = Vector3.zero;
				_InstanceTypes[instance] = NodePrefabs[i];
				_Spawned[0].Add(instance);

				// Spreads the initial instances leftward: the first at x -40, the next at -60, and
				// so on.
				instance.transform.localPosition = new Vector3((_RecycleIndex+2) * -20, instance.transform.localPosition.y, instance.transform.localPosition.z);
				_RecycleIndex++;
			}
		}

		_RecycleIndex = 0;

		RuinsStart.GetComponent<RuinsSpawnCollider>().OnTriggerPassed += OnTriggerPassed;
		RuinsEnd.GetComponent<RuinsSpawnCollider>().OnTriggerPassed += OnTriggerPassed;

		if(GlobalGameObject.GGO<Game>.Exists())
		{
			GameInstance = GlobalGameObject.GGO<Game>.Instance;
		}

		if(GameInstance != null)
		{
			GameInstance.StartRun += OnGameStart;
		}
	}

	private void OnDestroy()
	{
		if(GameInstance != null)
		{
			GameInstance.StartRun -= OnGameStart;
		}
	}

	/// <summary>
	/// The initial instances stay active for two frames, then sit disabled in their queues.
	/// </summary>
	IEnumerator Start()
	{
		yield return null;
		yield return null;

		for(int i = 0; i < _Spawned[0].Count; i++)
		{
			Recycle(_Spawned[0][i]);
		}

		_Spawned[0].Clear();
	}

	public void OnGameStart()
	{
		_CurrentLevel = 0;
		// Each run restarts the layout at x 30 with progress 0.
		_CurrentOffset = 30f;
	}

	private void OnTriggerPassed()
	{
		GameObject original = null;
		// Since the lists alternate, this is the instance placed two passes ago; it is kept out of
		// this draw and recycled only once the new one is placed.
		if(_Spawned[_ActivateSpawnedList].Count > 0)
		{
			original = _Spawned[_ActivateSpawnedList][0];
		}

		_Spawned[_ActivateSpawnedList].Clear();

		// Grows by 1/RuinsNodeCount per pass, so pass 10 of 50 gives 0.2, and it passes 1 after
		// RuinsNodeCount passes.
		float progress = (float)_CurrentLevel / (float)RuinsNodeCount;

		int roll = (int)ScoreDistribution.Evaluate(progress);

		float height = HeightDistribution.Evaluate(progress);

		bool done = false;

		while(!done)
		{
			int topRoll = 0;
			// Counts the scores at or below roll; e.g. _Rolls {1,2,5} with roll 3 gives topRoll 2,
			// so cost is 1 or 2. If roll is below every score, Random.Range(0, 0) returns 0 and
			// the lowest score is used.
			for(int i = 0; i < _Rolls.Count; i++)
			{
				if(_Rolls[i] <= roll)
				{
					topRoll++;
				}
				else
				{
					break;
				}
			}

			int costIndex = Random.Range(0, topRoll);

			int cost = _Rolls[costIndex];

			List<GameObject> nodes = ScoreToPrefabs[cost];
			int prefabIndex = Random.Range(0, nodes.Count);

			GameObject prefab = nodes[prefabIndex];

			GameObject instance = GetCachedGameObject(prefab);

			// Redraws when the chosen prefab has no idle instance; the loop runs until some drawn
			// prefab has one queued.
			if(instance == null || instance == original)
				continue;
			
			done = true;

			instance.transform.parent = transform;

			RuinPrefabNode node = instance.GetComponent<RuinPrefabNode>();

			float width = node.Width;
			
			// Advancing half the width before and after centres the node, so offset 30 and width
			// 10 place it at 35 and leave the offset at 40.
			_CurrentOffset += width/2f;
			instance.transform.localPosition = new Vector3(_CurrentOffset, height, instance.transform.localPosition.z);
			instance.SetActive(true);
			node.Respawn();

			_CurrentOffset += width/2f;


			roll -= cost;

			
			_Spawned[_ActivateSpawnedList].Add(instance);
		}

		// Puts RuinsEnd at the far edge of the new section so passing it starts the next pass;
		// breakTime then leaves a gap before the following section.
		RuinsEnd.transform.localPosition = new Vector3(_CurrentOffset, RuinsEnd.transform.localPosition.y, RuinsEnd.transform.localPosition.z);

		_CurrentOffset += breakTime;
		_CurrentLevel++;

		_ActivateSpawnedList = (_ActivateSpawnedList + 1) % 2;

		if(original != null)
		{
			Recycle(original);
		}

		if(OnRuinsSpawned != null)
			OnRuinsSpawned();
	}

	


	/// <summary>
	/// Never creates instances: returns the next queued one, or null when the queue is empty or was
	/// just created.
	/// </summary>
	private GameObject GetCachedGameObject(GameObject prefab)
	{
		GameObject ret = null;
		if(_CachedInstances.ContainsKey(prefab))
		{
			Queue<GameObject> cached = _CachedInstances[prefab];
			if(cached.Count > 0)
			{
				ret = cached.Dequeue();
			}
		}
		else
		{
			Queue<GameObject> cached = new Queue<GameObject>();
			_CachedInstances[prefab] = cached;
		}

		return ret;
	}

	/// <summary>
	/// Only instances made in Awake are in _InstanceTypes, so other objects cannot be recycled
	/// here.
	/// </summary>
	private void Recycle(GameObject gObj)
	{
		gObj.SetActive(false);
		GameObject prefab = _InstanceTypes[gObj];

		if(!_CachedInstances.ContainsKey(prefab))
		{
			Queue<GameObject> cached = new Queue<GameObject>();
			_CachedInstances[prefab] = cached;
		}

		_CachedInstances[prefab].Enqueue(gObj);

		_RecycleIndex++;
	}

	private GameObject Create(GameObject prefab)
	{
		return GameObject.Instantiate(prefab) as GameObject;
	}
}
