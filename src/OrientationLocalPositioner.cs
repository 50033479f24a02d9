/*
 * Moves its object to PortraitPosition or LandscapePosition whenever the listener reports an
 * orientation change.
 */
using UnityEngine;

public class OrientationLocalPositioner : MonoBehaviour {

    public OrientationListener Orientation;
    Vector3[] _Positions;
    public Vector3 LandscapePosition;
    public Vector3 PortraitPosition;
    
    void Awake() {
    
        this.Orientation.OnOrientationChanged += OnOrientationChanged;

        // The two positions are copied here at Awake, so later edits to the public fields have no
        // effect.
        _Positions = new Vector3[2];
        _Positions[0] = PortraitPosition;
        _Positions[1] = LandscapePosition;
    }

    void OnOrientationChanged(bool landscape) {

        var index = landscape ? 1 : 0;
        this.transform.localPosition = _Positions[index];
    }
}
