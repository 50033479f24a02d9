/*
 * On click, sets the static Later flag, which stops RateUsTimer prompting while the app runs, and
 * saves Rated as 0.
 */
using UnityEngine;

public class RateUsLater : MonoBehaviour {

    public tk2dUIItem _tk2dUIItem;
    public static int Later;

    void Awake() {

        _tk2dUIItem = GetComponent<tk2dUIItem>();
        _tk2dUIItem.OnClick += OnClick;
    }

    void OnClick() {

        RateUsLater.Later = 1;

        PlayerPrefs.SetInt("Rated", 0);
        PlayerPrefs.Save();
    }
}
