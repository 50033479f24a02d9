using System;
using UnityEngine;

/// <summary>
/// Two-state option stored in PlayerPrefs under Key as 0 or 1, shown through ButtonText with the
/// matching Values entry.
/// </summary>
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

        var e = PlayerPrefs.GetInt(Key, DefaultValue);
        // Flips 0 and 1; other stored values would index Values incorrectly.
        e = 1 - e;
        PlayerPrefs.SetInt(Key, e);
        SetValue();

        if(OnValueChanged != null) {
            OnValueChanged(Key, e);
        }
    }

    void SetValue() {

        var i = PlayerPrefs.GetInt(Key, DefaultValue);
        // Values needs at least as many entries as the largest stored value plus one, usually two.
        var val = string.Format(this.ButtonText, Values[i]);

        Text.text = val;
        Text.Commit();
    }

    void Update () {
    
    }
}
