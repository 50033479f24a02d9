/*
 * Turns this object's collider back on half a second after start.
 */
using UnityEngine;
using System.Collections;


public class ReenableColliders : MonoBehaviour
{
  const float Seconds = 0.5f;

  IEnumerator Start()
  {
    yield return new WaitForSeconds(Seconds);
    collider.enabled = true;
  }
}
