/*
 * Sets the Animator's "Outro" trigger when a collider whose parent carries a Leaf component
 * enters. Spawn shrinks the dot to zero scale.
 */
using UnityEngine;

public class Dot : MonoBehaviour {

	Animator _Animator;

	void Awake()
	{
		_Animator = GetComponent<Animator>();
	}
	
	void OnTriggerEnter2D(Collider2D other)
	{
		if (other.transform.parent != null && other.transform.parent.GetComponent<Leaf>()) {
			_Animator.SetTrigger( "Outro" );
		}
	}	

	public void Spawn(float delay)
	{
		transform.localScale = Vector3.zero;
	}
}
