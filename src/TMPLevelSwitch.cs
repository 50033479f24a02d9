/*
 * Toggles a counter between 0 and 1 on each click.
 */
using UnityEngine;

public class TMPLevelSwitch : MonoBehaviour 
{
	int counter;
	
	void Start () 
	{
		GetComponent<tk2dUIItem>().OnClick += OnClick;
	}

	void OnClick()
	{
		counter = (counter + 1) % 2;	
	}
}
