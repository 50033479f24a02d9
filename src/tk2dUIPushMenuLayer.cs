/*
 * Requests a push of Menu on Layer when this UI item is clicked; subclasses override OnClick to
 * change the request.
 */
using UnityEngine;

public class tk2dUIPushMenuLayer : MonoBehaviour 
{
	public MenuStackManager.Layer Layer;
	public GameObject Menu;

	private void Start ()
	{
		GetComponent<tk2dUIItem>().OnClick += OnClick;
	}
	
	protected virtual void OnClick()
	{
		Layer.RequestPush(Menu);
	}
}
