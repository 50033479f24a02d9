/*
 * Copies Target's world position every frame but not its rotation. Target must be assigned before
 * Awake, because its transform is cached there.
 */
using UnityEngine;

public class FollowGameObject : MonoBehaviour 
{

	public GameObject Target;
	
	private Transform _Transform;

	private Transform _FollowTransform;

	void Awake ()
	{
		_Transform = transform;
		_FollowTransform = Target.transform;
	}
	
	// Update is called once per frame
	void Update () 
	{
		_Transform.position=_FollowTransform.position;
	}
}
