// Stand-in for part of the Unity engine: Animation, AnimationState, AnimationClip, as state (nothing moves).
// A state plays from Play/CrossFade until its time reaches the clip length (time advances with Time.time * speed);
// clips do not loop, CrossFade switches at once (no blending), and a disabled Animation still advances.
// A clip's events call their method on the object's scripts once, in the frame their time is passed.
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public sealed class AnimationClip : Object
	{
		/// <summary>Settable here (stand-in only): in Unity it comes from the asset.</summary>
		public float length { get; set; }

		internal List<AnimationEvent> events = new List<AnimationEvent>();
		public void AddEvent(AnimationEvent evt) { events.Add(evt); }
	}

	public sealed class AnimationEvent
	{
		public float time { get; set; }
		public string functionName { get; set; }
		public int intParameter { get; set; }
	}

	public sealed class AnimationState
	{
		float m_Time, m_Stamp, m_Speed = 1f, m_Sampled = -1f;
		internal bool playing;

		internal AnimationState(string name, AnimationClip clip) { this.name = name; this.clip = clip; }
		internal AnimationState Copy() { return new AnimationState(name, clip) { m_Time = m_Time, m_Stamp = m_Stamp, m_Speed = m_Speed, playing = playing }; }

		public string name { get; set; }
		public AnimationClip clip { get; private set; }
		public float length { get { return clip != null ? clip.length : 0f; } }
		public float speed { get { return m_Speed; } set { m_Time = time; m_Stamp = Time.time; m_Speed = value; } }
		public float time
		{
			get { return playing ? m_Time + (Time.time - m_Stamp) * m_Speed : m_Time; }
			set { m_Time = value; m_Stamp = Time.time; }
		}
		internal bool running
		{
			get { if (!playing) return false; float t = time; return m_Speed >= 0f ? t < length : t > 0f; }
		}
		internal void Start() { if (!running) { time = m_Speed >= 0f ? 0f : length; m_Sampled = -1f; } else time = time; playing = true; }

		/// <summary>The events whose time has been passed since the last call.</summary>
		internal List<AnimationEvent> PassedEvents()
		{
			var passed = new List<AnimationEvent>();
			if (!playing || clip == null) return passed;
			float now = Mathf.Min(time, length);
			foreach (AnimationEvent e in clip.events) if (e.time > m_Sampled && e.time <= now) passed.Add(e);
			m_Sampled = now;
			return passed;
		}
		internal void Halt() { playing = false; m_Time = 0f; }
	}

	public class Animation : Behaviour, IEnumerable
	{
		List<AnimationState> m_States = new List<AnimationState>();

		/// <summary>The default clip, played by Play().</summary>
		public AnimationClip clip { get; set; }
		/// <summary>Plays the default clip once the object is in the scene (Unity's playAutomatically).</summary>
		internal override void OnAwake() { EngineHost.animations.Add(this); Play(); }

		/// <summary>Each frame: sends the events passed to the object's scripts, with intParameter to a method taking an int.</summary>
		internal void SendEvents()
		{
			foreach (AnimationState s in m_States)
				foreach (AnimationEvent e in s.PassedEvents())
					foreach (Component c in gameObject.components.ToArray())
					{
						if (!(c is MonoBehaviour script)) continue;
						MethodInfo m = script.GetType().GetMethod(e.functionName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
						if (m == null) continue;
						try { m.Invoke(script, m.GetParameters().Length == 1 ? new object[] { e.intParameter } : null); }
						catch (TargetInvocationException x) { System.Console.Error.WriteLine(x.InnerException); }
					}
		}

		internal override void OnInstantiated(Component original)
		{
			m_States = ((Animation)original).m_States.ConvertAll(s => s.Copy());
		}

		public void AddClip(AnimationClip clip, string newName)
		{
			m_States.RemoveAll(s => s.name == newName);
			m_States.Add(new AnimationState(newName, clip));
		}

		public AnimationState this[string name] { get { return m_States.Find(s => s.name == name); } }
		public IEnumerator GetEnumerator() { return m_States.ToArray().GetEnumerator(); }

		public bool isPlaying { get { return m_States.Exists(s => s.running); } }
		public bool IsPlaying(string name) { AnimationState s = this[name]; return s != null && s.running; }

		/// <summary>Stops the others; a state still running goes on without rewinding, as Unity.</summary>
		public bool Play(string animation)
		{
			AnimationState target = this[animation];
			if (target == null) return false;
			foreach (AnimationState s in m_States) if (s != target) s.Halt();
			target.Start();
			return true;
		}
		public bool Play()
		{
			if (clip == null) return false;
			AnimationState s = m_States.Find(x => x.clip == clip);
			return s != null && Play(s.name);
		}
		public void CrossFade(string animation) { Play(animation); }
		public void CrossFade(string animation, float fadeLength) { Play(animation); }
		public void Stop() { foreach (AnimationState s in m_States) s.Halt(); }
	}
}
