// Stand-in for part of the Unity engine: AudioClip and AudioSource, as state (nothing is heard).
using System;

namespace UnityEngine
{
	public sealed class AudioClip : Object
	{
		public int frequency { get; private set; }
		public float length { get; private set; }

		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool _3D, bool stream)
		{
			return new AudioClip { name = name, frequency = frequency, length = frequency > 0 ? (float)lengthSamples / frequency : 0f };
		}
	}

	/// <summary>isPlaying holds from Play until the clip's length / pitch has passed on Time.time, unless loop.</summary>
	public class AudioSource : Behaviour
	{
		AudioClip m_Clip;
		bool m_Playing, m_Paused;
		float m_Start, m_PausedAt;

		/// <summary>Changing the clip stops the source, as Unity.</summary>
		public AudioClip clip { get { return m_Clip; } set { if (!ReferenceEquals(value, m_Clip)) m_Playing = m_Paused = false; m_Clip = value; } }
		public float volume { get; set; } = 1f;
		public float pitch { get; set; } = 1f;
		public bool loop { get; set; }
		/// <summary>Scene building: the source starts once its object is in the scene (e.g. a building's music).</summary>
		public bool playOnAwake { get; set; }

		internal override void OnAwake() { if (playOnAwake) Play(); }
		public float maxDistance { get; set; } = 500f;
		public AudioRolloffMode rolloffMode { get; set; } = AudioRolloffMode.Logarithmic;

		public bool isPlaying
		{
			get
			{
				if (!m_Playing || m_Paused || m_Clip == null) return false;
				if (loop || pitch == 0f) return true;
				return Time.time < m_Start + m_Clip.length / Math.Abs(pitch);
			}
		}

		/// <summary>Resumes when paused, else starts from the beginning.</summary>
		public void Play() { Play(0UL); }
		/// <summary>delay in samples at 44100 Hz; the source counts as playing from the call.</summary>
		public void Play(ulong delay)
		{
			if (m_Clip == null) return;
			if (m_Paused) { m_Start += Time.time - m_PausedAt; m_Paused = false; return; }
			m_Playing = true;
			m_Start = Time.time + delay / 44100f;
		}
		public void Pause() { if (isPlaying) { m_Paused = true; m_PausedAt = Time.time; } }
		public void Stop() { m_Playing = m_Paused = false; }
	}
}
