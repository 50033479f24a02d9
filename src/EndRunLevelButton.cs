/*
 * Shows the sprite of the most recently loaded level by matching that level against the entries in
 * Levels. It does this once at start and again after every level load finishes.
 */
using UnityEngine;

public class EndRunLevelButton : MonoBehaviour
{
    public LevelsData Levels;

    LevelManager _LevelManager;
    tk2dSprite _Sprite;

	void Start ()
    {
        _Sprite = GetComponent<tk2dSprite>();

        _LevelManager = GlobalGameObject.GGO<LevelManager>.Instance;
        // Applies the current level right away, so the sprite is correct before any load event
        // fires.
        OnLevelLoadedEnd(_LevelManager.LastLoadedLevel);
        if(_LevelManager)
        {
            _LevelManager.OnLevelLoadedEnd += OnLevelLoadedEnd;
        }
    }

    void OnDestroy()
    {
        _LevelManager.OnLevelLoadedEnd -= OnLevelLoadedEnd;
    }

    void OnLevelLoadedEnd(LevelManager.Level level)
    {
        for(int i = 0;i < Levels.Data.Length;++i)
        {
            // Every matching entry sets the sprite, so if entries repeat a level, the last one
            // wins.
            if(Levels.Data[i].LevelTypeUnlocked == level)
            {
                _Sprite.SetSprite(Levels.Data[i].ImageName);
            }
        }
    }
}
