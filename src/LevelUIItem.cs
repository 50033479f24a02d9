/*
 * Level shop item state. A level counts as equipped when it is the one currently loaded, and as
 * purchased when its PlayerPrefs flag is 1. Setting data also turns on guided hints triggered by
 * this level.
 */
using UnityEngine;

public class LevelUIItem : ShopUIItem<Level>
{
    public override bool Equipped()
    {
        return (GlobalGameObject.GGO<LevelManager>.Instance.LastLoadedLevel == _Data.LevelTypeUnlocked);
    }

    public override bool Purchased()
    {
        int unlocked = PlayerPrefs.GetInt(_Data.LevelTypeUnlocked.ToString(), 0);
        return (unlocked == 1);
    }

    public override void SetData(Level ld)
    {
        base.SetData(ld);
        for(int i = 0;i < GuidedTouch.Length;++i)
        {
            // Matches hints whose TriggerPurchase equals the level's enum name, which is the same
            // key used for its purchase flag.
            if(GuidedTouch[i].TriggerPurchase == ld.LevelTypeUnlocked.ToString())
            {
                GuidedTouch[i].gameObject.SetActive(true);
            }
        }
    }
}
