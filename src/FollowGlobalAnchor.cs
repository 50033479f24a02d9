using System;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Copies the position of the global instance of GlobalComponent's type each time the main camera
/// reports that it moved.
/// </summary>
public class FollowGlobalAnchor : MonoBehaviour
{
  private Transform _Follow;
  public MonoBehaviour GlobalComponent;
  private FastUpdate.Interpolation _Index;
  private GameObject _Camera;

  private void Awake()
  {
    // GGO<T> needs a type at compile time, so it is built by reflection from the component's
    // runtime type. Instance is then read as a static property.
    Type type = typeof (GlobalGameObject.GGO<>).MakeGenericType(this.GlobalComponent.GetType());
    PropertyInfo instance = type.GetProperty("Instance");
    this._Follow = ((MonoBehaviour) instance.GetValue((object) null, (object[]) null)).transform;
    if ((UnityEngine.Object) Camera.main != (UnityEngine.Object) null)
      this._Camera = Camera.main.gameObject;
    // Without a main camera nothing is subscribed, and this object never moves.
    if (!((UnityEngine.Object) this._Camera != (UnityEngine.Object) null))
      return;
    this._Camera.GetComponent<CameraFollowLeaf>().OnUpdatePosition += new Action(this.OnUpdatePosition);
  }

  private void OnDestroy()
  {
    if (!((UnityEngine.Object) this._Camera != (UnityEngine.Object) null))
      return;
    this._Camera.GetComponent<CameraFollowLeaf>().OnUpdatePosition -= new Action(this.OnUpdatePosition);
  }

  private void OnUpdatePosition()
  {
    if (!((UnityEngine.Object) this._Follow != (UnityEngine.Object) null))
      return;
    this.transform.position = this._Follow.position;
  }
}
