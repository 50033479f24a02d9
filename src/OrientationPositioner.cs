/*
 * On each orientation change, places the object at an x taken from the UI camera's scaled
 * resolution and its Anchor, multiplied by the orientation's x scale, with y forced to 0, then
 * adds Offset.
 */
using UnityEngine;

public class OrientationPositioner : MonoBehaviour {

    public Vector3 Offset;
    public tk2dBaseSprite.Anchor Anchor;
    public OrientationListener Orientation;
    public Vector3 PortraitScale;
    public Vector3 LandscapeScale;
    tk2dCamera _Cam;
    
    void Awake() {
    
        this.Orientation.OnOrientationChanged += OnOrientationChanged;
        _Cam = GameObject.FindGameObjectWithTag("MainUICamera").GetComponent<tk2dCamera>();
    }

    void OnOrientationChanged(bool landscape) {

        var scale = landscape ? this.LandscapeScale : this.PortraitScale;
        var position = this.GetNewPosition();
        position.y = 0;
        position.x = position.x * scale.x;

        this.transform.localPosition = position + this.Offset;
    }

    Vector3 GetNewPosition() {

        var sw = _Cam.ScaledResolution.x;
        var sh = _Cam.ScaledResolution.y;

        // Only MiddleRight and MiddleCenter are handled and every other anchor yields the origin;
        // for example, a 640-wide resolution with MiddleCenter and scale.x 0.5 gives x 160 before
        // Offset.
        if(this.Anchor == tk2dBaseSprite.Anchor.MiddleRight) {

            return new Vector3(sw, sh / 2, 0);

        } else if(this.Anchor == tk2dBaseSprite.Anchor.MiddleCenter) {

            return new Vector3(sw/ 2, sh / 2, 0);
        }

        return Vector3.zero;
    }
}
