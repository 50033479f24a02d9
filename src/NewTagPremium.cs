/*
 * The premium category "new" badge. All of its behaviour comes from NewTag<Premium>.
 */
using UnityEngine;

public class NewTagPremium : NewTag<Premium>
{
}
