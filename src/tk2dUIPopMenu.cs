/*
 * Calls Layer's pop request whenever this UI item is clicked.
 */
using UnityEngine;

public class tk2dUIPopMenu : MonoBehaviour 
{
	public MenuStackManager.Layer Layer;

	private void Start ()
	{
		GetComponent<tk2dUIItem>().OnClick += OnClick;
	}

	private void OnClick()
	{
		Layer.RequestPop();
	}
}
