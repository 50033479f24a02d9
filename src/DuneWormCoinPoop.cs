/*
 * Whenever the worm on the same object eats a wisp, a coin of index 2 is taken from the
 * CurrencyManager and dropped at the worm's position.
 */
using UnityEngine;

public class DuneWormCoinPoop : MonoBehaviour {


	void Start () 
	{
		GetComponent<DuneWormCollide>().OnEat+=OnEat;
	}

	private void OnEat (Wisp w)
	{

		GameObject coin = GlobalGameObject.GGO<CurrencyManager>.Instance.GetCoin(2);
		coin.transform.position=transform.position;
	}
}
