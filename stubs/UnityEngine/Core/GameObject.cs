// Stand-in for part of the Unity engine: GameObject (components, active state, look-ups by name and type).
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool m_Active = true;
		internal bool isAsset;      // a prefab (or part of one): not in the scene, gets no messages, not found
		internal bool keepOnLoad;   // DontDestroyOnLoad
		readonly Transform m_Transform;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, false) { }
		internal GameObject(string name, bool asset)
		{
			this.name = name;
			isAsset = asset;
			if (!asset) EngineHost.objects.Add(this);
			m_Transform = (Transform)AddComponentInternal(typeof(Transform));
		}

		public Transform transform { get { return m_Transform; } }
		public GameObject gameObject { get { return this; } }
		public string tag { get; set; } = "Untagged";
		/// <summary>
		/// Any int is kept here, while Unity accepts only layers 0 to 31 and reports an error for
		/// any other value.
		/// </summary>
		public int layer { get; set; }

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }

		public bool activeSelf { get { return m_Active; } }
		public bool activeInHierarchy { get { return !isAsset && ActiveChain; } }
		bool ActiveChain { get { return m_Active && (m_Transform.parent is null || m_Transform.parent.gameObject.ActiveChain); } }

		/// <summary>Deactivating stops the coroutines below; activating gives pending Awakes.</summary>
		public void SetActive(bool value)
		{
			if (m_Active == value) return;
			m_Active = value;
			if (value) EngineHost.AwakePending();
			else Coroutine.StopInactive();
		}

		public static GameObject Find(string name)
		{
			// This matches only the whole name. Unity's GameObject.Find also reads a name
			// containing '/' as a path down the hierarchy, but this stub compares such a name as
			// plain text.
			foreach (GameObject go in EngineHost.objects) if (go.name == name && go.activeInHierarchy) return go;
			return null;
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type componentType)
		{
			Component c = AddComponentInternal(componentType);
			EngineHost.AwakePending();
			return c;
		}
		/// <summary>By class name: a MonoBehaviour class of any loaded assembly.</summary>
		public Component AddComponent(string className)
		{
			Type t = ScriptType(className);
			if (t != null) return AddComponent(t);
			Debug.LogError("Can't add script behaviour " + className + ". The script class can't be found.");
			return null;
		}

		internal Component AddComponentInternal(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			c.m_GameObject = this;
			components.Add(c);
			if (c is Behaviour b && !isAsset) EngineHost.Register(b);
			return c;
		}

		static readonly Dictionary<string, Type> scripts = new Dictionary<string, Type>();
		static Type ScriptType(string name)
		{
			Type found;
			if (scripts.TryGetValue(name, out found)) return found;
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
			{
				Type[] types;
				try { types = a.GetTypes(); }
				catch (ReflectionTypeLoadException e) { types = e.Types; }
				foreach (Type t in types)
					if (t != null && t.Name == name && !t.IsAbstract && typeof(MonoBehaviour).IsAssignableFrom(t)) return scripts[name] = t;
			}
			return null;
		}

		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }
		public Component GetComponent(Type type)
		{
			foreach (Component c in components) if (type.IsInstanceOfType(c)) return c;
			return null;
		}
		internal Component GetComponentByName(string type)
		{
			foreach (Component c in components) if (c.GetType().Name == type) return c;
			return null;
		}

		/// <summary>This object's and its active descendants' components (inactive objects are skipped, as Unity).</summary>
		public T[] GetComponentsInChildren<T>() where T : Component
		{
			var found = new List<T>();
			if (ActiveChain) Collect(this, found);
			return found.ToArray();
		}
		static void Collect<T>(GameObject go, List<T> found) where T : Component
		{
			foreach (Component c in go.components) if (c is T t) found.Add(t);
			foreach (Transform child in go.m_Transform.children) if (child.gameObject.m_Active) Collect(child.gameObject, found);
		}

		internal void DestroyTree()
		{
			foreach (Transform child in m_Transform.children.ToArray()) child.gameObject.DestroyTree();
			m_Transform.Unparent();
			foreach (Component c in components) c.m_Destroyed = true;
			EngineHost.objects.Remove(this);
			m_Destroyed = true;
		}

		/// <summary>Parented under a prefab: the whole subtree becomes part of that asset.</summary>
		internal void MakeAsset()
		{
			isAsset = true;
			EngineHost.objects.Remove(this);
			foreach (Transform child in m_Transform.children) child.gameObject.MakeAsset();
		}
	}
}
