// Stand-in for the engine's coroutines and the things they wait on.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public partial class YieldInstruction
	{
		/// <summary>True while a coroutine that yielded this must keep waiting.</summary>
		internal virtual bool Waiting => false;
	}

	public abstract partial class CustomYieldInstruction : YieldInstruction
	{
		public abstract bool keepWaiting { get; }
		internal override bool Waiting => keepWaiting;
	}

	public sealed partial class WaitForSeconds : YieldInstruction
	{
		internal readonly float Seconds;
		internal float Until = float.NaN;
		public WaitForSeconds(float seconds) { Seconds = seconds; }
		internal override bool Waiting => Time.time < Until;
	}

	public sealed partial class WaitForFixedUpdate : YieldInstruction { }

	public sealed partial class WaitForEndOfFrame : YieldInstruction { }

	public partial class AsyncOperation : YieldInstruction
	{
		public bool isDone { get; internal set; }
		public float progress => isDone ? 1f : 0f;
		internal override bool Waiting => !isDone;
	}

	/// <summary>
	/// A running coroutine: a stack of enumerators, the innermost on top, with what it waits on.
	/// </summary>
	public sealed partial class Coroutine : YieldInstruction
	{
		readonly Stack<IEnumerator> _Stack = new Stack<IEnumerator>();
		internal MonoBehaviour Owner;
		object _Wait;
		bool _FixedSeen;
		int _StepFrame = -1;
		public bool Done { get; private set; }
		internal override bool Waiting => !Done;

		internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine)
		{
			var c = new Coroutine { Owner = owner };
			if (routine == null) { c.Done = true; return c; }
			c._Stack.Push(routine);
			owner._Coroutines.Add(c);
			Engine.Coroutines.Add(c);
			c.Step();
			return c;
		}

		internal void Stop()
		{
			Done = true;
			_Stack.Clear();
			Owner._Coroutines.Remove(this);
			Engine.Coroutines.Remove(this);
		}

		internal void OnFixedStep()
		{
			if (_Wait is WaitForFixedUpdate) _FixedSeen = true;
		}

		internal enum Phase { Fixed, Update, EndOfFrame }

		/// <summary>
		/// Resumes the coroutine in the phase its wait belongs to, once what it waits on is over: a fixed
		/// step after the one it yielded in, the end of the frame, or after Update on a later frame.
		/// </summary>
		internal void Resume(Phase phase)
		{
			if (Done) return;
			bool ready = _Wait switch
			{
				WaitForFixedUpdate _ => phase == Phase.Fixed && _FixedSeen,
				WaitForEndOfFrame _ => phase == Phase.EndOfFrame,
				YieldInstruction y => phase == Phase.Update && !y.Waiting && _StepFrame != Time.frameCount,
				_ => phase == Phase.Update && _StepFrame != Time.frameCount,
			};
			if (ready) Step();
		}

		void Step()
		{
			_StepFrame = Time.frameCount;
			_Wait = null;
			while (_Stack.Count > 0)
			{
				IEnumerator top = _Stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e) { Debug.LogException(e); Stop(); return; }
				if (Done) return;
				if (!more) { _Stack.Pop(); continue; }
				object y = top.Current;
				if (y is IEnumerator nested) { _Stack.Push(nested); continue; }
				if (y is WaitForSeconds w) w.Until = Time.time + w.Seconds;
				_FixedSeen = false;
				_Wait = y;
				return;
			}
			Stop();
		}
	}
}
