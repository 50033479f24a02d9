/*
 * Owns the level list, loads levels and keeps per-level records in PlayerPrefs. Awake maps each
 * Level to a scene name and a best-score key, and restores the last played level. LoadLevel sets
 * the game mode, then runs _LoadLevel. _LoadLevel raises OnLevelLoadedStart, loads the scene
 * asynchronously behind the Loading object, updates LastLoadedLevel, raises OnLevelLoadedEnd and
 * saves the level name.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LevelManager : MonoBehaviour
{
    public enum Level
    {
        Forest = 0,
        Dune = 1,
        ForestHoops = 2,
        DuneHoops = 3,
    }

    public System.Action<Level> OnLevelLoadedStart;
    public System.Action<Level> OnLevelLoadedEnd;

    public GameObject Loading;
    public Game GameInstance;

    /// <summary>
    /// Scene names are the enum names. For example, Dune maps to the scene "Dune".
    /// </summary>
    Dictionary<Level, string> _LevelToSceneName = new Dictionary<Level, string>();
    /// <summary>
    /// Score keys are the enum name plus "_Record", for example "Dune_Record". Forest is the
    /// exception and is overridden after the loop.
    /// </summary>
    Dictionary<Level, string> _LevelToScoreName = new Dictionary<Level, string>();

    public Level LastLoadedLevel { get; private set; }

    void Awake()
    {
        System.Array levels = System.Enum.GetValues(typeof(Level));

        // If the saved name is missing or matches no level, LastLoadedLevel stays at Forest.
        string lastName = PlayerPrefs.GetString("LastLoadedLevel", "Forest");
        LastLoadedLevel = Level.Forest;

        foreach (Level level in levels)
        {
            string levelName = level.ToString();
            _LevelToSceneName[level] = levelName;
            _LevelToScoreName[level] = levelName + "_Record";
            if (lastName == levelName)
            {
                LastLoadedLevel = level;
            }
        }
        // NOTE: LEGACY: second highscore needs to be and always will be DistanceRecord
        _LevelToScoreName[Level.Forest] = "DistanceRecord";
    }

    public int GetBestScore(Level id)
    {
        // Returns 0 when no record has been saved for the level.
        return PlayerPrefs.GetInt(_LevelToScoreName[id], 0);
    }

    public void SetBestScore(Level id, int score)
    {
        // Overwrites the stored value without comparing. Callers decide whether the score is a new
        // best.
        PlayerPrefs.SetInt(_LevelToScoreName[id], score);
        PlayerPrefs.Save();
    }

    public IEnumerator _LoadLevel(Level id)
    {
        if(OnLevelLoadedStart != null)
        {
            OnLevelLoadedStart(id);
        }
        Loading.SetActive(true);

        yield return Application.LoadLevelAsync(_LevelToSceneName[id]);
        Loading.SetActive(false);

        // Set before OnLevelLoadedEnd, so handlers that read LastLoadedLevel during the event see
        // the new level.
        LastLoadedLevel = id;

        if(OnLevelLoadedEnd != null)
        {
            OnLevelLoadedEnd(id);
        }

        // Saves the scene name, which equals the enum name, so Awake can match it on the next run.
        PlayerPrefs.SetString("LastLoadedLevel", _LevelToSceneName[id]);
        PlayerPrefs.Save();
    }

    public void LoadLevel(Level id)
    {
        // Only the two hoops levels use Hoops mode. The mode is set before the scene load starts.
        if(id == Level.ForestHoops || id == Level.DuneHoops)
        {
            GameInstance.SetMode(Game.Mode.Hoops);
        }
        else
        {
            GameInstance.SetMode(Game.Mode.Normal);
        }

        StartCoroutine(_LoadLevel(id));
    }
}
