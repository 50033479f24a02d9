/*
 * Handles the worm's trigger contacts. A wisp tagged Green plays a hit sound, is recycled and is
 * passed to OnEat subscribers. A Leaf contact calls HitGround on the LeafFlying of the collider's
 * parent.
 */
using UnityEngine;

public class DuneWormCollide : MonoBehaviour 
{
	public AudioClip HitClip;
	public System.Action<Wisp> OnEat;

	private void OnTriggerEnter2D(Collider2D other) 
	{
		if (other.CompareTag("Green"))
		{
			tk2dUIAudioManager.Instance.Play(HitClip);
			Wisp w = other.GetComponent<Wisp>();
			// The wisp is recycled before OnEat runs, so subscribers receive an already recycled
			// wisp.
			w.Recycle();
			if (OnEat!=null)
				OnEat(w);
		}
		else if (other.CompareTag("Leaf"))
		{
			other.transform.parent.GetComponent<LeafFlying>().HitGround();
		}
	}
}
