/*
 * Handles the game's pause and resume events by disabling and re-enabling a chosen list of
 * components, and by putting this object's 3D rigidbody to sleep or waking it. Null entries in the
 * list are skipped. The handlers are detached on destroy only if a Game instance was found at
 * start.
 */
using UnityEngine;

public class Pausable : MonoBehaviour {
    public MonoBehaviour[] DisableComponent;

    private Game _Game;
    private Rigidbody _RigidBody;

	// Use this for initialization
	void Start () {
        if(GlobalGameObject.GGO<Game>.Exists())
        {
            _Game = GlobalGameObject.GGO<Game>.Instance;

            _Game.OnGamePause += OnGamePause;
            _Game.OnGameResume += OnGameResume;
        }

        // The rigidbody is optional; without one, only the listed components are toggled.
        _RigidBody = GetComponent<Rigidbody>();        
	}

    void OnDestroy()
    {
        if(_Game != null)
        {
            _Game.OnGamePause -= OnGamePause;
            _Game.OnGameResume -= OnGameResume;
        }
    }

    void OnGamePause()
    {
        for (int i = 0; i < DisableComponent.Length; i++)
        {
            if (DisableComponent[i] != null)
            {
                DisableComponent[i].enabled = false;
            }
        }

        if (_RigidBody != null)
        {
            _RigidBody.Sleep();
        }
    }

    void OnGameResume()
    {
        for (int i = 0; i < DisableComponent.Length; i++)
        {
            if (DisableComponent[i] != null)
            {
                DisableComponent[i].enabled = true;
            }
        }

        if (_RigidBody != null)
        {
            _RigidBody.WakeUp();
        }
    }
}
