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
		public bool allowSceneActivation = true;
		internal override bool Waiting => !isDone;
	}

	/// <summary>
	/// A running coroutine: a stack of enumerators, the innermost on top, with what it waits on.
	/// </summary>
	public sealed partial class Coroutine : YieldInstruction
	{
		readonly Stack<IEnumerator> _Stack = new Stack<IEnumerator>();
		internal MonoBehaviour Owner;
		internal IEnumerator Routine;
		internal string Method;
		object _Wait;
		bool _FixedSeen;
		int _StepFrame = -1;
		public bool Done { get; private set; }
		internal override bool Waiting => !Done;

		internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine)
		{
			var c = new Coroutine { Owner = owner, Routine = routine };
			if (routine == null) { c.Done = true; return c; }
			c._Stack.Push(routine);
			owner._Coroutines.Add(c);
			Engine.Coroutines.Add(c);
			c.Step();
			return c;
		}

		internal static IEnumerator Later(MonoBehaviour owner, string method, float time, float repeat)
		{
			yield return new WaitForSeconds(time);
			do
			{
				Engine.Call(owner, method);
				if (repeat >= 0f) yield return new WaitForSeconds(repeat);
			} while (repeat >= 0f);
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

		/// <summary>Resumes the coroutine once per frame when what it waits on is over.</summary>
		internal void Resume(bool endOfFrame)
		{
			if (Done) return;
			if (_Wait is WaitForFixedUpdate) { if (!_FixedSeen || endOfFrame) return; }
			else if (_StepFrame == Time.frameCount && !(_Wait is WaitForEndOfFrame)) return;
			switch (_Wait)
			{
				case WaitForFixedUpdate _: break;
				case WaitForEndOfFrame _: if (!endOfFrame) return; break;
				case YieldInstruction y: if (y.Waiting || endOfFrame) return; break;
				default: if (endOfFrame) return; break;
			}
			Step();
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
