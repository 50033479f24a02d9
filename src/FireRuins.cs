/*
 * Starts the fire sound at full volume when the object becomes visible and fades it out once it is
 * no longer visible. _KillAudio serves as both a flag and a volume: a negative value means no fade
 * is running, and 0 to 1 is the current fade level, lowered on each FastUpdate tick.
 */
using UnityEngine;

public class FireRuins : MonoBehaviour {
    public AudioSource FireSound;

    private float _KillAudio = 0.0f;

    FastUpdate.Interpolation _Index;

    void Awake()
    {
        if(GlobalGameObject.GGO<FastUpdate>.Exists())
        {
            _Index = GlobalGameObject.GGO<FastUpdate>.Instance.Subscribe(FastUpdate);
        }
    }

    void OnDestroy()
    {
        if(GlobalGameObject.GGO<FastUpdate>.Exists())
        {
            GlobalGameObject.GGO<FastUpdate>.Instance.Unsubscribe(_Index);
        }
    }

    void FastUpdate()
    {   
        if (_KillAudio >= 0.0f)
        {
            FireSound.volume = _KillAudio;
            _KillAudio -= Time.deltaTime;
            if (_KillAudio < 0.0f)
            {
                FireSound.Stop();
            }
        }
    }

    void OnBecameVisible()
    {
        // -1 cancels any fade in progress so the sound keeps playing.
        _KillAudio = -1.0f;
        FireSound.volume = 1.0f;

        if(!FireSound.isPlaying)
        {
            FireSound.Play();
        }
    }

    void OnBecameInvisible()
    {
        // Starting at 1, the volume falls linearly and reaches zero after one second, when the
        // sound is stopped.
        _KillAudio = 1.0f;
    }

    void OnEnable()
    {
        if(_Index != null)
        {
            _Index.Enabled = true;
        }
    }

    void OnDisable()
    {
        if(_Index != null)
        {
            _Index.Enabled = false;
        }
    }
}
