// Stand-in for the game's web server: player ID registration (reg.php) and coin gifts (coins.php), real HTTP on 127.0.0.1.
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using System.Threading;

public static class GameServer
{
	static HttpListener _Listener;
	static long _LastID;
	static readonly Dictionary<long, List<Dictionary<string, object>>> _Gifts = new Dictionary<long, List<Dictionary<string, object>>>();

	/// <summary>The base address, such as "http://127.0.0.1:5123/", while it runs; null when stopped.</summary>
	public static string Url { get; private set; }

	/// <summary>Starts listening on a free port, unless it already runs; returns the base address.</summary>
	public static string Start()
	{
		lock (_Gifts)
		{
			if (_Listener != null) return Url;
			var probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			Url = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
			probe.Stop();
			HttpListener listener = _Listener = new HttpListener();
			listener.Prefixes.Add(Url);
			listener.Start();
			new Thread(() => Serve(listener)) { IsBackground = true }.Start();
			return Url;
		}
	}

	public static void Stop()
	{
		lock (_Gifts)
		{
			_Listener?.Close();
			_Listener = null;
			Url = null;
		}
	}

	/// <summary>Queues a gift of coins with its message for the player with that ID, sent with the next coins call.</summary>
	public static void Gift(long id, long coins, string message)
	{
		lock (_Gifts)
		{
			if (!_Gifts.TryGetValue(id, out var queue)) _Gifts[id] = queue = new List<Dictionary<string, object>>();
			queue.Add(new Dictionary<string, object> { ["coin"] = coins, ["message"] = message });
		}
	}

	static void Serve(HttpListener listener)
	{
		while (true)
		{
			HttpListenerContext c;
			try { c = listener.GetContext(); }
			catch (HttpListenerException) { return; }
			catch (System.ObjectDisposedException) { return; }
			object reply = null;
			lock (_Gifts)
				switch (c.Request.Url.AbsolutePath)
				{
					case "/reg.php": reply = Register(); break;
					case "/coins.php":
						reply = long.TryParse(c.Request.QueryString["ID"], out long id) && _Gifts.Remove(id, out var gifts) ? gifts : new List<Dictionary<string, object>>();
						break;
				}
			if (reply == null) c.Response.StatusCode = 404;
			byte[] body = Encoding.UTF8.GetBytes(reply == null ? "" : JsonSerializer.Serialize(reply));
			c.Response.ContentType = "application/json";
			c.Response.OutputStream.Write(body);
			c.Response.Close();
		}
	}

	/// <summary>A new player: the next ID from 1, a local ID of four letters and a password.</summary>
	static Dictionary<string, object> Register()
	{
		var local = new StringBuilder();
		for (int i = 0; i < 4; i++) local.Append((char)('A' + RandomNumberGenerator.GetInt32(26)));
		return new Dictionary<string, object> { ["ID"] = ++_LastID, ["localID"] = local.ToString(), ["Password"] = RandomNumberGenerator.GetHexString(16) };
	}
}
