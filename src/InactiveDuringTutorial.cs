/*
 * Hides its GameObject while a tutorial runs and shows it again at the end; the subscriptions stay
 * live while the object is inactive.
 */
using UnityEngine;

public class InactiveDuringTutorial : MonoBehaviour {

	public TutorialController TutorialControllerInstance;
	// Use this for initialization
	void Start () {
		TutorialControllerInstance.OnTutorialStart += OnTutorialStart;
		TutorialControllerInstance.OnTutorialEnd += OnTutorialEnd;
	}
	
	void OnTutorialStart()
	{
		gameObject.SetActive(false);
	}
	
	void OnTutorialEnd()
	{
		gameObject.SetActive(true);
	}
}
