// Stand-in for the Unity 4 engine: coroutines and yield instructions.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame { }

	// One running coroutine; the world steps them after Update (and at the end of the frame).
	public sealed class Coroutine
	{
		internal static readonly List<Coroutine> all = new List<Coroutine>();

		readonly MonoBehaviour owner;
		readonly IEnumerator routine;
		object waitFor;
		float resumeAt;
		int stepFrame;
		internal bool done;

		Coroutine(MonoBehaviour owner, IEnumerator routine) { this.owner = owner; this.routine = routine; }

		internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine)
		{
			var c = new Coroutine(owner, routine);
			// Unity logs an error when a coroutine is started on an inactive object. Here nothing
			// is started and nothing is logged.
			if (routine == null || owner.destroyed || !owner.gameObject.activeInHierarchy)
			{
				c.done = true;
				return c;
			}
			owner.routines.Add(c);
			all.Add(c);
			c.Step();
			return c;
		}

		internal static void StopAll(MonoBehaviour owner)
		{
			foreach (Coroutine c in owner.routines) c.done = true;
			owner.routines.Clear();
		}

		void Step()
		{
			stepFrame = Time.frameCount;
			bool more;
			try { more = routine.MoveNext(); }
			catch (Exception e) { World.Report(e); more = false; }
			if (!more)
			{
				done = true;
				owner.routines.Remove(this);
				return;
			}
			waitFor = routine.Current;
			if (waitFor is WaitForSeconds) resumeAt = Time.time + ((WaitForSeconds)waitFor).seconds;
		}

		bool Ready(bool endOfFrame)
		{
			if (waitFor is WaitForEndOfFrame) return endOfFrame;
			if (endOfFrame || stepFrame == Time.frameCount) return false;
			if (waitFor is WaitForSeconds) return Time.time >= resumeAt;
			if (waitFor is WWW) return ((WWW)waitFor).isDone;
			// Any other yielded value resumes on the next frame, including a started Coroutine.
			// Unity instead waits for a yielded Coroutine to finish.
			return true;
		}

		// Runs every coroutine due in this phase, in the order they were started.
		internal static void RunPhase(bool endOfFrame)
		{
			all.RemoveAll(c => c.done);
			foreach (Coroutine c in all.ToArray())
				if (!c.done && !c.owner.destroyed && c.Ready(endOfFrame))
					c.Step();
		}
	}
}
