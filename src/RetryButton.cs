/*
 * Retry button. A click asks the game to reset and its menu layer to pop. Holding it down spins a
 * spinner graphic at SpinnerSpeed degrees per second. The Game is found by its tag on awake.
 */
using UnityEngine;


public class RetryButton : MonoBehaviour
{
  private tk2dUIItem _tk2dUIItem;
	private Game _GameInstance;
	public MenuStackManager.Layer Layer;

  // Spinner
  public GameObject RetrySpinner;
  bool _Down;
  float _SpinnerTimer;
  public float SpinnerSpeed = 1.0f;



  // Use this for initialization
	void Awake()
  {
    _tk2dUIItem = GetComponent<tk2dUIItem>();
    _tk2dUIItem.OnClick += OnClick;
    _tk2dUIItem.OnDown += OnDown;
    _tk2dUIItem.OnRelease += OnRelease;

    _GameInstance = GameObject.FindWithTag("Game").GetComponent<Game>();
	}

	void OnDestroy()
	{
		_tk2dUIItem.OnClick -= OnClick;
	}

	void OnClick()
	{
		_GameInstance.RequestReset();
		Layer.RequestPop();
	}

  void OnDown()
  {
    _Down = true;
  }


  void OnRelease()
  {
    _Down = false;
  }

  void Update()
  {
    if(_Down)
    {
      _SpinnerTimer += Time.deltaTime;
      // The angle comes from total held time, which is never reset, so the spinner resumes from
      // its last angle.
      RetrySpinner.transform.rotation = Quaternion.Euler(0, 0, _SpinnerTimer * SpinnerSpeed);
    }

  }
}
