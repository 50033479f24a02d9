/*
 * Requests a push of Menu on Layer when this UI item is clicked, passing the configured push and
 * pop actions with it.
 */
using UnityEngine;

public class tk2dUIPushMenuLayerPushPop : MonoBehaviour {

	public MenuStackManager.Layer Layer;
	public GameObject Menu;
	public MenuStackManager.StackAction PushAction;
	public MenuStackManager.StackAction PopAction;
	
	private void Start ()
	{
		GetComponent<tk2dUIItem>().OnClick += OnClick;
	}
	
	protected virtual void OnClick()
	{
		Layer.RequestPush(Menu,PushAction,PopAction);
	}

}
