/*
 * On Start, pushes FirstMenu onto the menu Manager attached to the same object.
 */
using UnityEngine;
using MenuStackManager;

public class FirstLoad : MonoBehaviour {
	Manager _Manager;
	public GameObject FirstMenu;
	// Use this for initialization
	void Start () {
		_Manager = GetComponent<Manager>();
		_Manager.PushMenu(FirstMenu);
	}
	

}
