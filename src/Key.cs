/*
 * Collectible key whose collected state persists in PlayerPrefs under the object's name. It is
 * hidden at each run start and shown once run distance passes DistanceRequired, if not yet
 * collected. It is collected when a Leaf-tagged collider touches it.
 */
using UnityEngine;
using System;
public class Key : MonoBehaviour 
{

	public GameObject EndCollider;
	
	public Game GameInstance;
	public float DistanceRequired = 50;
	public Action<Key> OnKeyCollected ;	
	
	public bool Collected {get;private set;}
	
	void Awake()
	{
		GameInstance.StartRun += StartRun;
		GameInstance.OnRunUpdate += OnRunUpdate;
		// The flag is keyed by name, so keys that share a name share this flag.
		Collected = PlayerPrefs.GetInt(name,0) == 1;
		
	}
	
	void StartRun()
	{
		gameObject.SetActive(false);
	}
	
	void OnTriggerEnter2D(Collider2D other)
	{
		if (other.CompareTag("Leaf"))
		{
			Collect();
		}
	}
	
	public void Collect()
	{
		PlayerPrefs.SetInt(name,1);
		PlayerPrefs.Save();
		Collected = true;
		gameObject.SetActive(false);
		if (OnKeyCollected != null)
			OnKeyCollected(this);
	}
	
	void OnRunUpdate(Game.RunData runData)
	{
		
		if (runData.Distance > DistanceRequired && gameObject.activeInHierarchy == false && Collected == false)
		{
			
			// Places the key at x = DistanceRequired / 10 + 20, so a distance of 50 gives 25.
			transform.position = new Vector3(DistanceRequired / 10f + 20 , transform.position.y, transform.position.z);
			gameObject.SetActive(true);
		}
	}
}
