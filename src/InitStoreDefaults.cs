/*
 * On start, sets the Forest, DefaultSkin and DefaultTrail flags to 1 each time. Skin and Trail get
 * default names only when no value is stored.
 */
using UnityEngine;

public class InitStoreDefaults : MonoBehaviour
{
  private void Start()
  {
    PlayerPrefs.SetInt("Forest", 1);
    PlayerPrefs.SetInt("DefaultSkin", 1);
    PlayerPrefs.SetInt("DefaultTrail", 1);
    if (!PlayerPrefs.HasKey("Skin"))
      PlayerPrefs.SetString("Skin", "DefaultSkin");
    if (PlayerPrefs.HasKey("Trail"))
      return;
    PlayerPrefs.SetString("Trail", "DefaultTrail");
  }
}
