/*
 * Keeps its GameObject alive across scene loads by calling DontDestroyOnLoad when it starts.
 */
using UnityEngine;

public class Common : MonoBehaviour
{
  private void Start()
  {
    Object.DontDestroyOnLoad(this.gameObject);
  }
}
