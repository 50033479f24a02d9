/*
 * The level shop item list. All of its behaviour comes from ShopMenuItems<Level>.
 */
using UnityEngine;

public class LevelsMenuItems : ShopMenuItems<Level>
{
}
