/*
 * Saves how many items of a tag have been viewed, under "Viewed_" plus the tag, then notifies
 * listeners.
 */
using UnityEngine;
using System;

public class NewTagManager : MonoBehaviour
{
    public Action<string, int> OnTagCountUpdated;

    public void UpdateTagCount(string tag, int count)
    {
        PlayerPrefs.SetInt("Viewed_" + tag, count);
        // Saved before notifying, so listeners that re-read PlayerPrefs see the new count.
        PlayerPrefs.Save();
        if (OnTagCountUpdated != null)
        {
            OnTagCountUpdated(tag, count);
        }
    }
}
