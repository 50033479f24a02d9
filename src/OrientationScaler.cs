/*
 * Sets a uniform local scale from PortraitScale or LandscapeScale, both copied at Awake, whenever
 * the listener reports an orientation change.
 */
using UnityEngine;

public class OrientationScaler : MonoBehaviour {

    public OrientationListener Orientation;
    public float LandscapeScale = 2;
    public float PortraitScale = 1;
    float[] _Scales;
    tk2dUITweenItem _Tweener;
    
    void Awake() {
    
        this.Orientation.OnOrientationChanged += OnOrientationChanged;

        _Scales = new float[2];
        _Scales[0] = this.PortraitScale;
        _Scales[1] = this.LandscapeScale;
        _Tweener = GetComponent<tk2dUITweenItem>();
    }

    void OnOrientationChanged(bool landscape) {

        var index = landscape ? 1 : 0;
        var scale = _Scales[index];

        this.transform.localScale = new Vector3(scale, scale, scale);

        if(_Tweener) {

            // An attached tk2dUITweenItem is replaced by a new one whose pressed scale is 90% of
            // the new scale, so the landscape default of 2 gives 1.8.
            Destroy(_Tweener);

            this._Tweener = this.gameObject.AddComponent<tk2dUITweenItem>();
            _Tweener.uiItem = GetComponent<tk2dUIItem>();
            _Tweener.onDownScale = new Vector3(scale * 0.9f, scale * 0.9f, scale * 0.9f);
            this._Tweener.enabled = false;
            this._Tweener.enabled = true;
        }
    }
}
