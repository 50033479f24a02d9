/*
 * Drives one wisp: it sets the sprite, tint and trigger radius for each type, passes trigger hits
 * on to leaves, lightning bugs and echoes, and hides or shows itself for reuse. Awake caches
 * components and subscribes to the game's StartRun, Start applies the inspector Type, and
 * OnDestroy unsubscribes. Recycle disables the behaviour and pattern mover, raises OnRecycle and
 * then deactivates the object. Spawn reactivates it and restores the cached scale. Black particles
 * run only while the wisp is Black and visible.
 */
using UnityEngine;

[RequireComponent(typeof(Visible))]
public class Wisp : MonoBehaviour {

    /// <summary>
    /// Recycle raises this with the wisp's GameObject while the object is still active, before it
    /// is deactivated.
    /// </summary>
    public System.Action<GameObject> OnRecycle;

	public enum WispType{
		Green,
		Red,
		GreenStatic,
		Black
	}

	public WispType Type;
	public bool Fake;

	public Color GreenWispColor;
	public Color BlackWispColor;
	public Color RedWispColor;
	
	public GameObject BlackParticles;
	public float GreenRadius;
	public float RedRadius;
	public float BlackRadius;


	private tk2dSprite _Sprite;
	private CircleCollider2D _Collider;

	private Transform _Transform;
	private WispPatterns _WispFall;

	private Vector3 _BaseScale;
	private Visible _Visible;

	private int _GreenSpriteID;
	private int _BlackSpriteID;

    private Game _Game;


	// Use this for initialization
	void Awake () {

		_Visible = GetComponent<Visible>();
		if(_Visible == null){
			_Visible = gameObject.AddComponent<Visible>();
		}
		
		_Sprite = GetComponent<tk2dSprite>();
		if(_Sprite != null){
			// The sprite IDs are looked up once here. Red reuses the green sprite with a different
			// tint.
			_GreenSpriteID = _Sprite.Collection.GetSpriteIdByName("Flare2");
			_BlackSpriteID = _Sprite.Collection.GetSpriteIdByName("Flare3");
		}
		
		_Transform = GetComponent<Transform>();
		_Collider = GetComponent<CircleCollider2D>();
		
		_WispFall = GetComponent<WispPatterns>();

		// Spawn resets localScale to this value each time the wisp comes back.
		_BaseScale = transform.localScale;

        if (GlobalGameObject.GGO<Game>.Exists())
        {
            _Game = GlobalGameObject.GGO<Game>.Instance;
            // The wisp subscribes only if the Game exists at Awake, and OnDestroy unsubscribes
            // through the same cached reference.
            _Game.StartRun += StartRun;
        }
	
	}

	void Start(){

		ChangeType(Type);

	}

    void OnDestroy()
    {

        if (_Game != null)
        {
            _Game.StartRun -= StartRun;
        }

    }

    void StartRun()
    {
        // A recycled wisp is already disabled, so a new run does not recycle it twice.
        if (enabled)
        {
            Recycle();
        }

    }

	void OnTriggerEnter2D(Collider2D other){
	
		if(other.CompareTag("Leaf")){
			// The Leaf component is taken from the parent of the collider that entered.
			other.transform.parent.GetComponent<Leaf>().OnWispEnter(this);
		}
		else if(other.CompareTag("LightningBug")){
			other.GetComponent<LightningBug>().OnWispEnter(this);
		}
		else if(other.CompareTag("Echo")){
			other.GetComponent<Echo>().OnWispEnter(this);
			// Unlike ChangeType, this changes only Type, sprite and colour, so the collider radius
			// stays as it was.
			if(Fake){
				Type = WispType.Green;
				_Sprite.SetSprite(_GreenSpriteID);
				_Sprite.color = GreenWispColor;
			}
		}
        else if (other.CompareTag("FakeEcho"))
        {
            other.GetComponent<CrystalEcho>().OnWispEnter(this);
        }
	}

	public void Recycle(){

        // Because the behaviour is disabled first, a later StartRun skips this wisp.
        enabled = false;

        if (_WispFall != null)
        {
            _WispFall.enabled = false;
        }

        if (OnRecycle != null)
        {
            OnRecycle(gameObject);
        }
		gameObject.SetActive(false);
		
	}

	public void Spawn(){

		gameObject.SetActive(true);

		transform.localScale = _BaseScale;
	
		if(_WispFall != null){
			_WispFall.enabled = true;
		}

	}

	public void ChangeType(WispType wt){
	
		Type = wt;
		
		switch(Type){
		
		case WispType.Green:

            if (BlackParticles != null)
            {
                BlackParticles.SetActive(false);
            }

			if(_Sprite){

                if (_Sprite.spriteId != _GreenSpriteID)
                {
                    _Sprite.SetSprite(_GreenSpriteID);
                }

				_Sprite.color = GreenWispColor;
			}

			if(_Collider){
				_Collider.radius = GreenRadius;
			}
			
			break;
			
		case WispType.Red:

            if (BlackParticles != null)
            {
                BlackParticles.SetActive(false);
            }

            if (_Sprite)
            {

                if (_Sprite.spriteId != _GreenSpriteID)
                {
                    _Sprite.SetSprite(_GreenSpriteID);
                }

                _Sprite.color = RedWispColor;

            }

			if(_Collider){
				_Collider.radius = RedRadius;
			}
			break;
		
		case WispType.Black:

			// Particles match the current visibility here, and after that OnBecameVisible and
			// OnBecameInvisible keep them in step.
			if(_Visible.IsVisible && BlackParticles != null){
				BlackParticles.SetActive(true);
			}
			else if(!_Visible.IsVisible && BlackParticles != null){
                BlackParticles.SetActive(false);
			}
			
			if(_Sprite){

                if (_Sprite.spriteId != _BlackSpriteID)
                {
                    _Sprite.SetSprite(_BlackSpriteID);
                }

				_Sprite.color = Color.white;
			}
			
			if(_Collider){
				_Collider.radius = BlackRadius;
			}
			break;

		// GreenStatic lands here: only the particles are turned off, and sprite, colour and radius
		// keep their previous values.
		default:

			if(BlackParticles != null){
				BlackParticles.SetActive(false);
			}

			break;
		}
	}
	
	void OnBecameVisible(){
		if(Type == WispType.Black && BlackParticles != null){
			BlackParticles.SetActive(true);
		}
	}
	
	/// <summary>
	/// This hides the particles for every type, since only the Black paths ever turn them on.
	/// </summary>
	void OnBecameInvisible(){
		if(BlackParticles != null){
			BlackParticles.SetActive(false);
		}
	}
}
