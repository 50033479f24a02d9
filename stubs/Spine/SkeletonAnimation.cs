// Stand-in for the Spine runtime's skeleton components: a skeleton made from its data, and an animation state that runs each frame.
using UnityEngine;

public class SkeletonRenderer : MonoBehaviour
{
	/// <summary>Bones and animations, as the skeleton's data file would give them.</summary>
	public Spine.SkeletonData skeletonData = new Spine.SkeletonData();
	Spine.Skeleton _Skeleton;

	public Spine.Skeleton skeleton { get { if (_Skeleton == null) Reset(); return _Skeleton; } }

	/// <summary>Makes the skeleton anew in its setup pose.</summary>
	public virtual void Reset() => _Skeleton = new Spine.Skeleton(skeletonData);

	protected void Awake() => Reset();
}

public class SkeletonAnimation : SkeletonRenderer
{
	public bool loop;
	string _AnimationName;
	Spine.AnimationState _State;

	public Spine.AnimationState state { get { if (_State == null) Reset(); return _State; } }

	/// <summary>Track 0's animation; setting another one starts it with loop.</summary>
	public string AnimationName
	{
		get { Spine.TrackEntry e = state.GetCurrent(0); return e == null ? null : e.Animation.name; }
		set
		{
			if (value == AnimationName) return;
			_AnimationName = value;
			if (string.IsNullOrEmpty(value)) state.ClearTrack(0);
			else state.SetAnimation(0, value, loop);
		}
	}

	/// <summary>A new skeleton and a new state that starts AnimationName.</summary>
	public override void Reset()
	{
		base.Reset();
		_State = new Spine.AnimationState(skeletonData);
		if (!string.IsNullOrEmpty(_AnimationName)) _State.SetAnimation(0, _AnimationName, loop);
	}

	void Update()
	{
		state.Update(Time.deltaTime);
		state.Apply(skeleton);
	}
}
