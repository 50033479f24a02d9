// Stand-in for the tk2d toolkit's sprite animator: plays a clip for its frame count at its frame rate and tells when it ends.
using UnityEngine;

public class tk2dSpriteAnimationClip
{
	public string name = "";
	public float fps = 30;
	public int frameCount = 1;
}

public class tk2dSpriteAnimator : MonoBehaviour
{
	public tk2dSpriteAnimationClip DefaultClip = new tk2dSpriteAnimationClip();
	public event System.Action<tk2dSpriteAnimator, tk2dSpriteAnimationClip> AnimationCompleted;
	tk2dSpriteAnimationClip _Clip;
	float _Time;

	public void Play()
	{
		_Clip = DefaultClip;
		_Time = 0;
	}

	void Update()
	{
		if (_Clip == null) return;
		_Time += Time.deltaTime;
		if (_Time * _Clip.fps < _Clip.frameCount) return;
		tk2dSpriteAnimationClip done = _Clip;
		_Clip = null;
		AnimationCompleted?.Invoke(this, done);
	}
}
