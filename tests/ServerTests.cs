/*
 * Checks the player ID and coin gifts against a game server the tests can start, stop and queue
 * gifts on. Each Host start either registers with the server or reuses the saved FTID, LocalID and
 * Password. Gifts are polled when the app regains focus, then paid into both the billing balance
 * and BankManager with a coin popup. A reply that is no gift list, reserved characters in the
 * password and a stopped server are covered too.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using Example;
using TMPro;
using UnityEngine;
using Xunit;

namespace Tests
{
	/// <summary>Jobs 30 and 31: the player ID from the game server stand-in, and the coin gifts it sends.</summary>
	public class ServerTests : PrefsTests
	{
		static FTIDManager Player => GlobalGameObject.GGO<FTIDManager>.Instance;
		static decimal Balance => Unibiller.GetCurrencyBalance("Orbs");

		[Fact]
		public void TheFirstStartRegistersAnIdThatIsShownMailedAndKeptByTheNextStart()
		{
			var host = new Host();
			host.Wait(5f);
			long id = Player.ID;
			string password = PlayerPrefs.GetString("Password");
			Assert.True(id > 0);
			Assert.Equal(id.ToString(), PlayerPrefs.GetString("FTID"));
			Assert.Equal(Player.LocalID, PlayerPrefs.GetString("LocalID"));
			// FTID joins LocalID and the ID in Base36 with a hyphen.
			Assert.Equal(Player.LocalID + "-" + Base36.Encode(id), Player.FTID);

			// The options layer (issue 15) holds these two.
			GameObject text = Scenes.Obj("FTIDText");
			Scenes.Add<TextMeshPro>(text);
			Scenes.Add<WriteFTID>(text);
			Scenes.Add<ContactUsButton>(Scenes.Button("ContactUs", null));
			host.Wait(0.1f);
			host.Click("ContactUs");
			Assert.Contains("[FTIDText] FTID: " + Player.FTID, Log);
			Assert.Contains("OpenURL: mailto:", Log);
			// The mail body carries the FTID percent-encoded, with spaces as %20.
			Assert.Contains("My%20FTID%20is%20" + Player.FTID, Log);

			host.Quit();
			// The second start reuses the saved ID and password instead of registering again.
			new Host().Wait(5f);
			Assert.Equal(id, Player.ID);
			Assert.Equal(password, PlayerPrefs.GetString("Password"));
			Assert.Equal(0, Engine.Errors);
		}

		[Fact]
		public void AGiftIsPaidOnceWithItsMessageWhenThePlayerComesBack()
		{
			var host = new Host();
			host.Wait(5f);
			// gift queues coins on the server, and focus triggers the poll that pays them.
			host.Run("gift 500 A gift from us");
			host.Run("focus");
			Assert.Equal(500, Balance);
			Assert.Equal(500, GlobalGameObject.GGO<BankManager>.Instance.Balance);
			Assert.Contains("[Common/Menus/CoinPopup(Clone)/Panel/Message] A gift from us", Log);
			Assert.Contains("[Common/Menus/CoinPopup(Clone)/Panel/Coins] 500", Log);
			// A gift paid on focus leaves the game unpaused, unlike one waiting at start.
			Assert.False(GlobalGameObject.GGO<Game>.Instance.Paused);
			// A second focus pays nothing more: the balance stays 500.
			host.Focus();
			Assert.Equal(500, Balance);
			Assert.Equal(0, Engine.Errors);
		}

		[Fact]
		public void AGiftWaitingAtStartPausesTheGameUntilItsPopupCloses()
		{
			// The prefs already hold an ID, so the start skips registration and finds the gift
			// queued for 90000.
			File.WriteAllText(_Prefs, "FTID\t90000\nLocalID\tABCD\nPassword\t0123\n");
			GameServer.Start();
			GameServer.Gift(90000, 20, "Welcome back");
			var host = new Host();
			host.Wait(5f);
			Assert.Equal(20, Balance);
			Assert.True(GlobalGameObject.GGO<Game>.Instance.Paused);
			host.Click("CoinPopup(Clone)/Panel/Close");
			host.Wait(1f);
			Assert.False(GlobalGameObject.GGO<Game>.Instance.Paused);
			Assert.Equal(0, Engine.Errors);
		}

		[Fact]
		public void AReplyThatIsNoListOfGiftsPaysNothing()
		{
			var host = new Host();
			host.Wait(5f);
			host.Run("gift 500 A gift from us");
			// Pointing the poll at the registration page gets a reply that is not a gift list.
			UnityEngine.Object.FindObjectOfType<ServerCoinPoll>().CoinURL = GameServer.Url + "reg.php";
			host.Focus();
			Assert.Equal(0, Balance);
			Assert.Null(GameObject.Find("CoinPopup(Clone)"));
			Assert.Equal(0, Engine.Errors);
		}

		[Fact]
		public void APasswordWithReservedCharactersReachesTheServerIntact()
		{
			File.WriteAllText(_Prefs, "FTID\t90001\nLocalID\tABCD\nPassword\tp+a&s s/%\n");
			var host = new Host();
			host.Wait(5f);
			// Binding port 0 picks a free port; the probe is stopped at once so HttpListener can
			// take that port.
			var probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			string url = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
			probe.Stop();
			using var server = new HttpListener();
			server.Prefixes.Add(url);
			server.Start();
			server.GetContextAsync().ContinueWith(t =>
			{
				// The handler answers with a 300-coin gift only when the decoded Password matches
				// exactly, so a balance of 300 proves the round trip.
				bool intact = t.Result.Request.QueryString["Password"] == "p+a&s s/%";
				t.Result.Response.OutputStream.Write(Encoding.UTF8.GetBytes(intact ? "[{\"coin\":300,\"message\":\"Hi\"}]" : "[]"));
				t.Result.Response.Close();
			});
			UnityEngine.Object.FindObjectOfType<ServerCoinPoll>().CoinURL = url + "coins.php";
			host.Focus();
			Assert.Equal(300, Balance);
			Assert.Equal(0, Engine.Errors);
		}

		[Fact]
		public void WithTheServerStoppedTheGameGoesOnWithoutAnId()
		{
			string url = GameServer.Start();
			GameServer.Stop();
			// GAME_SERVER points the game at the stopped server's address; finally clears it so
			// later tests do not inherit it.
			Environment.SetEnvironmentVariable("GAME_SERVER", url);
			var host = new Host();
			try
			{
				host.Wait(5f);
				host.Focus();
			}
			finally { Environment.SetEnvironmentVariable("GAME_SERVER", null); }
			// With no server, the ID stays -1, no FTID is saved and the Forest level still loads.
			Assert.Equal(-1, Player.ID);
			Assert.False(PlayerPrefs.HasKey("FTID"));
			Assert.Equal("Forest", Application.loadedLevelName);
			Assert.Equal(0, Engine.Errors);
		}
	}
}
