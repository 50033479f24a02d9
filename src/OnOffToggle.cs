/*
 * Binds a button to a 0/1 PlayerPrefs value under Key: each click flips and saves it, relabels the
 * button with ButtonText formatted with the matching Values entry, and raises OnValueChanged.
 */
using System;
using UnityEngine;

public class OnOffToggle : MonoBehaviour {

    public string Key;
    public int DefaultValue;
    public string[] Values;

    public tk2dTextMesh Text;
    tk2dUIItem _tk2dUIItem;
    public string ButtonText;

    public Action<string, int> OnValueChanged;

    void Start () {
    
        _tk2dUIItem = GetComponent<tk2dUIItem>();
        _tk2dUIItem.OnClick += HandleOnClick;

        SetValue();
    }

    void HandleOnClick() {

        var value = PlayerPrefs.GetInt(Key, DefaultValue);
        value = 1 - value;
        PlayerPrefs.SetInt(Key, value);
        SetValue();

        if(OnValueChanged != null) {
            OnValueChanged(Key, value);
        }
    }

    void SetValue() {

        var value = PlayerPrefs.GetInt(Key, DefaultValue);
        // Values needs an entry for each value stored under Key, which are 0 and 1 when the stored
        // value starts at 0 or 1.
        Text.text = string.Format(this.ButtonText, Values[value]);
        Text.Commit();
    }

    void Update () {
    
    }
}
