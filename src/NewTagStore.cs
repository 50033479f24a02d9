/*
 * A store-level "new" badge covering costumes, levels, powers and premium items. It stays visible
 * while any category's saved viewed count differs from its item count, and re-checks on every tag
 * update.
 */
using UnityEngine;

public class NewTagStore : MonoBehaviour
{
    public CostumeData Costumes;
    public LevelsData Levels;
    public PowersData Powers;
    public PremiumData Premium;
    void Awake()
    {
        GlobalGameObject.GGO<NewTagManager>.Instance.OnTagCountUpdated += OnTagCountUpdated;
        CheckActive();
    }

    void OnDestroy()
    {
        GlobalGameObject.GGO<NewTagManager>.Instance.OnTagCountUpdated -= OnTagCountUpdated;
    }

    private void CheckActive()
    {
        // Keys follow the NewTag scheme: "Viewed_" plus the data asset's name.
        int viewedCostumes = PlayerPrefs.GetInt("Viewed_" + Costumes.name, 0);
        int viewedLevels = PlayerPrefs.GetInt("Viewed_" + Levels.name, 0);
        int viewedPowers = PlayerPrefs.GetInt("Viewed_" + Powers.name, 0);
        int viewedPremium = PlayerPrefs.GetInt("Viewed_" + Premium.name, 0);
        // For example, if every category is fully viewed except levels at 2 of 4, the badge stays
        // shown.
        if(viewedCostumes == Costumes.Data.Length
            && viewedLevels == Levels.Data.Length
            && viewedPowers == Powers.Data.Length
            && viewedPremium == Premium.Data.Length)
        {
            gameObject.SetActive(false);
        }
        else
        {
            gameObject.SetActive(true);
        }
    }

    void OnTagCountUpdated(string tag, int count)
    {
        CheckActive();
    }
}
