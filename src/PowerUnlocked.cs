/*
 * Tracks whether one power is unlocked and saves that in PlayerPrefs under the runtime class name,
 * so each subclass has its own key. Awake loads the flag and listens for level increases from
 * XPCalc. Each increase checks whether the floored level has reached LevelRequired. If so, and the
 * power is still locked, it unlocks the power, saves the flag, logs an analytics event and raises
 * OnPowerUnlocked. TypeUnlocked maps a power type to its subclass.
 */
using System;
using UnityEngine;

public class PowerUnlocked : MonoBehaviour
{
  public int LevelRequired;
  public bool Locked = true;
  public XPCalc XPCalc;
  public bool NewUnlock;
  public SetPower.PowerType PowerTypeUnlocked;
  public Action OnPowerUnlocked;
  public UnityAdsTest UnityAds;

  private void Awake()
  {
    // A missing key reads as 0, so a power stays locked until Unlock has saved 1.
    this.Locked = PlayerPrefs.GetInt(this.GetType().Name, 0) == 0;
    this.XPCalc.OnLevelIncreased += this.OnLevelIncreased;
  }

  private void OnLevelIncreased(float level)
  {
    this.CheckUnlock();
  }

  private void OnKeyCollected(Key key)
  {
  }

  private void CheckUnlock()
  {
    // The level is floored, so 4.8 counts as 4 and does not meet a LevelRequired of 5. Locked and
    // NewUnlock both stop a second unlock.
    if (Mathf.FloorToInt(this.XPCalc.CurrentLevel) < this.LevelRequired || !this.Locked || this.NewUnlock)
      return;
    this.Unlock();
  }

  /// <summary>
  /// Being public, Unlock can be called directly without any level check. NewUnlock is only ever
  /// set within this class.
  /// </summary>
  public void Unlock()
  {
    this.NewUnlock = true;
    this.Locked = false;
    PlayerPrefs.SetInt(this.GetType().Name, 1);
    GA.API.Design.NewEvent(this.GetType().Name, new float?());
    if (this.OnPowerUnlocked != null)
      this.OnPowerUnlocked();
  }

  public static Type TypeUnlocked(SetPower.PowerType pt)
  {
    switch (pt)
    {
      case SetPower.PowerType.Shield:
        return typeof (ShieldPowerUnlocked);
      case SetPower.PowerType.Ghost:
        return typeof (GhostPowerUnlocked);
      case SetPower.PowerType.Fire:
        return typeof (FireBatPowerUnlocked);
      case SetPower.PowerType.Lightning:
        return typeof (LightningPowerUnlocked);
      case SetPower.PowerType.Echo:
        return typeof (EchoPowerUnlocked);
      // Power types without a matching subclass map to null.
      default:
        return null;
    }
  }
}
