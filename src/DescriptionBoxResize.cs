/*
 * Keeps a TextMeshPro line length equal to the horizontal distance from this object to RightAnchor
 * plus Offset, halved in landscape, and reapplies it on every orientation event and once at Start.
 */
using UnityEngine;

public class DescriptionBoxResize : MonoBehaviour {

    TMPro.TextMeshPro _Text;
    public OrientationListener Orientation;
    public Transform RightAnchor;
    public float Offset;

	void Start () {
    
        _Text = GetComponent<TMPro.TextMeshPro>();
        Orientation.OnOrientationChanged += OnOrientationChanged;

        this.OnOrientationChanged(this.Orientation.Orientation);
    }

    void OnDestroy() {

        Orientation.OnOrientationChanged -= OnOrientationChanged;
    }

    void OnOrientationChanged(bool landscape) {

        // Example: anchor at x 10, text at x 2 and Offset 1 give a line of 9 in portrait and 4.5
        // in landscape.
        var line = this.RightAnchor.position.x - this.transform.position.x + this.Offset;
        var scale = 1f;

        if(landscape) {

            scale = 0.5f;
        }

        _Text.lineLength = line * scale;
    }
}
