/*
 * Spawner that supplies coins from the shared CurrencyManager instead of powerups. It places each
 * coin on the dune surface under the spawner's x position, raised by Yoffset.
 */
using UnityEngine;

public class DuneCurrencySpawner:Spawner 
{
	private CurrencyManager _Manager;
	public DuneMesh Dune;
       

	// Use this for initialization
	void Start () 
	{
		// The manager is only fetched here, so GetWisp relies on Start having already run.
		_Manager = GlobalGameObject.GGO<CurrencyManager>.Instance;
	}

	public  override GameObject GetWisp()
	{
		return _Manager.GetCoin(0);
	}

	protected override GameObject CreatePowerup()
	{
		return null;
	}
    
	protected override void SpawnPowerup (GameObject gObj)
	{
		Vector3 pos = _Transform.position;
		// Flooring x before sampling keeps the sampled height and the placed x position identical.
		float x=Mathf.Floor(pos.x);
		float y = Dune.SamplePosition(x);
		Vector3 npos = new Vector3(x,y+Yoffset,_Transform.position.z);

		gObj.transform.position=npos;
	}

}
