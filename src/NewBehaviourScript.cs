/*
 * Component whose Start and Update methods are empty, so it does nothing.
 */
using UnityEngine;

public class NewBehaviourScript : MonoBehaviour
{
  private void Start()
  {
  }

  private void Update()
  {
  }
}
