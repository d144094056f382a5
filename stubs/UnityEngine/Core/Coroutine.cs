// Stand-in for part of the Unity engine: coroutines and what they can wait on.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }

	public class AsyncOperation : YieldInstruction
	{
		internal AsyncOperation() { }
		public bool isDone { get; internal set; }
	}

	/// <summary>A running routine of a MonoBehaviour. `yield return` null (or anything else) waits a frame, a
	/// WaitForSeconds until that time has passed, an AsyncOperation until done, a WaitForEndOfFrame until after the
	/// GUI, a Coroutine until it ends (then this one goes on at once).</summary>
	public sealed class Coroutine : YieldInstruction
	{
		static readonly List<Coroutine> all = new List<Coroutine>();

		readonly MonoBehaviour owner;
		readonly IEnumerator routine;
		object wait;
		double until;
		int yieldFrame;
		bool done;

		Coroutine(MonoBehaviour owner, IEnumerator routine) { this.owner = owner; this.routine = routine; }

		internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine)
		{
			if (!owner.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
				return null;
			}
			var c = new Coroutine(owner, routine);
			all.Add(c);
			c.Step();
			return c;
		}

		void Step()
		{
			while (true)
			{
				bool more;
				try { more = routine.MoveNext(); }
				catch (Exception e) { Console.Error.WriteLine(e); more = false; }
				if (done) return;   // stopped from inside
				if (!more) { Finish(); return; }
				wait = routine.Current;
				if (wait is Coroutine nested && nested.done) continue;
				yieldFrame = Time.frameCount;
				if (wait is WaitForSeconds w) until = Time.now + w.seconds;
				return;
			}
		}

		void Finish()
		{
			done = true;
			all.Remove(this);
			foreach (Coroutine c in all.ToArray()) if (!c.done && c.wait == this && c.OwnerRunning) c.Step();
		}

		bool OwnerRunning { get { return !owner.m_Destroyed && owner.gameObject.activeInHierarchy; } }

		internal static void StopAll(MonoBehaviour owner)
		{
			foreach (Coroutine c in all) if (ReferenceEquals(c.owner, owner)) c.done = true;
			all.RemoveAll(c => c.done);
		}

		/// <summary>Coroutines die with their behaviour or when its GameObject is deactivated.</summary>
		internal static void StopInactive()
		{
			foreach (Coroutine c in all) if (!c.OwnerRunning) c.done = true;
			all.RemoveAll(c => c.done);
		}

		/// <summary>One of the two places in the frame where coroutines go on: after Update (null, seconds, async
		/// operations) or after the GUI (end of frame). What yields during the pass waits for the next one.</summary>
		internal static void Resume(bool endOfFrame)
		{
			StopInactive();
			var ready = new List<Coroutine>();
			foreach (Coroutine c in all)
			{
				bool go;
				if (c.wait is WaitForEndOfFrame) go = endOfFrame;
				else if (endOfFrame || c.wait is Coroutine || c.yieldFrame >= Time.frameCount) go = false;
				else if (c.wait is WaitForSeconds) go = Time.now >= c.until - 1E-6;
				else if (c.wait is AsyncOperation op) go = op.isDone;
				else go = true;
				if (go) ready.Add(c);
			}
			foreach (Coroutine c in ready) if (!c.done && c.OwnerRunning) c.Step();
		}

		internal static void Reset() { all.Clear(); }
	}
}
