/*
 * Moves a creature along a dune's surface on each tick of the shared FastUpdate ticker and tilts
 * it to match the slope. Once it strays more than 15 units horizontally from the leaf, it recycles
 * itself. Awake subscribes to the ticker, and the subscription's Enabled flag mirrors this
 * component's enabled state, so disabling the component halts movement. A ruins collision plays a
 * sound and a one-shot attack animation, and an end listener then restores the looping walk.
 */
using UnityEngine;
using System;

public class Blob : MonoBehaviour
{
    public Action<GameObject> OnRecycle;

    private DuneMesh _Dune;

    public AudioClip SpawnSFX;

    private Transform _Transform;
    private Rigidbody2D _Rigidbody;

    /// <summary>
    /// Subscription handle from FastUpdate. Its Enabled flag is kept in step with this component's
    /// enabled state, and the handle is passed back on Unsubscribe.
    /// </summary>
    private FastUpdate.Interpolation _Index = null;

    private FastUpdate _FastUpdate = null;

    public float Velocity;

    private Leaf _LeafInstance;

    public SkeletonAnimation Animation;

    /// <summary>
    /// True while state_End is attached to the animation's End event, so repeated collisions attach
    /// it only once.
    /// </summary>
    private bool _Listening;

    void Awake()
    {
        if (GlobalGameObject.GGO<FastUpdate>.Exists())
        {
            _FastUpdate = GlobalGameObject.GGO<FastUpdate>.Instance;
        }
        if (_FastUpdate != null)
        {
            _Index = _FastUpdate.Subscribe(FastUpdate);
        }

        _Index.Enabled = this.enabled;
        _Transform = GetComponent<Transform>();
        _Rigidbody = GetComponent<Rigidbody2D>();
        _LeafInstance = Leaf.Instance;

        GetComponent<RuinsCollide>().OnRuinsCollide += OnRuinsCollide;
    }

    /// <summary>
    /// Until a dune is set, FastUpdate does nothing and the blob stays where it is.
    /// </summary>
    public void SetDune(DuneMesh dune)
    {
        _Dune = dune;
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

    void FastUpdate()
    {
        if (_Dune != null)
        {
            // Move in the direction of the dune

            float futureX = _Transform.position.x + Velocity * Time.deltaTime;
            // The position is computed from the next x: the blob advances by Velocity per second
            // and is pinned 0.1 units below the dune height sampled there.
            float futureY = _Dune.SamplePosition(futureX) - 0.1f;
            float dydx = _Dune.DYDX(futureX);

            // The tangent (1, dydx) crossed with (0, 0, -1) gives the surface normal. On flat
            // ground dydx is 0, the cross product is (0, 1, 0) and the blob stands upright.
            Vector3 rise = new Vector3(1, dydx, 0);
            rise.Normalize();
            Vector3 run = new Vector3(0, 0, -1);
            Vector3 perpendicular = Vector3.Cross(rise, run);
            perpendicular.Normalize();

            gameObject.transform.up = perpendicular;
            _Transform.position = new Vector3(futureX, futureY, _Transform.position.z);   

            // More than 15 units from the leaf horizontally, the blob is recycled, which also
            // disables this component.
            if(Mathf.Abs(_Transform.position.x-_LeafInstance.transform.position.x) > 15)
            {
                Recycle();
            }         
        }
    }

    public void Recycle()
    {
		// Disabling first runs OnDisable, which turns off the tick subscription before listeners
		// are told and the object is deactivated.
		enabled = false;

        if (OnRecycle != null)
            OnRecycle(gameObject);

        gameObject.SetActive(false);
    }

    public void Spawn()
    {
        gameObject.SetActive(true);
    }
 
    private void OnRuinsCollide(RuinsCollide rc)
    {
        tk2dUIAudioManager.Instance.Play(SpawnSFX);

        // Attack plays once on track 0; the End handler switches back to the looping walk when it
        // finishes.
        Animation.state.SetAnimation(0, "attack", false);
        if (!_Listening)
        {
            _Listening = true;
            Animation.state.End += state_End;
        }
    }

    private void state_End(Spine.AnimationState state, int trackIndex)
    {
        if (_Listening)
        {
            _Listening = false;
            Animation.state.End -= state_End;
        }
        Animation.Reset();
        Animation.state.SetAnimation(0, "walking", true);
    }
}
