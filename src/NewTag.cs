/*
 * A "new" badge for one store category. It hides itself once the viewed count saved for Data
 * equals the number of items in Data. It re-checks whenever NewTagManager reports an update for
 * any tag.
 */
using UnityEngine;

public class NewTag<T> : MonoBehaviour where T : CommonStoreData
{
    public ScriptableObject Data;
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
        // Data must be a CommonScriptableData<T>, otherwise the cast throws.
        CommonScriptableData<T> storeData = (CommonScriptableData<T>) Data;
        int viewed = PlayerPrefs.GetInt("Viewed_" + Data.name, 0);
        // For example, with 5 items and 3 viewed the badge stays shown. It hides only when the
        // count is exactly 5.
        if(viewed == storeData.Data.Length)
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
