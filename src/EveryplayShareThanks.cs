/*
 * Rewards a video upload: when an upload starts, it credits 100 coins to the bank and shows a
 * thank-you popup with that amount.
 */
using UnityEngine;


public class EveryplayShareThanks : MonoBehaviour
{
    public MenuStackManager.Manager Manager;
    public GameObject Prefab;

    void Start()
    {
        Everyplay.UploadDidStart += Everyplay_UploadDidStart;
    }

    void OnDestroy()
    {
        Everyplay.UploadDidStart -= Everyplay_UploadDidStart;
    }

    private void Everyplay_UploadDidStart(int videoId)
    {
        // Coins are credited when the upload starts, not when it finishes. The popup only displays
        // the count.
        GlobalGameObject.GGO<BankManager>.Instance.Credit(new decimal(100));
        PushAdThanks(100);
    }

    public void PushAdThanks(int count)
    {
        var data = new CoinPopupLayer.PopupData();

        data.Message = Language.Get("THANK_YOU");
        data.CoinCount = count;

        Manager.PushMenu(Prefab, null, null, data);
    }
}
