/*
 * Sizes the box collider to half the screen width and the full screen height. It shifts the centre
 * by the local y offset so the box spans the screen's height.
 */
using UnityEngine;

public class ResizeRotateCollider : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
		tk2dCamera cam = Camera.main.GetComponent<tk2dCamera>();
		BoxCollider col = GetComponent<BoxCollider>();
		col.size = new Vector3(cam.ScreenExtents.width/2.0f, cam.ScreenExtents.height, 0);
		col.center = new Vector3(0,cam.ScreenExtents.height/2.0f - transform.localPosition.y, 0);
	}

}
