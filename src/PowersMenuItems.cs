/*
 * The power shop item list. All of its behaviour comes from ShopMenuItems<Power>.
 */
using UnityEngine;

public class PowersMenuItems : ShopMenuItems<Power>
{
}
