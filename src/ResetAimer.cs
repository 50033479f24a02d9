/*
 * Shows or hides the AimerEnabled instance, read once at Start, to match the OnOffToggle on the
 * same object each time its value changes.
 */
using UnityEngine;

public class ResetAimer : MonoBehaviour {

    OnOffToggle _OnOffToggle;
    GameObject _Aimer;

    void Start () {

        _Aimer = AimerEnabled.Instance;

        _OnOffToggle = GetComponent<OnOffToggle>();
        _OnOffToggle.OnValueChanged += OnValueChanged;
    }

    void OnValueChanged(string key, int value) {

        if(_Aimer != null) {

            _Aimer.SetActive(value == 1);
        }
    }
}
