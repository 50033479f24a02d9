/*
 * While the control is pressed, rotates each button transform about z by every rotation delta the
 * leaf controller reports, so the buttons turn with the leaf. Release stops the turning.
 */
using UnityEngine;


public class SpinControls : MonoBehaviour
{
  public LeafController LeafControllerInstance;
  private tk2dUIItem _tk2dUIItem;
  private bool _Pressed;
  public Transform[] Buttons;	

	// Use this for initialization
	void Start ()
  {
    _tk2dUIItem = GetComponent<tk2dUIItem>();
    _tk2dUIItem.OnDown += OnDown;
    _tk2dUIItem.OnUp += OnUp;
    LeafControllerInstance.OnRotateDelta += OnRotateDelta;
	}

  void OnRotateDelta(float deg)
  {
    if(_Pressed)
    {
      for(int i = 0; i < Buttons.Length; ++i)
      {
        Buttons[i].rotation = Buttons[i].rotation * Quaternion.Euler(0,0, deg);
      }
    }
  }

  void OnDown()
  {
    _Pressed = true;
  }

  void OnUp()
  {
    _Pressed = false;
  }
}
