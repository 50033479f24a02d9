/*
 * Keeps a persistent player identity made of a numeric ID, a LocalID and a Password, all held in
 * PlayerPrefs. If any of them is missing or unreadable, a registration request to RegURL is
 * started, and its JSON reply is saved. FTID is then built as LocalID, a dash, and the Base36 form
 * of ID. While ID stays negative, each regain of focus retries the request, and _Updating keeps
 * only one request in flight.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using MiniJSON;

public class FTIDManager : MonoBehaviour 
{
	public long ID { get; private set;}
	public string LocalID { get; private set; }
	public string FTID { get; private set; }

	public string Password { get; private set; }
    
	private bool _Updating;

	public string RegURL = "http://www.game-host.example/reg.php";

	private void Awake ()
	{
		ID = -1;
		if (PlayerPrefs.HasKey("FTID"))
		{
			long parsedId=-1;
			// An unparsable stored value becomes -1, which forces registration again.
			if (!long.TryParse(PlayerPrefs.GetString("FTID"), out parsedId))
				parsedId=-1;
			ID = parsedId;
		}

		Password = PlayerPrefs.GetString("Password",string.Empty);
		LocalID = PlayerPrefs.GetString("LocalID",string.Empty);
		if (ID<0 || LocalID==string.Empty || Password==string.Empty)
		{
			UpdateFTID();
		}
		else
		{
			GenerateFTID();
		}

		Debug.Log(ID+":"+LocalID);
	}

	private void UpdateFTID ()
	{
		if (!_Updating)
		{
			_Updating = true;
			StartCoroutine(_UpdateFTID());
		}
	}

	private IEnumerator _UpdateFTID ()
	{
		WWW request = new WWW(RegURL);

		yield return request;

		Dictionary<string,object> dict;
		try
		{
			dict = Json.Deserialize(request.text) as Dictionary<string,object>;
			// MiniJSON returns integers as long; a missing key or a different type throws and
			// falls to the catch block.
			ID = (long)dict["ID"];
			LocalID = (string)dict["localID"];
			Password = (string)dict["Password"];
			PlayerPrefs.SetString("FTID",ID.ToString());
			PlayerPrefs.SetString("LocalID",LocalID);
			PlayerPrefs.SetString("Password",Password);
			GenerateFTID();
		}
		catch
		{
			// Resetting ID to -1 is what lets OnApplicationFocus retry the registration.
			ID=-1;
			LocalID=string.Empty;
		}

		Debug.Log(ID+":"+LocalID);

		_Updating=false;
	}

	private void OnApplicationFocus (bool focusStatus)
	{
		if (focusStatus && ID<0)
		{		
			UpdateFTID();
		}
	}

	private void GenerateFTID ()
	{
		string base36id = Base36.Encode(ID);
		// For example, an ID of 30 produces the suffix "0010".
		FTID = string.Format("{0}-{1}",LocalID,base36id);
		Debug.Log("FTID: "+FTID);
	}

}
