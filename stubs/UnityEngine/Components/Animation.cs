// Stand-in for part of the Unity engine: Animation, AnimationState, AnimationClip, as state (nothing moves).
// A state plays from Play/CrossFade until its time reaches the clip length (time advances with Time.time * speed);
// clips do not loop, CrossFade switches at once (no blending), and a disabled Animation still advances.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class AnimationClip : Object
	{
		/// <summary>Settable here (stand-in only): in Unity it comes from the asset.</summary>
		public float length { get; set; }
	}

	public sealed class AnimationState
	{
		float m_Time, m_Stamp, m_Speed = 1f;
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
		internal void Start() { if (!running) time = m_Speed >= 0f ? 0f : length; else time = time; playing = true; }
		internal void Halt() { playing = false; m_Time = 0f; }
	}

	public class Animation : Behaviour, IEnumerable
	{
		List<AnimationState> m_States = new List<AnimationState>();

		/// <summary>The default clip, played by Play().</summary>
		public AnimationClip clip { get; set; }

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
