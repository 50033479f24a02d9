/*
 * Connects a power shop entry to the Leaf. Buying unlocks matching PowerUnlocked components,
 * equipping sets the Leaf's active power, and any power change refreshes the entry's buttons.
 * Objects named "Leaf" and "NewPower" must exist when Awake runs.
 */
using UnityEngine;

public class PowersUIHandler : MonoBehaviour 
{
    private PowerUIItem _PowerUIItem;

    private GameObject _Leaf;
    private GameObject _NewPower;


    private void Awake()
    {
        _Leaf = GameObject.Find("Leaf");
        _NewPower = GameObject.Find("NewPower");


        _Leaf.GetComponent<Leaf>().OnSetPower += OnSetPower;

        _PowerUIItem = GetComponent<PowerUIItem>();
        _PowerUIItem.OnUIItemEquipped += (pd) => OnUIItemEquipped(pd);
        _PowerUIItem.OnUIItemPurchased += (pd) => OnUIItemPurchased(pd);
    }

    private void OnDestroy()
    {

        _Leaf.GetComponent<Leaf>().OnSetPower -= OnSetPower;
    }

    private void OnUIItemPurchased(Power pd)
    {
        PowerUnlocked[] aPowerUnlocked = _NewPower.GetComponents<PowerUnlocked>();

        for (int i = 0; i < aPowerUnlocked.Length; i++)
        {
            // Every matching component on NewPower is unlocked, not just the first one found.
            if(aPowerUnlocked[i].PowerTypeUnlocked == pd.PowerTypeUnlocked)
            {
                aPowerUnlocked[i].Unlock();
            }
        }
    }

    private void OnUIItemEquipped(Power pd)
    {
        // The Leaf raises OnSetPower in response, which calls RefreshState on this entry.
        _Leaf.GetComponent<Leaf>().SetActivePower(pd.PowerTypeUnlocked);
    }

    private void OnSetPower(SetPower.PowerType pt) 
    {
        _PowerUIItem.RefreshState();
    }
}
