/*
 * Makes a ruin shoot lightning at random points on a half circle around it every 0.45 seconds, and
 * strike anything tagged Green or Leaf that enters its trigger. A struck Green wisp is recycled,
 * and a struck leaf is sent to the ground through its parent's LeafFlying component. A sound plays
 * only while the ruin is visible. Every strike resets the timer, so the next random bolt follows
 * 0.45 seconds later.
 */
using UnityEngine;

public class LightningRuin : MonoBehaviour {
    float _LastLightning = 1.0f;
    public Lightning LightningInstance;
    bool _Inited = true;

    public AudioClip Fire;

    public Visible VisibleInstance;

    float _Radius = 3;

	// Use this for initialization
	void Start () {
        Vector3 pos = transform.position;
        // An angle in [0, π] keeps the target above the ruin, and the vertical offset is stretched
        // tenfold, so the static bolt can reach 30 units high.
        float angle = UnityEngine.Random.Range(0, Mathf.PI);
        Vector3 target = pos + new Vector3(Mathf.Cos(angle) * _Radius, Mathf.Sin(angle) * _Radius * 10, 0);
        
        LightningInstance.FireStatic(target, null);
	}

    void OnDisable()
    {
        _Inited = true;
    }

	// Update is called once per frame
	void Update () {
        // Add a lightning effect every so often; which replaces fire on the game
        _LastLightning -= Time.deltaTime;
        if(_LastLightning < 0)
        {
            FireRandom();

            _LastLightning = 0.45f;
        }
	}

    void FireRandom()
    {
        Vector3 pos = transform.position;
        float angle = UnityEngine.Random.Range(0, Mathf.PI);
        // The target lies on the upper half of a circle of radius 3; angle π/2, for example, gives
        // an offset of (0, 3).
        Vector3 target = pos + new Vector3(Mathf.Cos(angle), Mathf.Sin(angle), 0) * _Radius;

        LightningInstance.Fire(target, null);
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (_Inited)
        {
            if (other.CompareTag("Green"))
            {
                LightningInstance.Fire(other.transform.position, null);
                other.GetComponent<Wisp>().Recycle();

                if(VisibleInstance.IsVisible)
                {
                    tk2dUIAudioManager.Instance.Play(Fire);
                }

            }
            else if (other.CompareTag("Leaf"))
            {
                LightningInstance.Fire(other.transform.position, other.transform);
                other.transform.parent.GetComponent<LeafFlying>().HitGround();

                if(VisibleInstance.IsVisible)
                {
                    tk2dUIAudioManager.Instance.Play(Fire);
                }
            }
            _LastLightning = 0.45f;
        }
      
    }
}
