/*
 * Score screen layer. Init takes the finished run's data and updates the level best and daily
 * record, then fills the best, daily-best and current score texts. A frame later it checks
 * milestone and login bonuses, each crediting the bank and pushing a coin popup. After each level
 * load the scores are reloaded with a current score of zero.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class ScoreboardLayer : MenuStackManager.Layer
{
	private Game.RunData _SavedData;
	public MenuStackManager.StackAction IntroAction;
	public TMPro.TextMeshPro BestScore;
	public TMPro.TextMeshPro CurrentScore;
	public TMPro.TextMeshPro DailyBestScore;
	public string BestScoreString = string.Empty;
	public string CurrentScoreString = string.Empty;


	public RecordDistanceAward recordDistance;
	public DailyRecordAward dailyRecordDistance;
	private LevelManager _LevelManager;
	public GameObject DistanceBonus;
    public BankManager BankManagerInstance;

  public Game.RunData SavedData
  {
    get
    {
      return _SavedData;
    }
  }

  void Start()
  {
    if(GlobalGameObject.GGO<LevelManager>.Exists())
    {
      _LevelManager = GlobalGameObject.GGO<LevelManager>.Instance;
      _LevelManager.OnLevelLoadedEnd += OnLevelLoadedEnd;
    }
  }

  void OnDestroy()
  {
    if(_LevelManager != null)
    {
      _LevelManager.OnLevelLoadedEnd -= OnLevelLoadedEnd;
    }
  }

	public override void Init(object data)
	{
		base.Init(data);
    BankManagerInstance = GlobalGameObject.GGO<BankManager>.Instance;


	
		if(GlobalGameObject.GGO<LevelManager>.Exists())
		{
			_LevelManager = GlobalGameObject.GGO<LevelManager>.Instance;
		}
		
		_SavedData = (Game.RunData)data;

    // Needs a LevelManager to exist, since _LevelManager is used directly here.
    LoadScore(_SavedData.Distance, _LevelManager.LastLoadedLevel);

	}


	private void LoadScore(int currentscore, LevelManager.Level id)
	{
    // Runs before the best text is built, because HasAward saves a higher score as the new best.
    bool newBest  = HasAward(id, currentscore);

		BestScore.text = string.Format(Language.Get(BestScoreString) + " {0}M",_LevelManager.GetBestScore(id));

    // Called only to update the stored daily record, which the next line reads back.
    dailyRecordDistance.HasAward(new Game.RunData(currentscore, 0.0f));
    DailyBestScore.text = string.Format(Language.Get("DAILY_BEST") + " {0}M", PlayerPrefs.GetInt("DailyDistanceRecord", 0));


    if(newBest)
    {
      BestScore.GetComponent<RainbowText>().enabled = true;      
    }

    // A score of zero, as after a level load, leaves the current-score text empty.
    if(currentscore != 0)
    {
       CurrentScore.text = string.Format(CurrentScoreString, currentscore);
    }else
    {
      CurrentScore.text = string.Empty;
    }
    
    StartCoroutine(_CheckBonus(currentscore));

	}


  void PushBonus(int bonus)
  {
	if(Social.localUser.authenticated)
	{
		// The achievement id is looked up by the milestone written as text, such as "2500".
		Social.ReportProgress(SocialManager.AchievementLookup[bonus.ToString()],100,null);
	}
	BankManagerInstance.Credit(bonus);

    CoinPopupLayer.PopupData data = new CoinPopupLayer.PopupData();
    data.Message = bonus.ToString() + "M " + Language.Get("DISTANCE_BONUS");
		data.CoinCount = bonus;

		RequestMenuPush(DistanceBonus, null, null, data);

    // The milestone value is the preference key marking it claimed, matching the checks in
    // _CheckBonus.
    PlayerPrefs.SetInt("" + bonus, 1);
	
  }

  IEnumerator _CheckBonus(int currentscore)
  {
    yield return null;

    System.DateTime currentTime = System.DateTime.Now;
	long nowTicks = currentTime.Ticks;
	
	// With no stored time the minimum DateTime ticks are used, so the login bonus is due.
	long lastLogin = long.Parse(PlayerPrefs.GetString("loginTime", System.DateTime.MinValue.Ticks.ToString()));
	TimeSpan sinceLastLogin = TimeSpan.FromTicks(nowTicks - lastLogin);

    // At most one bonus per check, the highest unclaimed milestone first. A score of 2600 with
    // 2500 already claimed pays 1500 if still unclaimed. The login bonus applies only when no
    // milestone pays.
    if(currentscore >= 2500 && PlayerPrefs.GetInt("2500", 0) == 0)
    {
      PushBonus(2500);
    }else if(currentscore >= 1500 && PlayerPrefs.GetInt("1500", 0) == 0)
    {
      PushBonus(1500);
    }else if(currentscore >= 500 && PlayerPrefs.GetInt("500", 0) == 0)
    {
      PushBonus(500);
    }
    else if(sinceLastLogin.TotalDays > 0.75f)
    {
			// Paid after more than 0.75 days since the last login bonus, whose time is stored only
			// here.
			PlayerPrefs.SetString("loginTime", nowTicks.ToString());
			BankManagerInstance.Credit(200);

	    CoinPopupLayer.PopupData data = new CoinPopupLayer.PopupData();
	    data.Message = Language.Get("LOGIN_BONUS");
	    data.CoinCount = 200;

			RequestMenuPush(DistanceBonus, null, null, data);
		}	
    
    yield return null;

  }

  void OnLevelLoadedEnd(LevelManager.Level id)
  {
    LoadScore(0, id);
  }

  /// <summary>
  /// Saves the score and returns true when it beats the level's best; returns false without a
  /// LevelManager.
  /// </summary>
  bool HasAward(LevelManager.Level id, int score)
  {
    if(_LevelManager != null)
    {
      int bestScore = _LevelManager.GetBestScore(id);
      if(score > bestScore)
      {
        _LevelManager.SetBestScore(id, score);
        return true;
      }
    }
    return false;
  }
	
}
