/*
 * The level category "new" badge. All of its behaviour comes from NewTag<Level>.
 */
using UnityEngine;

public class NewTagLevels : NewTag<Level>
{
}
