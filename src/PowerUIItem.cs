/*
 * Power shop item state. A power counts as equipped when the saved active power name equals the
 * class name for its type. It counts as purchased when a matching unlocked PowerUnlocked component
 * exists. Setting data also turns on guided hints for this power.
 */
using UnityEngine;
using System;

public class PowerUIItem : ShopUIItem<Power>
{
    public override bool Equipped()
    {
        string powerName = PlayerPrefs.GetString("ActivePower");

        // Type.Name has no namespace, so the saved string must be the bare class name.
        Type unlockedType = SetPower.PowerTypeToClassType(_Data.PowerTypeUnlocked);
        string pwrTypeName = unlockedType.Name;

        return (powerName == pwrTypeName);
    }

    public override bool Purchased()
    {
        bool unlocked = false;

        // Searches the PowerUnlocked components on the object that holds the ShieldPowerUnlocked
        // instance. The first unlocked match ends the search.
        PowerUnlocked[] pwrs = GlobalGameObject.GGO<ShieldPowerUnlocked>.Instance.GetComponents<PowerUnlocked>();
        for (int i = 0; i < pwrs.Length; ++i)
        {
            if (pwrs[i].PowerTypeUnlocked == _Data.PowerTypeUnlocked && !pwrs[i].Locked)
            {
                unlocked = true;
                break;
            }
        }

        return unlocked;
    }

    public override void SetData(Power ld)
    {
        base.SetData(ld);
        // When TypeUnlocked returns null, no hint is activated.
        Type pwrType = PowerUnlocked.TypeUnlocked(ld.PowerTypeUnlocked);
        if (pwrType != null)
        {
            for (int i = 0; i < GuidedTouch.Length; ++i)
            {
                // Type.ToString gives the namespace-qualified name, unlike the Name used in
                // Equipped.
                if (GuidedTouch[i].TriggerPurchase == pwrType.ToString())
                {
                    GuidedTouch[i].gameObject.SetActive(true);
                }
            }
        }
    }
}
