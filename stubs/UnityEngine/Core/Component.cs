// Stand-in for part of the Unity engine: Component, Behaviour and MonoBehaviour (messages and coroutines).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject m_GameObject;

		public GameObject gameObject { get { return m_GameObject; } }
		public Transform transform { get { return m_GameObject.transform; } }
		public override string name { get { return m_GameObject.name; } set { m_GameObject.name = value; } }

		public Renderer renderer { get { return m_GameObject.renderer; } }
		public Animation animation { get { return GetComponent<Animation>(); } }

		public T GetComponent<T>() where T : Component { return m_GameObject.GetComponent<T>(); }
		public Component GetComponent(string type) { return m_GameObject.GetComponentByName(type); }

		/// <summary>Called on a copy made by Object.Instantiate once its fields are copied (engine components' own state).</summary>
		internal virtual void OnInstantiated(Component original) { }
	}

	public class Behaviour : Component
	{
		internal bool m_Enabled = true;
		internal bool m_Awoken;

		/// <summary>Once the object is first active in the scene: a script's Awake, an engine component's own start.</summary>
		internal virtual void OnAwake() { }

		/// <summary>A disabled behaviour gets no Start, Update or OnGUI (its coroutines go on).</summary>
		public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool m_Started;

		internal override void OnAwake() { InvokeMessage("Awake"); }

		/// <summary>Runs the routine at once up to its first yield.</summary>
		public Coroutine StartCoroutine(IEnumerator routine) { return Coroutine.Start(this, routine); }
		public void StopAllCoroutines() { Coroutine.StopAll(this); }

		/// <summary>Live, enabled, on an active object, and past Start: what Update and OnGUI go to.</summary>
		internal bool Running { get { return m_Started && m_Enabled && !m_Destroyed && gameObject.activeInHierarchy; } }

		static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

		static MethodInfo Message(Type type, string name)
		{
			MethodInfo m;
			if (messages.TryGetValue((type, name), out m)) return m;
			for (Type t = type; m == null && t != typeof(MonoBehaviour); t = t.BaseType)
				m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
			return messages[(type, name)] = m;
		}

		internal bool HasMessage(string name) { return Message(GetType(), name) != null; }

		/// <summary>Calls the method when the class has it; an exception goes to standard error and the frame goes on.</summary>
		internal void InvokeMessage(string name)
		{
			MethodInfo m = Message(GetType(), name);
			if (m == null) return;
			object result;
			try { result = m.Invoke(this, null); }
			catch (TargetInvocationException e) { Console.Error.WriteLine(e.InnerException); return; }
			if (result is IEnumerator routine) StartCoroutine(routine);
		}
	}
}
