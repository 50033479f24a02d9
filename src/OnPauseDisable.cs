/*
 * Hides its own object while the Game found by tag at Start is paused and shows it again on
 * resume, unsubscribing from both events when destroyed.
 */
using UnityEngine;

public class OnPauseDisable : MonoBehaviour {

    Game _Game;

    void Start () {

        _Game = GameObject.FindGameObjectWithTag("Game").GetComponent<Game>();
        _Game.OnGamePause += OnGamePause;
        _Game.OnGameResume += OnGameResume;
    }

	void OnDestroy () {

        _Game.OnGamePause -= OnGamePause;
        _Game.OnGameResume -= OnGameResume;
    }

    void OnGamePause() {

        this.gameObject.SetActive(false);
    }

    void OnGameResume() {

        this.gameObject.SetActive(true);
    }
}
