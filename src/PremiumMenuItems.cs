/*
 * The shop list for Premium entries; all of its behavior comes from ShopMenuItems.
 */
using UnityEngine;

public class PremiumMenuItems : ShopMenuItems<Premium> 
{
   

    
}
