// Stand-in for the Everyplay video-sharing SDK: recording is timed and printed; the sharing modal uploads the last recording.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class Everyplay
{
	public static event Action<int> UploadDidStart;
	static int _Fps = 30, _MaxMinutes = 10, _Videos;
	static bool _Recording;
	static float _Start, _Length = -1;
	static Texture2D _Thumbnail;
	static readonly Dictionary<string, object> Metadata = new Dictionary<string, object>();

	/// <summary>A new start of the program: no listeners and no recording.</summary>
	internal static void Reset() { UploadDidStart = null; _Recording = false; _Length = -1; }

	/// <summary>
	/// IsSupported and IsRecordingSupported always answer true in this stub, while the SDK's
	/// answers depend on the device and platform.
	/// </summary>
	public static bool IsSupported() => true;
	public static bool IsRecordingSupported() => true;
	public static void SetTargetFPS(int fps) => _Fps = fps;
	public static void SetMaxRecordingMinutesLength(int minutes) => _MaxMinutes = minutes;
	public static void SetThumbnailTargetTexture(Texture2D texture) => _Thumbnail = texture;

	public static void StartRecording()
	{
		if (_Recording) return;
		_Recording = true;
		_Start = Time.time;
		Metadata.Clear();
		Debug.Log("Everyplay: recording at " + _Fps + " fps");
	}

	public static void StopRecording()
	{
		if (!_Recording) return;
		_Recording = false;
		_Length = Mathf.Min(Time.time - _Start, _MaxMinutes * 60f);
		Debug.Log("Everyplay: recording stopped, " + _Length.ToString("0.0") + " s");
	}

	public static void TakeThumbnail()
	{
		if (_Thumbnail != null) Debug.Log("Everyplay: thumbnail taken (" + _Thumbnail.width + "x" + _Thumbnail.height + ")");
	}

	public static void SetMetadata(string key, object value) => Metadata[key] = value;

	public static void ShowSharingModal()
	{
		if (_Length < 0)
		{
			Debug.Log("Everyplay: nothing recorded to share");
			return;
		}
		var meta = new List<string>();
		foreach (var m in Metadata) meta.Add(m.Key + "=" + m.Value);
		Debug.Log("Everyplay: uploading video " + (++_Videos) + " (" + _Length.ToString("0.0") + " s; " + string.Join(", ", meta) + ")");
		UploadDidStart?.Invoke(_Videos);
	}
}
