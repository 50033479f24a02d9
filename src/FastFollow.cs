/*
 * Copies a target transform's position onto this object on each tick of the shared FastUpdate
 * ticker, from a call to Follow until a call to Unfollow. The subscription's Enabled flag mirrors
 * this component's enabled state, and the subscription is removed on destroy.
 */
using UnityEngine;

public class FastFollow : MonoBehaviour {
    private Transform _Following;
    private bool _IsFollowing;

    private FastUpdate.Interpolation _Index = null;

    private FastUpdate _FastUpdate = null;

    void Awake()
    {
        if(GlobalGameObject.GGO<FastUpdate>.Exists())
        {
            _FastUpdate = GlobalGameObject.GGO<FastUpdate>.Instance;
        }
        if(_FastUpdate != null)
        {
            _Index = _FastUpdate.Subscribe(FastUpdate);
        }

        _Index.Enabled = this.enabled;
    }

    void OnDestroy()
    {
        if (_Index != null)
        {
            _FastUpdate.Unsubscribe(_Index);
        }
    }

    void OnEnable()
    {
        _Index.Enabled = this.enabled;
    }

    void OnDisable()
    {
        _Index.Enabled = false;
    }

    /// <summary>
    /// The transform must not be null, because FastUpdate reads it without a check.
    /// </summary>
    public void Follow(Transform t)
    {
        _Following = t;
        _IsFollowing = true;
    }

    public void Unfollow()
    {
        _IsFollowing = false;
        _Following = null;
    }

    /// <summary>
    /// Only position is copied; the target's rotation and scale are not followed.
    /// </summary>
    void FastUpdate()
    {
        if (_IsFollowing)
        {
            transform.position = _Following.position;
        }
    }
}
