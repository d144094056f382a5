// Stand-in for part of the Unity engine: renderers, materials, particles, text mesh (as state: nothing is drawn).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Material : Object
	{
		Dictionary<string, float> m_Floats = new Dictionary<string, float>();

		/// <summary>Unity 4 takes shader source here; the stand-in has no shaders and uses it as the name.</summary>
		public Material(string contents) { name = contents; }
		public Material(Material source)
		{
			name = source.name; color = source.color; mainTexture = source.mainTexture; renderQueue = source.renderQueue;
			m_Floats = new Dictionary<string, float>(source.m_Floats);
		}

		public Color color { get; set; } = Color.white;
		public Texture mainTexture { get; set; }
		public int renderQueue { get; set; } = 2000;
		public void SetFloat(string propertyName, float value) { m_Floats[propertyName] = value; }
	}

	/// <summary>material / materials give this renderer's own copies, made on first read, as Unity;
	/// sharedMaterial gives the assigned one.</summary>
	public class Renderer : Component
	{
		Material[] m_Materials = new Material[0];
		bool m_Owned;

		internal override void OnInstantiated(Component original) { m_Owned = false; }

		public Material sharedMaterial { get { return m_Materials.Length > 0 ? m_Materials[0] : null; } set { m_Materials = new[] { value }; m_Owned = false; } }

		public Material[] materials { get { Own(); return (Material[])m_Materials.Clone(); } }
		public Material material { get { Own(); return sharedMaterial; } }

		void Own()
		{
			if (m_Owned) return;
			for (int i = 0; i < m_Materials.Length; i++)
				if (m_Materials[i] != null) m_Materials[i] = new Material(m_Materials[i]) { name = m_Materials[i].name + " (Instance)" };
			m_Owned = true;
		}
	}

	public class MeshRenderer : Renderer { }
	public class SkinnedMeshRenderer : Renderer { }

	/// <summary>isPlaying from Play until a fixed duration (5 s, Unity's default system duration) has passed on Time.time.</summary>
	public class ParticleSystem : Component
	{
		const float Duration = 5f;
		float m_Start = float.NegativeInfinity;

		public void Play() { m_Start = Time.time; }
		public bool isPlaying { get { return Time.time < m_Start + Duration; } }
	}

	public class TextMesh : Component
	{
		public string text { get; set; }
	}

	public class Texture : Object
	{
		protected Texture() { }
		public virtual int width { get; set; }
		public virtual int height { get; set; }
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	public sealed class Font : Object
	{
		public Font(string name) { this.name = name; }
	}

	public class TextAsset : Object
	{
		public TextAsset(string text) { this.text = text; }
		public string text { get; private set; }
	}
}
