/*
 * Calls Resize on the linked FullScreenUIResize with LandscapeScale or PortraitScale, defaulting
 * to 0.5 and 1, each time the listener reports an orientation change.
 */
using UnityEngine;

public class OrientationUIResize : MonoBehaviour {

    public OrientationListener Orientation;
    public FullScreenUIResize Resize;
    public float PortraitScale = 1;
    public float LandscapeScale = 0.5f;
    
    void Awake() {
    
        this.Orientation.OnOrientationChanged += OnOrientationChanged;
    }

    void OnOrientationChanged(bool landscape) {

        if(landscape) {

            this.Resize.Resize(this.LandscapeScale);

        } else {

            this.Resize.Resize(this.PortraitScale);
        }
    }
}
