/*
 * At Start, pushes the rating Prefab onto Layer if it has not been shown, more than MinTimer
 * seconds have passed since launch and Later is unset, then saves Rated as 1.
 */
using UnityEngine;

public class RateUsTimer : MonoBehaviour {

    public float MinTimer = 200f;
    public MenuStackManager.Layer Layer;
    public GameObject Prefab;
    int _Rated;

	void Start () {

        _Rated = PlayerPrefs.GetInt("Rated", 0);

        if(_Rated == 0 && Time.time > MinTimer && RateUsLater.Later == 0) {

            this.Layer.RequestMenuPush(this.Prefab, null, null, null);
            _Rated = 1;

            PlayerPrefs.SetInt("Rated", 1);
            PlayerPrefs.Save();
        }
    }
}
