/*
 * Plays Frames as a flip-book in fixed time, hiding the current frame and showing the next every
 * 1/FPS seconds and wrapping at the end, so the default FPS of 0.5 shows each frame for 2 seconds.
 */
using UnityEngine;

public class LoadingTutorial : MonoBehaviour {

    public GameObject[] Frames;
    float _Counter;
    public float FPS = 0.5f;
    int index;

    void Start() {}

    void FixedUpdate() {

        _Counter += Time.fixedDeltaTime;
        float period = 1f / FPS;

        while(_Counter > period) {

            _Counter -= period;
            Frames[index].SetActive(false);
            index = (index + 1) % Frames.Length;
            Frames[index].SetActive(true);
        }
    }
}
