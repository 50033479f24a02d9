// Stand-in for the Facebook SDK: init answers at once, login signs the local player in, API calls are printed.
using System.Collections.Generic;
using UnityEngine;

namespace Facebook
{
	public enum HttpMethod { GET, POST, DELETE }
}

public delegate void InitDelegate();
public delegate void FacebookDelegate(FBResult result);

public class FBResult
{
	public string Error { get; private set; }
	public FBResult(string error) { Error = error; }
}

public static class FB
{
	public static bool IsLoggedIn { get; private set; }

	public static void Init(InitDelegate onInitComplete)
	{
		Debug.Log("Facebook: initialised");
		onInitComplete?.Invoke();
	}

	public static void Login(string scope, FacebookDelegate callback = null)
	{
		IsLoggedIn = true;
		Debug.Log("Facebook: local player logged in (" + scope + ")");
		callback?.Invoke(new FBResult(null));
	}

	public static void API(string query, Facebook.HttpMethod method, FacebookDelegate callback = null, WWWForm formData = null)
	{
		var fields = new List<string>();
		if (formData != null)
			foreach (var f in formData.Fields)
				fields.Add(f.Key + "=" + (f.Value is byte[] b ? b.Length + " bytes" : f.Value));
		Debug.Log("Facebook: " + method + " " + query + (fields.Count > 0 ? " {" + string.Join(", ", fields) + "}" : ""));
		// The error here comes only from the local login flag and no request is sent, unlike the
		// SDK, whose FB.API answers from the Graph API.
		callback?.Invoke(new FBResult(IsLoggedIn ? null : "not logged in"));
	}
}
