// Stand-in for the Spine runtime's skeleton, bones, animations, timelines and animation state (tracks that run for each animation's duration).
using System.Collections.Generic;

namespace Spine
{
	public class Event { }

	public interface Timeline
	{
		void Apply(Skeleton skeleton, float lastTime, float time, List<Event> firedEvents, float alpha);
	}

	/// <summary>Keyframed timeline; its spans are linear, as no curve is ever set on one.</summary>
	public abstract class CurveTimeline : Timeline
	{
		public CurveTimeline(int frameCount) { }
		public abstract void Apply(Skeleton skeleton, float lastTime, float time, List<Event> firedEvents, float alpha);
		public float GetCurvePercent(int frameIndex, float percent) => percent;
	}

	public class Animation
	{
		public string name;
		public List<Timeline> timelines;
		/// <summary>Seconds one play lasts; the host may change it.</summary>
		public float Duration;

		public Animation(string name, List<Timeline> timelines, float duration)
		{
			this.name = name;
			this.timelines = timelines;
			Duration = duration;
		}

		/// <summary>Index of the first frame (every step values) whose time is after target.</summary>
		public static int binarySearch(float[] values, float target, int step)
		{
			int lo = 1, hi = values.Length / step - 1;
			while (lo < hi)
			{
				int mid = (lo + hi) >> 1;
				if (values[mid * step] <= target) lo = mid + 1; else hi = mid;
			}
			return lo * step;
		}

		public void Apply(Skeleton skeleton, float lastTime, float time, bool loop, List<Event> events)
		{
			if (loop && Duration > 0) { time %= Duration; lastTime %= Duration; }
			foreach (Timeline t in timelines) t.Apply(skeleton, lastTime, time, events, 1f);
		}
	}

	public class BoneData
	{
		public float rotation;
	}

	public class Bone
	{
		public BoneData data;
		public float rotation;
		public Bone(BoneData data) { this.data = data; rotation = data.rotation; }
	}

	/// <summary>Bones and animations; an animation not yet listed is added with a duration of one second.</summary>
	public class SkeletonData
	{
		public List<BoneData> bones = new List<BoneData>();
		public List<Animation> animations = new List<Animation>();

		public Animation FindAnimation(string name)
		{
			Animation a = animations.Find(x => x.name == name);
			if (a == null) animations.Add(a = new Animation(name, new List<Timeline>(), 1f));
			return a;
		}
	}

	public class Skeleton
	{
		public List<Bone> bones = new List<Bone>();
		public float r = 1, g = 1, b = 1, a = 1;

		public Skeleton(SkeletonData data)
		{
			foreach (BoneData d in data.bones) bones.Add(new Bone(d));
		}

		public void SetToSetupPose()
		{
			foreach (Bone bone in bones) bone.rotation = bone.data.rotation;
		}
	}

	public class TrackEntry
	{
		public Animation Animation;
		public bool Loop;
		public float Time, LastTime;
	}

	public class AnimationState
	{
		public delegate void StartEndDelegate(AnimationState state, int trackIndex);
		public delegate void CompleteDelegate(AnimationState state, int trackIndex, int loopCount);
		public event StartEndDelegate End;
		public event CompleteDelegate Complete;
		public float TimeScale = 1;
		readonly SkeletonData _Data;
		readonly List<TrackEntry> _Tracks = new List<TrackEntry>();

		public AnimationState(SkeletonData data) { _Data = data; }

		public TrackEntry GetCurrent(int trackIndex) => trackIndex < _Tracks.Count ? _Tracks[trackIndex] : null;

		/// <summary>Replaces the track's animation; the one it replaces ends.</summary>
		public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
		{
			ClearTrack(trackIndex);
			while (_Tracks.Count <= trackIndex) _Tracks.Add(null);
			return _Tracks[trackIndex] = new TrackEntry { Animation = _Data.FindAnimation(animationName), Loop = loop };
		}

		public void ClearTrack(int trackIndex)
		{
			if (GetCurrent(trackIndex) == null) return;
			_Tracks[trackIndex] = null;
			End?.Invoke(this, trackIndex);
		}

		/// <summary>Advances the tracks: each pass through an animation completes it; one that does not loop then ends.</summary>
		public void Update(float delta)
		{
			for (int i = 0; i < _Tracks.Count; i++)
			{
				TrackEntry e = _Tracks[i];
				if (e == null) continue;
				e.LastTime = e.Time;
				e.Time += delta * TimeScale;
				float d = e.Animation.Duration;
				if (e.Loop)
				{
					if (d > 0 && (int)(e.Time / d) > (int)(e.LastTime / d)) Complete?.Invoke(this, i, (int)(e.Time / d));
				}
				else if (e.Time >= d)
				{
					Complete?.Invoke(this, i, 1);
					if (GetCurrent(i) == e) ClearTrack(i);
				}
			}
		}

		public void Apply(Skeleton skeleton)
		{
			foreach (TrackEntry e in _Tracks.ToArray())
				if (e != null) e.Animation.Apply(skeleton, e.LastTime, e.Time, e.Loop, null);
		}
	}
}
