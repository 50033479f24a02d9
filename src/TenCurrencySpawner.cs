/*
 * Spawner variant that takes coins from the global CurrencyManager instead of its own free list.
 */
using UnityEngine;

public class TenCurrencySpawner : Spawner 
{
	
	private CurrencyManager _Manager;
	
	void Start()
	{
		_Manager = GlobalGameObject.GGO<CurrencyManager>.Instance;
	}
	
	public override GameObject GetWisp()
	{
		return _Manager.GetCoin(1);
	}
	
	protected override GameObject CreatePowerup()
	{
		return null;
	}
	
	protected override void SpawnPowerup(GameObject gObj)
	{
		var pos = _Transform.position;
		// Example with Width 2 and Height 1: the x offset falls between 1 and 3, and the y offset
		// between -0.5 and 0.5, plus Yoffset.
		pos += new Vector3 (Random.value * Width + Width/2.0f, Random.value * Height - Height/2.0f + Yoffset, 0);
		
		gObj.GetComponent<SinCurrency>().Spawn(pos);
	}
}
