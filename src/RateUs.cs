/*
 * On click, calls GA.API.Design.NewEvent with "RateUs" and opens the store details page for
 * PackageName.
 */
using UnityEngine;

public class RateUs : MonoBehaviour {

    tk2dUIItem _tk2dUIItem;
    public string PackageName = "com.meldavio.aerobatic";
    public string AppID = "YOUR_APP_ID";

    void Start () {
    
        _tk2dUIItem = GetComponent<tk2dUIItem>();
        _tk2dUIItem.OnClick += OnClick;
    }

    void OnClick() {

        GA.API.Design.NewEvent("RateUs");

        Application.OpenURL("market://details?id=" + PackageName);
    }

    void Update () {
    }
}
