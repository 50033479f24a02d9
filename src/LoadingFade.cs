/*
 * Once LevelManager reports a level loaded, fades the attached sprite and text mesh from opaque to
 * clear along BlendCurve over half a second, then deactivates the object.
 */
using UnityEngine;

public class LoadingFade : MonoBehaviour {

    public AnimationCurve BlendCurve;

    tk2dBaseSprite _Sprite;
    tk2dTextMesh _TextMesh;
    public LevelManager LM;

    void Start () {
    
        _Sprite = GetComponent<tk2dBaseSprite>();
        _TextMesh = GetComponent<tk2dTextMesh>();

        // Without an LM reference nothing subscribes, so the fade never starts and the object
        // stays visible.
        if(LM != null) {

            LM.OnLevelLoadedEnd += OnLevelLoadedEnd;
        }
    }

    void OnLevelLoadedEnd(LevelManager.Level level) {

        // Unsubscribing first means the fade starts only once, even if more levels load later.
        LM.OnLevelLoadedEnd -= OnLevelLoadedEnd;
        InterpolationHelper.StartInterpolation(this, 0.5f, OnUpdate, OnDone);
    }

    void OnUpdate(float t) {

        var blend = BlendCurve.Evaluate(t);
        var alpha = Mathf.Lerp(1, 0, blend);

        if(_Sprite) {

            var c = _Sprite.color;
            c.a = alpha;
            _Sprite.color = c;
        }

        if(_TextMesh) {

            var c = _TextMesh.color;
            c.a = alpha;
            _TextMesh.color = c;
        }
    }

    void OnDone() {

        gameObject.SetActive(false);
    }
}
