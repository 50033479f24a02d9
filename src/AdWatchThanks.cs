/*
 * Shows a coin thank-you popup: builds popup data holding the localized thank-you text and a coin
 * count, then pushes Prefab onto the menu stack.
 */
using UnityEngine;

public class AdWatchThanks : MonoBehaviour
{
    public MenuStackManager.Manager Manager;
    public GameObject Prefab;

    public void PushAdThanks(int count)
    {
        var data = new CoinPopupLayer.PopupData();

        data.Message = Language.Get("THANK_YOU");
        data.CoinCount = count;

        Manager.PushMenu(Prefab, null, null, data);
    }
}
