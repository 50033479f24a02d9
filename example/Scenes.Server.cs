using System;
using MenuStackManager;
using UnityEngine;

namespace Example
{
	public static partial class Scenes
	{
		/// <summary>The game server's base address: the one GAME_SERVER names, else the stand-in's, started here.</summary>
		static string GameServerUrl()
		{
			string named = Environment.GetEnvironmentVariable("GAME_SERVER");
			return string.IsNullOrEmpty(named) ? GameServer.Start() : named.TrimEnd('/') + "/";
		}

		/// <summary>Jobs 30 and 31: the player ID from the game server, and the coin gifts it sends.</summary>
		static partial void ServerParts()
		{
			string server = GameServerUrl();
			GameObject go = Obj("Server", _Root);
			FTIDManager ftid = Add<FTIDManager>(go, f => f.RegURL = server + "reg.php");
			Add<ServerCoinPoll>(go, p =>
			{
				p.FTID = ftid;
				p.BankManager = _Root.GetComponentInChildren<BankManager>();
				p.Manager = _Menus.GetComponent<Manager>();
				p.CoinURL = server + "coins.php";
				p.MenuPrefab = _CoinPopup;
			});
		}
	}
}
