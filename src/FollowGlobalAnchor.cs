/*
 * Moves this object onto the transform of a global singleton each time the main camera's
 * CameraFollowLeaf reports a position update. Awake finds the target by reflection and subscribes
 * to the camera. OnDestroy removes that subscription.
 */
using System;
using System.Reflection;
using UnityEngine;

public class FollowGlobalAnchor : MonoBehaviour
{
  private Transform _Follow;
  public MonoBehaviour GlobalComponent;
  private FastUpdate.Interpolation _Index;
  private GameObject _Camera;

  private void Awake()
  {
    // Builds GGO<T> from the runtime type of GlobalComponent, so a Game component here makes the
    // next lines read GlobalGameObject.GGO<Game>.Instance.
    Type type = typeof (GlobalGameObject.GGO<>).MakeGenericType(this.GlobalComponent.GetType());
    PropertyInfo instance = type.GetProperty("Instance");
    this._Follow = ((MonoBehaviour) instance.GetValue(null, null)).transform;
    if (Camera.main != null)
      this._Camera = Camera.main.gameObject;
    // Without a main camera nothing is subscribed, and the object never moves.
    if (this._Camera == null)
      return;
    this._Camera.GetComponent<CameraFollowLeaf>().OnUpdatePosition += this.OnUpdatePosition;
  }

  private void OnDestroy()
  {
    if (this._Camera == null)
      return;
    this._Camera.GetComponent<CameraFollowLeaf>().OnUpdatePosition -= this.OnUpdatePosition;
  }

  private void OnUpdatePosition()
  {
    // The Unity null check also catches a target that has been destroyed.
    if (this._Follow == null)
      return;
    this.transform.position = this._Follow.position;
  }
}
