/*
 * Fills the text's format placeholder with the stored distance record, then hides the object
 * unless a stored PlayerPrefs flag is set, and shows it again when a purchase of one particular
 * item id completes.
 */
using UnityEngine;

public class PauseHighScore : MonoBehaviour {

    tk2dTextMesh _TextMesh;

    void Start () {

        _TextMesh = GetComponent<tk2dTextMesh>();

        var record = PlayerPrefs.GetInt("DistanceRecord", 0);
        _TextMesh.text = string.Format(_TextMesh.text, record);
        _TextMesh.Commit();

        // Subscribes before the object may deactivate itself, so a later purchase can still
        // reactivate it.
        Unibiller.onPurchaseComplete += OnPurchaseComplete;

        var a = PlayerPrefs.GetInt("com.valmerio.aerobatical.removeads", 0);
        if(a == 0) {

            this.gameObject.SetActive(false);
        }
    }

	void OnDestroy () {

        Unibiller.onPurchaseComplete -= OnPurchaseComplete;
    }

    void OnPurchaseComplete(PurchasableItem obj) {

        if(obj.Id == "1709301348") {

            this.gameObject.SetActive(true);
        }
    }
}
