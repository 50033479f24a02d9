using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shows an explosion where a wisp goes, reusing up to PoolSize copies of Prefab.
/// </summary>
public class WispExplosions : MonoBehaviour
{
	public GameObject Prefab;
	public int PoolSize = 8;

	readonly List<GameObject> _Pool = new List<GameObject>();
	int _Next;

	public void Explode(Vector3 position)
	{
		if (Prefab == null)
			return;
		_Pool.RemoveAll(e => e == null);
		GameObject explosion;
		if (_Pool.Count < PoolSize)
		{
			explosion = (GameObject)Instantiate(Prefab);
			_Pool.Add(explosion);
		}
		else
		{
			explosion = _Pool[_Next++ % _Pool.Count];
		}
		explosion.transform.position = position;
		explosion.SetActive(true);
		foreach (ParticleSystem particles in explosion.GetComponentsInChildren<ParticleSystem>())
			particles.Play(false);
	}
}
