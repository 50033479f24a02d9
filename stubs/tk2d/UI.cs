// Stand-in for the tk2d toolkit's UI: buttons with touch events, their press tween, scroll areas and the UI sound player.
using System;
using UnityEngine;

public class tk2dUIItem : MonoBehaviour
{
	public event Action OnDown, OnUp, OnClick, OnRelease;

	/// <summary>A touch that goes down on the button and is lifted over it, as the host's `click` command does; a collider turned off blocks it.</summary>
	public void SimulateClick()
	{
		if (!isActiveAndEnabled || GetComponent<Collider>() is Collider c && !c.enabled) return;
		OnDown?.Invoke();
		OnUp?.Invoke();
		OnClick?.Invoke();
		OnRelease?.Invoke();
	}
}

/// <summary>Shrinks its object to onDownScale while its button is held.</summary>
public class tk2dUITweenItem : MonoBehaviour
{
	public tk2dUIItem uiItem;
	public Vector3 onDownScale = new Vector3(0.9f, 0.9f, 0.9f);
	Vector3 _UpScale;
	bool _Down;

	void OnEnable()
	{
		if (uiItem == null) uiItem = GetComponent<tk2dUIItem>();
		_UpScale = transform.localScale;
		if (uiItem == null) return;
		uiItem.OnDown += Down;
		uiItem.OnRelease += Release;
	}

	void OnDisable()
	{
		if (uiItem == null) return;
		uiItem.OnDown -= Down;
		uiItem.OnRelease -= Release;
		Release();
	}

	void Down() { _Down = true; transform.localScale = onDownScale; }
	void Release() { if (_Down) transform.localScale = _UpScale; _Down = false; }
}

public class tk2dUIScrollableArea : MonoBehaviour
{
	public float ContentLength, VisibleAreaLength;
}

public class tk2dUIAudioManager : MonoBehaviour
{
	/// <summary>The live one, made on its own kept object when there is none.</summary>
	public static tk2dUIAudioManager Instance
	{
		get
		{
			tk2dUIAudioManager m = FindObjectOfType<tk2dUIAudioManager>();
			if (m != null) return m;
			var go = new GameObject("tk2dUIAudioManager");
			DontDestroyOnLoad(go);
			return go.AddComponent<tk2dUIAudioManager>();
		}
	}

	public void Play(AudioClip clip)
	{
		if (clip == null) return;
		AudioSource s = GetComponent<AudioSource>();
		if (s == null) s = gameObject.AddComponent<AudioSource>();
		s.clip = clip;
		s.Play();
	}
}
