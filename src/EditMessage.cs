/*
 * Lets the player edit a tk2d text by tapping it: a click opens the on-screen keyboard with the
 * current text, and Update copies the typed text back each frame until the keyboard reports done.
 */
using UnityEngine;

public class EditMessage : MonoBehaviour {

    tk2dUIItem _tk2dUIItem;
    tk2dTextMesh _Text;
    TouchScreenKeyboard _Keyboard;

    void Start () {
    
        _tk2dUIItem = GetComponent<tk2dUIItem>();
        _tk2dUIItem.OnClick += HandleOnClick;
        _Text = GetComponent<tk2dTextMesh>();
    }

    void HandleOnClick() {

        _Keyboard = TouchScreenKeyboard.Open(this._Text.text);
    }

    void Update () {

        if(_Keyboard != null) {

            if(!_Keyboard.done) {

                this._Text.text = _Keyboard.text;

            } else {

                _Keyboard = null;
            }
        }
    }
}
