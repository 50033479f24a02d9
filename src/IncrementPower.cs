/*
 * Clicking this UI item raises the linked ability's power by Increment.
 */
using UnityEngine;

public class IncrementPower : MonoBehaviour {

	public SetActiveAbility Ability;
	public int Increment;
	public PowerRevealExplode Explode;

	// Use this for initialization
	void Start () {
		GetComponent<tk2dUIItem>().OnClick += HandleOnClick;
	}

	void HandleOnClick ()
	{
		Ability.IncrementPower(Increment);
	}
}
