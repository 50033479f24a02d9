/*
 * Tracks whether the tk2d camera's screen extents are wider than tall, checking once at Start and
 * on every FastUpdate tick when that global exists. Only when width or height differ from the last
 * seen size does it update Orientation and, if anyone has subscribed, raise OnOrientationChanged
 * with true for landscape. Enabling or disabling the component toggles its FastUpdate subscription
 * rather than removing it.
 */
using System;
using UnityEngine;

public class OrientationListener : MonoBehaviour {

    /// <summary>
    /// Starts as a default Rect, so the first nonzero screen size counts as a change and raises the
    /// event.
    /// </summary>
    Rect oldSize;
    public Action<bool> OnOrientationChanged;

    public bool Orientation {

        get; private set;
    }

    FastUpdate.Interpolation _Index;

    void Awake() {

        if(GlobalGameObject.GGO<FastUpdate>.Exists()) {

            _Index = GlobalGameObject.GGO<FastUpdate>.Instance.Subscribe(FastUpdate);
        }
    }

    void Start () {
    
        this.UpdateOrientation();
    }

    void OnDestroy() {

        if(GlobalGameObject.GGO<FastUpdate>.Exists()) {

            GlobalGameObject.GGO<FastUpdate>.Instance.Unsubscribe(_Index);
        }
    }

    void FastUpdate() {

        this.UpdateOrientation();
    }

    void UpdateOrientation() {

        if(tk2dCamera.Instance != null) {

            var width = tk2dCamera.Instance.ScreenExtents.width;
            var height = tk2dCamera.Instance.ScreenExtents.height;

            if(oldSize.width != width || oldSize.height != height) {

                oldSize = tk2dCamera.Instance.ScreenExtents;

                this.Orientation = width > height;
                if(OnOrientationChanged != null) {

                    if(width > height) {

                        this.Orientation = true;
                        OnOrientationChanged(true);

                    } else {

                        this.Orientation = false;
                        OnOrientationChanged(false);
                    }
                }
            }
        }
    }

    void OnEnable() {

        if(_Index != null) {

            _Index.Enabled = true;
        }
    }

    void OnDisable() {

        if(_Index != null) {

            _Index.Enabled = false;
        }
    }
}
