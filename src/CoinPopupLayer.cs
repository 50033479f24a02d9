/*
 * A popup layer that shows a message and a coin amount and can pause the game while it is open.
 * Init reads PopupData, and OnDestroy undoes the pause only when this popup caused it.
 */
using UnityEngine;

public class CoinPopupLayer : MenuStackManager.Layer
{
    /// <summary>
    /// Payload passed through the menu stack. Pause asks the layer to pause the game while it is
    /// shown.
    /// </summary>
    public class PopupData
    {
        public string Message = string.Empty;
        public string CoinMessage = string.Empty;
        public int CoinCount = 0;
        public bool Pause = false;
    }

    public TMPro.TextMeshPro Message;
    public CurrencyTextAlignDouble Currency;
    bool _Prepaused;

    PopupData _Data;

    public override void Init(object data)
    {
        var uiData = data as PopupData;

        _Data = uiData;

        // Recorded before pausing, so OnDestroy won't resume a game that was already paused when
        // the popup opened.
        _Prepaused = GlobalGameObject.GGO<Game>.Instance.Paused;
        if(uiData != null && uiData.Pause)
        {
            GlobalGameObject.GGO<Game>.Instance.Pause();
        }
        if(uiData != null)
        {
            Message.text = uiData.Message;
            // A non-empty CoinMessage replaces the numeric amount. For example, CoinCount 100 is
            // not shown when CoinMessage is set.
            if(_Data.CoinMessage != string.Empty)
            {
                Currency.WriteText(uiData.CoinMessage);
            }
            else
            {
                Currency.WriteText((decimal)uiData.CoinCount);
            }
        }

        base.Init(data);
    }

    void OnDestroy()
    {
        // Resumes a game that this popup paused.
        if(_Data != null && _Data.Pause && !_Prepaused && GlobalGameObject.GGO<Game>.Exists())
        {
            GlobalGameObject.GGO<Game>.Instance.Resume();
        }
    }
}
