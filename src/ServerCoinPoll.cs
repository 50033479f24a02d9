/*
 * Asks the coin server for pending coin grants, using the FTID credentials. It does this at Start
 * and whenever the app regains focus. The JSON reply is a list of events, each with a coin count
 * and a message; each event is credited to the bank and shown in a popup menu. Polling only starts
 * once FTIDManager holds a non-negative ID, so a Start before registration finishes is skipped
 * until the next focus. The pause flag is true only for the Start poll.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using MiniJSON;

public class ServerCoinPoll : MonoBehaviour 
{
	public FTIDManager FTID;

	public BankManager BankManager;

	private bool _Updating;

	public MenuStackManager.Manager Manager;

	public string CoinURL = "http://www.game-host.example/coins.php";

	public GameObject MenuPrefab;

	// Use this for initialization
	void Start () 
	{
		UpdateCoins(true);
	}

	private IEnumerator _UpdateCoins (bool pause)
	{
		// LocalID and Password are escaped for the query string, while ID is numeric and needs no
		// escaping.
		string url = string.Format("{0}?localID={1}&ID={2}&Password={3}",CoinURL,System.Uri.EscapeDataString(FTID.LocalID),FTID.ID,System.Uri.EscapeDataString(FTID.Password));
		WWW coins = new WWW(url);

		yield return coins;

		try
		{
			// A reply that is not a JSON list makes coinEvents null, and the loop throws into the
			// catch; events already credited stay credited.
			List<object> coinEvents = Json.Deserialize(coins.text) as List<object>;

			for (int i=0;i<coinEvents.Count;i++)
			{
				Dictionary<string,object> coinEvent = coinEvents[i] as Dictionary<string,object>;
				long coinCount = (long)coinEvent["coin"];
				string coinMessage =  (string)coinEvent["message"];

				BankManager.Credit(coinCount);
   
				Debug.Log(coinCount+":"+coinMessage);                
				var popupData = new CoinPopupLayer.PopupData();
				popupData.Message=coinMessage;
				// The bank receives the full long value, but the popup count is narrowed to int.
				popupData.CoinCount = (int)coinCount;
				popupData.Pause = pause;
				Manager.PushMenu(MenuPrefab,null,null,popupData);
			}
		}
		catch (System.Exception e)
		{
			Debug.LogError(e);
		}
		coins.Dispose();

		// Clearing the flag after the reply is handled lets the next focus event start a new poll.
		_Updating=false;

		yield return null;
	}

	private void UpdateCoins (bool pause)
	{
		if (FTID.ID>=0 && !_Updating)
		{		
			_Updating = true;
			StartCoroutine(_UpdateCoins(pause));
		}
	}

	private void OnApplicationFocus (bool focusStatus)
	{
		if (focusStatus)
		{		
			UpdateCoins(false);
		}
	}
}
