/*
 * Drives the ability selector. Powers and Actives are parallel arrays: the selected ability's
 * Powers entry is shown and its Actives entry scaled to OnScale. On awake it finds the Leaf, hooks
 * menu push and pop events and the leaf's power-change event, shows the leaf's active power, and
 * starts revealing newly unlocked powers. When menus pop back to depth one, it refreshes and
 * checks for reveals again.
 */
using UnityEngine;
using System.Collections;



public class SetActiveAbility : MonoBehaviour
{
  public GameObject[] Powers;
  private GameObject _Leaf;
  public GameObject[] Actives;
  public Vector3 OnScale = new Vector3(2.5f, 2.5f, 2.5f);
  public Vector3 OffScale = new Vector3(1.5f, 1.5f, 1.5f);
  /// <summary>
  /// Counts pushes minus pops seen since awake.
  /// </summary>
  private int _MenuPushLevel;

  void Awake()
  {
    _Leaf = GameObject.Find("Leaf");
    MenuStackManager.Manager manager = GlobalGameObject.GGO<MenuStackManager.Manager>.Instance;
    manager.OnMenuPopped += LayerPopped;
    manager.OnMenuPushed += LayerPushed;
    RefreshActive();
    CheckForNewAbilities();
    _Leaf.GetComponent<Leaf>().OnSetPower += OnSetPower;
  }

  void OnSetPower(SetPower.PowerType pt)
  {
    RefreshActive();
  }

  void OnPowerUnlocked()
  {
    CheckForNewAbilities();
  }

  void OnDestroy()
  {
		_Leaf.GetComponent<Leaf>().OnSetPower -= OnSetPower;

		if (GlobalGameObject.GGO<MenuStackManager.Manager>.Exists())
		{
		  MenuStackManager.Manager manager = GlobalGameObject.GGO<MenuStackManager.Manager>.Instance;
		  manager.OnMenuPopped -= LayerPopped;
		  manager.OnMenuPushed -= LayerPushed;
		}
  }


  public void IncrementPower(int amount)
  {
    // Hides the first shown power; if none is shown, index 0 is the starting point.
    int activePower = 0;
    for(int i = 0; i < Powers.Length; i++)
    {
      if(Powers[i].activeSelf)
      {
        activePower = i;
        Powers[activePower].SetActive(false);
        break;
      }
    }



    // Adding the length keeps a step of -1 non-negative. With 5 powers at index 0, (0 - 1 + 5) % 5
    // = 4, which wraps to the last.
    int newPower = (activePower+amount+Powers.Length)%Powers.Length;

    Powers[newPower].SetActive(true);

    for(int i = 0; i < Actives.Length; i++)
    {
      Actives[i].transform.localScale = OffScale;
    }
    // Actives is indexed by power index, so it needs at least as many entries as Powers.
    Actives[newPower].transform.localScale = OnScale;
    
  }

  /// <summary>
  /// For each unlock flagged new, it shows the matching power and plays its reveal, then every
  /// PowerReveal of that type, waiting on each. It then clears the flag and hides that power when
  /// the next reveal begins. The last revealed power stays shown.
  /// </summary>
  IEnumerator _RevealAbilities()
  {
    PowerUnlocked[] unlockedPowers  = GlobalGameObject.GGO<ShieldPowerUnlocked>.Instance.gameObject.GetComponents<PowerUnlocked>();
    PowerReveal[] revealedPowers = GlobalGameObject.GGO<ShieldPowerReveal>.Instance.gameObject.GetComponents<PowerReveal>();
    GameObject previousPower = null;
    for(int i = 0; i < unlockedPowers.Length; ++i)
    {
      if(unlockedPowers[i].NewUnlock)
      {
        for(int j = 0; j < Powers.Length;j++)
        {
          if(Powers[j].GetComponent<SetPower>().Type == unlockedPowers[i].PowerTypeUnlocked)
          {
            if(previousPower != null)
            {
              previousPower.SetActive(false);
            }

            for(int k = 0; k < Actives.Length; k++)
            {
              Actives[k].transform.localScale = OffScale;
            }
            Actives[j].transform.localScale = OnScale;
            Powers[j].SetActive(true);
            yield return Powers[j].GetComponent<SetPower>().FireReveal();
            for(int k = 0; k < revealedPowers.Length;k++)
            {
              if(revealedPowers[k].PowerType == unlockedPowers[i].PowerTypeUnlocked)
              {
                yield return revealedPowers[k].Fire();
              }
            }
            // Clearing the flag keeps later pops from replaying this reveal.
            unlockedPowers[i].NewUnlock = false;
            previousPower = Powers[j];
          }
        }
      }
    }
    yield return 0;
  }
  /// <summary>
  /// If any unlock is new, it hides every power and starts one reveal coroutine; the break keeps it
  /// to one.
  /// </summary>
  void CheckForNewAbilities()
  {
    
    PowerUnlocked[] unlockedPowers  = GlobalGameObject.GGO<ShieldPowerUnlocked>.Instance.gameObject.GetComponents<PowerUnlocked>();
    for(int i = 0; i < unlockedPowers.Length; ++i)
    {
      if(unlockedPowers[i].NewUnlock)
      {
        for(int j = 0; j < Powers.Length;j++)
        {
          Powers[j].SetActive(false);
        }
        StartCoroutine(_RevealAbilities());
        break;
      }
    }
  }

  void LayerPushed(GameObject pushed, GameObject top, GameObject bottom)
  {
    ++_MenuPushLevel;
  }

  void LayerPopped(GameObject pushed, GameObject top, GameObject bottom)
  {
    --_MenuPushLevel;
    // Back at depth 1, the selector is refreshed and any pending reveals run.
    if(_MenuPushLevel == 1)
    {
      RefreshActive();
      CheckForNewAbilities();
    }
  }


  /// <summary>
  /// Maps the leaf's first active LeafPower of a listed class to a PowerType, defaulting to Shield.
  /// Then it shows only the matching entry and scales the rest to OffScale.
  /// </summary>
  void RefreshActive()
  {
    SetPower.PowerType active = SetPower.PowerType.Shield;

    LeafPower[] powers = _Leaf.GetComponents<LeafPower>();
    for(int i = 0; i < powers.Length; ++i)
    {
      if(powers[i].ActivePower)
      {
        System.Type ptype = powers[i].GetType();
        if(ptype == typeof(LeafMoonpower))
        {
          active = SetPower.PowerType.Shield;
          break;
        }
        if(ptype == typeof(LeafFire))
        {
          active = SetPower.PowerType.Fire;
          break;
        }
        if(ptype == typeof(LeafGhost))
        {
          active = SetPower.PowerType.Ghost;
          break;
        }
        if(ptype == typeof(LeafLightning))
        {
          active = SetPower.PowerType.Lightning;
          break;
        }
        if(ptype == typeof(LeafEcho))
        {
          active = SetPower.PowerType.Echo;
          break;
        }
      }
    }

    for(int i = 0; i < Powers.Length; i++)
    {
      if(Powers[i].GetComponent<SetPower>().Type == active)
      {
        Actives[i].transform.localScale = OnScale;
        Powers[i].SetActive(true);
      }else
      {
        Actives[i].transform.localScale = OffScale;
        Powers[i].SetActive(false);
      }
    }
  }
}
