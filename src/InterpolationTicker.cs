/*
 * Initialises InterpolationHelper once on Awake, then advances it by each frame's deltaTime.
 */
using UnityEngine;

public class InterpolationTicker : MonoBehaviour
{
  private void Awake()
  {
    InterpolationHelper.Init();
  }

  private void Update()
  {
    InterpolationHelper.Update(Time.deltaTime);
  }
}
