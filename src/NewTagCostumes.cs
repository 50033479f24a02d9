/*
 * The costume category "new" badge. All of its behaviour comes from NewTag<Costume>.
 */
using UnityEngine;

public class NewTagCostumes : NewTag<Costume>
{
}
