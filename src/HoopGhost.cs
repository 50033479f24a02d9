/*
 * A chaser that appears at a given point, waits a quarter second and then homes in on the leaf
 * with rising speed. Its collider is only switched on after that delay. On EndRun it is reset and
 * hidden.
 */
using UnityEngine;
using System.Collections;

public class HoopGhost : MonoBehaviour
{
    // Privs
    Leaf _Leaf;
    Game _GameInstance;

    // Pub
    public GameObject Sprite;
    public ParticleSystem SpawnEffect;

    CircleCollider2D _Collider;

    public float SpeedStart = 3;
    public float Acceleration = 1.0f;

    /// <summary>
    /// Grows by Acceleration each second while spawned. From 3 with Acceleration 1, it reaches 5
    /// units/s after 2 s.
    /// </summary>
    float _Speed;

	bool _Spawned;

	void Start ()
    {
        Sprite.SetActive(false);
        _Collider = GetComponent<CircleCollider2D>();
        _Collider.enabled = false;

        _Leaf = Leaf.Instance;

        if (GlobalGameObject.GGO<Game>.Exists())
        {
            _GameInstance = GlobalGameObject.GGO<Game>.Instance;
            _GameInstance.EndRun += EndRun;
        }
    }

    void OnDestroy()
    {
        if (_GameInstance != null)
        {
            _GameInstance.EndRun -= EndRun;
        }
    }

    void EndRun(Game.RunData runData)
    {
        _Spawned = false;
        _Speed = SpeedStart;
        Despawn();
    }
	
	void Update ()
    {
        if (_Spawned)
        {
            _Speed += Acceleration * Time.deltaTime;
            // Forward
            Vector3 forward = _Leaf.transform.position - transform.position;
			// Flattened so the ghost moves only in the x/y plane whatever the leaf's z is.
			forward.z = 0;
            forward.Normalize();

            transform.right = forward;

            transform.position += forward * _Speed * Time.deltaTime;

        }
	}

    IEnumerator _Spawn(Vector3 Position)
    {
        // Speed resets only when the ghost is not already chasing, so spawning again mid-chase
        // keeps the speed it has built up.
        if (!_Spawned) 
        {
			_Speed = SpeedStart;
		}

		// Cleared so Update stops moving the ghost during the spawn effect.
		_Spawned = false;
		SpawnEffect.Play();
        Sprite.SetActive(true);

        Vector3 leafZero = new Vector3(_Leaf.transform.position.x, _Leaf.transform.position.y, 0);
        Vector3 posZero = new Vector3(Position.x, Position.y, 0);


        Vector3 forward = leafZero - posZero;
        forward.Normalize();

        transform.right = forward;
        transform.position = new Vector3(Position.x, Position.y, transform.position.z);
        // Grace period: the ghost is visible but harmless for 0.25 s before its collider and
        // movement switch on.
        yield return new WaitForSeconds(0.25f);
        _Spawned = true;
        _Collider.enabled = true;

        yield return null;
    }

    public void Spawn(Vector3 Position)
    {
        StartCoroutine(_Spawn(Position));

    }

    public void Despawn()
    {
        SpawnEffect.Play();
        Sprite.SetActive(false);
        _Collider.enabled = false;
    }
}
