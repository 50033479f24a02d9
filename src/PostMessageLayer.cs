/*
 * A menu layer for a share screen whose Init takes a LayerInfo, hands its network to PostScore,
 * formats the run distance into TwitterMessage and writes the personal record, daily record and
 * run distance onto the score bitmap.
 */
using UnityEngine;

public class PostMessageLayer : MenuStackManager.Layer {

    Game.RunData _SavedData;
    public tk2dTextMesh TwitterMessage;
    public BitmapDrawScore DrawScore;
    public PostScoreToTwitter PostScore;

    public Game.RunData SavedData {

        get { return _SavedData; }
    }

    void Start () {
    
    }

    void OnDestroy () {

    }

    public override void Init (object data) {
    
        base.Init(data);

        // Init expects data to be a LayerInfo; any other type or null throws on this unboxing
        // cast.
        var info = (LayerInfo)data;
        _SavedData = info.RunData;

        this.PostScore.SocialNetwork = info.SocialNetwork;

        TwitterMessage.text = string.Format(TwitterMessage.text, _SavedData.Distance);
        TwitterMessage.Commit();

        var ownHighScore = PlayerPrefs.GetInt("DistanceRecord", 0);
        var dailyHighScore = PlayerPrefs.GetInt("DailyDistanceRecord", 0);

        DrawScore.WriteNumber(ownHighScore, 250, 120);
        DrawScore.WriteNumber(dailyHighScore, 340, 245);
        DrawScore.WriteNumber(_SavedData.Distance, 162, 245);
    }

    public struct LayerInfo {

        public Game.RunData RunData;
        public PostScoreToTwitter.CurrentSocialNetworkPost SocialNetwork;

        public LayerInfo(Game.RunData runData, PostScoreToTwitter.CurrentSocialNetworkPost social) {

            this.RunData = runData;
            this.SocialNetwork = social;
        }
    }
}
