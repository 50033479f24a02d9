/*
 * Coin pickup. When a collider tagged "Leaf" enters its trigger, it plays its clip if one is set
 * and raises OnCoinCollected. Deactivating the coin is left to the subscriber.
 */
using UnityEngine;

public class Currency : MonoBehaviour {

	public System.Action<Currency> OnCoinCollected;
	/// <summary>
	/// Prefab index set by CurrencyManager when it creates the coin. It is used to return the coin
	/// to the right pool.
	/// </summary>
	public int Index;
	public int Value = 1;
	public AudioClip Clip;

	void OnTriggerEnter2D(Collider2D other)
	{
		if (other.CompareTag("Leaf"))
		{
			Collect();
		}
	}	

	private void Collect()
	{
		if (Clip != null)
		{
			tk2dUIAudioManager.Instance.Play(Clip);
		}

		if (OnCoinCollected!=null) {
			OnCoinCollected(this);
		}
	}
}
