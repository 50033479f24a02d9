/*
 * One ability slot in the selector. Each time it is enabled it reads its power's lock state from
 * the PowerUnlocked components. If unlocked, it makes the matching LeafPower the leaf's only
 * active power and saves its class name under ActivePower. It then sets sprite alpha, toggles the
 * reveal pieces by lock state and raises OnSetPower. FireReveal plays the unlock animation, and
 * two static helpers map a PowerType to a leaf class or component.
 */
using System;
using System.Collections;
using UnityEngine;


public class SetPower : MonoBehaviour
{
  public enum PowerType{Shield, Ghost, Fire, Lightning, Echo}
  public PowerType Type = PowerType.Shield;
  public Color BaseColor;
  public tk2dSprite AbilitySprite;
  public System.Action<SetPower> OnSetPower;
  private GameObject _Leaf;
  public SkeletonAnimation ShineAnimation;
  public PowerRevealExplode RevealExplode;
  public Material LockMaterial;
  public Texture2D LockTexture;
  public Texture2D LockCollectedTexture;
  public tk2dBaseSprite BackgroundWood;


  void Awake()
  {
    _Leaf = GameObject.Find("Leaf");  
  }

  void OnEnable()
  {
    PowerUnlocked[] unlockedPowers = GlobalGameObject.GGO<ShieldPowerUnlocked>.Instance.GetComponents<PowerUnlocked>();
    bool locked = false;
    bool isnewunlock = false;
    for(int i = 0; i < unlockedPowers.Length; ++i)
    {
      if(unlockedPowers[i].PowerTypeUnlocked == Type)
      {
        // If several entries match Type the last one decides; with none, the power counts as
        // unlocked.
        locked = unlockedPowers[i].Locked;
      }
    }

    if(!locked)
    {
      LeafPower[] powers = _Leaf.GetComponents<LeafPower>();
      for(int i = 0; i < powers.Length; ++i)
      {
        // Every leaf power is cleared first so only this one ends up active.
        powers[i].ActivePower = false;
      }

      LeafPower p = TypeToLeafComponent(_Leaf, Type); 
      if(p != null)
      {
        p.ActivePower = true;
				// Stores the class name, such as LeafFire for Fire.
				PlayerPrefs.SetString("ActivePower",p.GetType().Name);
				PlayerPrefs.Save();
      }
    }
    
    if(isnewunlock)
    {
      LockMaterial.mainTexture = LockCollectedTexture;
    }else
    {
      LockMaterial.mainTexture = LockTexture;
    }


    Color c = BaseColor;
    // A locked power hides its sprite with zero alpha, while an unlocked one keeps BaseColor
    // unchanged.
    if(locked)
    {
      c.a = 0;
    }else
    {
      Color baseColor = c;
      baseColor.a = 1;
      HSBColor hsv = new HSBColor(baseColor);
      hsv.s *= 0.5f;
      baseColor = hsv.ToColor();
    }
    AbilitySprite.color = c;

    RevealExplode.gameObject.SetActive(locked);
    RevealExplode.ResetPieces();


    if(OnSetPower != null)
    {
      OnSetPower(this);
    }

    RevealExplode.SetColor(BaseColor);

 
  }


  public Coroutine FireReveal()
  {
    return StartCoroutine(_FireReveal());
  }


  /// <summary>
  /// Hides the sprite, fires the explode effect and waits on it. After 0.25 s it plays the shine
  /// animation once, and a second later it hides the explode pieces.
  /// </summary>
  IEnumerator _FireReveal()
  {
    Color c = BaseColor;
    RevealExplode.SetColor(c);
    c.a = 0;
    AbilitySprite.color = c;

    RevealExplode.gameObject.SetActive(true);
    yield return RevealExplode.Fire();
    yield return new WaitForSeconds(0.25f);
    ShineAnimation.Reset();
    ShineAnimation.state.SetAnimation(0, "animation", false);
    yield return new WaitForSeconds(1.00f);
    RevealExplode.gameObject.SetActive(false);
  }

  /// <summary>
  /// Returns null for any value outside the five listed types.
  /// </summary>
  public static System.Type PowerTypeToClassType(PowerType pt)
  {
    if(pt == PowerType.Shield)
    {
      return typeof(LeafMoonpower);
    }else if(pt == PowerType.Ghost)
    {
      return typeof(LeafGhost);
    }else if(pt == PowerType.Fire)
    {
      return typeof(LeafFire);
    }else if(pt == PowerType.Lightning)
    {
      return typeof(LeafLightning);
    }else if(pt == PowerType.Echo)
    {
      return typeof(LeafEcho);
    }
    return null;
  }

  
  /// <summary>
  /// Returns null when the leaf lacks that component.
  /// </summary>
  public static LeafPower TypeToLeafComponent(GameObject leaf, PowerType pt)
  {
    LeafPower power = null;
    if(pt == PowerType.Shield)
    {
      power = leaf.GetComponent<LeafMoonpower>();;
    }
    if(pt == PowerType.Ghost)
    {
      power = leaf.GetComponent<LeafGhost>();;
    }
    if(pt == PowerType.Fire)
    {
      power = leaf.GetComponent<LeafFire>();;
    }
    if(pt == PowerType.Lightning)
    {
      power = leaf.GetComponent<LeafLightning>();;
    }
    if(pt == PowerType.Echo)
    {
      power = leaf.GetComponent<LeafEcho>();;
    }

    return power;
  }

}
