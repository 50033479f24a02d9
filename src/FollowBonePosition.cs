/*
 * Makes a chain of transforms copy bone transforms. Only the top-level object updates itself each
 * frame, and each link then updates the component on its first child. This keeps the whole chain
 * updating in parent-to-child order.
 */
using UnityEngine;

public class FollowBonePosition : MonoBehaviour 
{
	public Transform followTransform;
	
	private FollowBonePosition _child;

	public bool topLevel = false;

	void Start () 
	{
		if (transform.childCount>0)
			_child = transform.GetChild(0).GetComponent<FollowBonePosition>();
	}

	void Update () 
	{
		if (topLevel)
			UpdateTransform();
	}

	public void UpdateTransform ()
	{
		if (topLevel)
		{
			transform.position = followTransform.position;
			transform.rotation = followTransform.rotation;
		}
		else
		{
			transform.position = followTransform.position;
			// Child links snap their position but turn toward the bone's rotation by at most 1
			// degree per second.
			transform.rotation = Quaternion.RotateTowards(transform.rotation,followTransform.rotation,1.0f*Time.deltaTime);
		}

		if (_child!=null)
		{
			_child.UpdateTransform();
		}
	}
}
