/*
 * Records the leaf's world position when the controller's tutorial starts and puts the leaf back
 * there when it ends, then calls Cam.Teleport.
 */
using UnityEngine;

public class TutorialStorePosition : MonoBehaviour {

	public TutorialController TutorialControllerInstance;

	public GameObject Leaf;

	Vector3 _BasePosition;

	public CameraFollowLeaf Cam;
	// Use this for initialization
	void Awake () {
		TutorialControllerInstance.OnTutorialEnd += OnTutorialEnd;
		TutorialControllerInstance.OnTutorialStart += OnTutorialStart;
	}
	
	void OnTutorialStart () {
		_BasePosition = Leaf.transform.position;
	}

	void OnTutorialEnd(){
		Leaf.transform.position = _BasePosition;
		Cam.Teleport();
	}
}
