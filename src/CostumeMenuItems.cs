/*
 * The costume shop item list. All of its behaviour comes from ShopMenuItems<Costume>.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class CostumeMenuItems : ShopMenuItems<Costume>
{
}
