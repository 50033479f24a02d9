/*
 * Links a button to the tutorial object found by tag at Start, so that a click clears its Done
 * flag and each OnOffToggle change copies the new 0/1 value into its Enabled field, and with no
 * such object both actions do nothing.
 */
using UnityEngine;

public class ResetTutorial : MonoBehaviour {

    tk2dUIItem _tk2dUIItem;
    OnOffToggle _OnOffToggle;
    TutorialController _TutorialController;

    void Start () {
    
        var tutorial = GameObject.FindGameObjectWithTag("Tutorial");

        if(tutorial != null) {

            this._TutorialController = tutorial.GetComponent<TutorialController>();
        }

        _tk2dUIItem = GetComponent<tk2dUIItem>();
        _tk2dUIItem.OnClick += HandleOnClick;
        _OnOffToggle = GetComponent<OnOffToggle>();
        _OnOffToggle.OnValueChanged += OnValueChanged;
    }

    void HandleOnClick () {
    
        if(_TutorialController != null) {

            _TutorialController.Done = false;
        }
    }

    void OnValueChanged(string key, int value) {

        if(_TutorialController != null) {

            _TutorialController.Enabled = value;
        }
    }
}
