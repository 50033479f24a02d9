/*
 * On click, pauses or resumes the Game found by tag at Start, depending on the Pause flag.
 */
using UnityEngine;

public class PauseGameButton : MonoBehaviour {

    public bool Pause;
    Game _Game;

    void Start () {
    
        _Game = GameObject.FindGameObjectWithTag("Game").GetComponent<Game>();
        GetComponent<tk2dUIItem>().OnClick += OnClick;
    }

    void OnClick() {

        Debug.Log("On pause clicked");

        if(this.Pause) {

            _Game.Pause();

        } else {

            _Game.Resume();
        }
    }
}
