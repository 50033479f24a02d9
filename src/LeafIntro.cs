/*
 * Waits for the intro controller's game-start event and then starts a one-step coroutine. The
 * coroutine raises OnLeafIntroFinished and disables this component without waiting.
 */
using UnityEngine;
using System.Collections;

public class LeafIntro : MonoBehaviour
{
    public IntroController IntroControllerInstance;

    private Leaf _LeafInstance;

	public System.Action OnLeafIntroFinished;

    // Use this for initialization
    void Start()
    {
        IntroControllerInstance.OnGameStart += OnGameStart;
    }

    IEnumerator _StartIntro()
    {
		if (OnLeafIntroFinished != null) {
			OnLeafIntroFinished ();
		}
		this.enabled = false;
        yield break;
    }

    private void OnGameStart()
    {
        StartCoroutine(_StartIntro());
    }
}
