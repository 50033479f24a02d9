/*
 * Pushes Menu through the stack manager whenever this UI item is clicked.
 */
using UnityEngine;

public class tk2dUIPushMenu : MonoBehaviour 
{
	public MenuStackManager.Manager Manager;
	public GameObject Menu;

	private void Start ()
	{
		GetComponent<tk2dUIItem>().OnClick += OnClick;
	}
	
	private void OnClick()
	{
		Manager.PushMenu(Menu);
	}
}
