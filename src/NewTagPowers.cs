/*
 * The power category "new" badge. All of its behaviour comes from NewTag<Power>.
 */
using UnityEngine;

public class NewTagPowers : NewTag<Power> 
{
}
