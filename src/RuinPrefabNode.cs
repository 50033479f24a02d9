/*
 * Gives a ruins prefab its score cost and width for layout, and passes Respawn on to each
 * Respawnable gathered under it in Awake.
 */
using UnityEngine;

public class RuinPrefabNode : MonoBehaviour
{

	public int Score;
	public float Width;

	private Respawnable[] _Respawnable;
	
	// Use this for initialization
	private void Awake()
	{
		_Respawnable = GetComponentsInChildren<Respawnable>();
	}

	public void Respawn()
	{
		for(int i = 0; i < _Respawnable.Length; i++)
		{
			_Respawnable[i].Respawn();
		}
	}
}
