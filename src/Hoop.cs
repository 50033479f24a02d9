/*
 * A floating ring that a Leaf-tagged collider has to pass through close to its vertical centre. On
 * every FastUpdate tick the hoop bobs around BasePos and spins its model. On contact it decides
 * between hit and miss by vertical distance, plays the matching clip and tints itself green or red
 * over a quarter second. It then raises OnHoopCollected with the outcome. OnEnable resets colour,
 * scale and fail stars, so a pooled instance reappears unmarked.
 */
using UnityEngine;
using Spine;

public class Hoop : MonoBehaviour
{
    // Delegates
    public System.Action<Hoop, bool> OnHoopCollected;


    // Privates
    private Transform _Transform;
    /// <summary>
    /// Handle returned by the FastUpdate subscription. It is null when no FastUpdate global exists,
    /// and then the hoop never bobs or spins.
    /// </summary>
    private FastUpdate.Interpolation _Index;
    private FastUpdate _FastUpdate;

    /// <summary>
    /// Resting centre of the bob. FastUpdate rewrites the position from it on every tick, so moving
    /// only the transform is undone on the next tick and callers must set BasePos as well.
    /// </summary>
    private Vector3 _BasePos;

    private float _TCount;

    // Publics
    public float TLength = 4;
    public float Height = .25f;
    public GameObject HoopModel;
    public float HoopHeight = 1.0f;
    private Quaternion _BaseRotation;
    private Quaternion _HoopRotation;
    public AnimationCurve Curve;
    public ParticleSystem Stars;
    public GameObject FailStars;
    public Renderer HoopRenderer;

    // Audio
    public AudioClip Clip;
    public AudioClip MissClip;
    
    public Vector3 BasePos
    {
        get
        {
            return _BasePos;
        }
        set
        {
            _BasePos = value;
        }
    }

    void Awake()
    {
        _HoopRotation = Quaternion.identity;
        _BaseRotation = HoopModel.transform.localRotation;

        if (GlobalGameObject.GGO<FastUpdate>.Exists())
            _FastUpdate = GlobalGameObject.GGO<FastUpdate>.Instance;

        if (_FastUpdate != null)
        {
            // FastUpdate drives the bob and spin instead of Update. The handle's Enabled flag is
            // kept equal to this component's enabled state here, in OnEnable and in OnDisable.
            _Index = _FastUpdate.Subscribe(this.FastUpdate);
        }

        if (_Index != null)
            _Index.Enabled = enabled;
        _Transform = GetComponent<Transform>();
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Leaf"))
        {
            // Hit!
            Leaf leaf = other.transform.parent.GetComponent<Leaf>();

            // Only the vertical gap counts. With HoopHeight 1, a leaf at y 3.4 and a hoop at y 3.0
            // give 0.4, which is a hit.
            float distSize = Mathf.Abs(other.transform.position.y - transform.position.y);
            bool collected = false;

            if (distSize < HoopHeight)
            {
                tk2dUIAudioManager.Instance.Play(Clip);
                leaf.Hooped();
                collected = true;
                Stars.Play();
                InterpolationHelper.StartInterpolationFast(this, 0.25f, OnUpdate);
            }
            else
            {
                tk2dUIAudioManager.Instance.Play(MissClip);
                InterpolationHelper.StartInterpolationFast(this, 0.25f, OnUpdateMiss);
            }       

            // Raised for both hits and misses; the bool tells them apart.
            if (OnHoopCollected != null)
                OnHoopCollected(this, collected);
        }
    }

    void OnUpdate(float t)
    {
        Color c = Color.Lerp(Color.white, Color.green, t);
        // Renderer.material gives this renderer its own material instance, so the tint changes
        // only this hoop.
        HoopRenderer.material.SetColor("_Color", c);
    }

    void OnUpdateMiss(float t)
    {
        Color c = Color.Lerp(Color.white, Color.red, t);
        HoopRenderer.material.SetColor("_Color", c);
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
        // Clears the result markers from the previous use, since pooled hoops are re-enabled
        // rather than recreated.
        FailStars.SetActive(false);
        if (_Index != null)
            _Index.Enabled = enabled;
        transform.localScale = Vector3.one;
        HoopRenderer.material.SetColor("_Color", Color.white);

    }

    void OnDisable()
    {
        if (_Index != null)
            _Index.Enabled = false;
    }

    void FastUpdate()
    {
        _TCount += Time.deltaTime;

        // Wraps the timer back into the range 0 to TLength so the phase never grows without bound.
        while (_TCount > TLength)
        {
            _TCount -= TLength;
        }

        float t = ( _TCount / TLength) * Mathf.PI * 2;
        // sin·cos·2 equals sin(2t), so the hoop swings Height above and below BasePos twice per
        // TLength. With TLength 4 and Height 0.25, at 0.5 s t is π/4 and height is 0.5·0.25·2 =
        // 0.25, the peak.
        float height = Mathf.Sin(t)* Mathf.Cos(t) * Height * 2.0f;

        _Transform.position = BasePos + new Vector3(0, height, 0);

        // Adds a continuous spin about z, driven by Time.time, on top of the model's authored
        // rotation.
        _HoopRotation = Quaternion.EulerAngles(0, 0, 1.0f * Time.time);
        HoopModel.transform.localRotation = _BaseRotation * _HoopRotation;

    }
}
