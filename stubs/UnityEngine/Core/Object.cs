// Stand-in for part of the Unity engine: Object, the base of every engine object (name, lifetime, copies, look-ups).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string m_Name = "";
		internal bool m_Destroyed;

		public virtual string name { get { return m_Name; } set { m_Name = value; } }

		internal static bool Alive(Object o) { return !(o is null) && !o.m_Destroyed; }

		/// <summary>As Unity: a destroyed object equals null.</summary>
		public static bool operator ==(Object x, Object y)
		{
			if (y is null) return !Alive(x);
			if (x is null) return !Alive(y);
			return ReferenceEquals(x, y);
		}
		public static bool operator !=(Object x, Object y) { return !(x == y); }
		public static implicit operator bool(Object exists) { return Alive(exists); }

		public override bool Equals(object o)
		{
			Object other = o as Object;
			if (!(o is null) && other is null) return false;
			return this == other;
		}
		public override int GetHashCode() { return base.GetHashCode(); }

		/// <summary>Destroyed at the end of the frame (after t seconds when given).</summary>
		public static void Destroy(Object obj) { Destroy(obj, 0f); }
		public static void Destroy(Object obj, float t) { if (!(obj is null)) EngineHost.QueueDestroy(obj, t); }

		/// <summary>
		/// This destroys prefabs made by EngineHost.CreatePrefab like any other object. Unity
		/// refuses to destroy assets through DestroyImmediate unless allowDestroyingAssets is
		/// passed.
		/// </summary>
		public static void DestroyImmediate(Object obj) { DestroyNow(obj); }

		internal static void DestroyNow(Object obj)
		{
			if (!Alive(obj)) return;
			GameObject go = obj as GameObject;
			Component c = obj as Component;
			if (go != null) go.DestroyTree();
			else if (c is Transform) Debug.LogError("Destroying the transform component is not allowed.");
			else
			{
				if (c != null) c.gameObject.components.Remove(c);
				obj.m_Destroyed = true;
			}
		}

		/// <summary>Its GameObject's root (with everything under it) survives Application.LoadLevel.</summary>
		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target is Component c ? c.gameObject : null);
			// For a child, this marks its root, so the whole hierarchy survives loads. Unity keeps
			// only root GameObjects and logs a warning for a child instead.
			if (go != null) go.transform.root.gameObject.keepOnLoad = true;
		}

		/// <summary>The first object of that type on an active GameObject of the scene (assets are not searched).</summary>
		public static Object FindObjectOfType(Type type)
		{
			foreach (GameObject go in EngineHost.objects)
			{
				if (!go.activeInHierarchy) continue;
				if (type.IsInstanceOfType(go)) return go;
				foreach (Component c in go.components) if (type.IsInstanceOfType(c)) return c;
			}
			return null;
		}

		public static Object Instantiate(Object original) { return Clone(original); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			Object copy = Clone(original);
			Transform t = copy is GameObject g ? g.transform : ((Component)copy).transform;
			t.position = position;
			t.rotation = rotation;
			return copy;
		}

		// Copies the GameObject of `original` with its children and components into the scene. Scripts keep their
		// public and [SerializeField] fields, engine components all their fields; containers are new; references to
		// objects of the copied hierarchy point at the copies. Behaviours get Awake once the whole copy exists.
		static Object Clone(Object original)
		{
			GameObject source = original as GameObject ?? (original is Component oc ? oc.gameObject : null);
			if (!Alive(original) || source == null) throw new ArgumentException("The Object you want to instantiate is null or not a GameObject/Component.");
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			var pairs = new List<Component>();
			GameObject copy = CopyTree(source, null, map, pairs);
			copy.name = source.name + "(Clone)";
			for (int i = 0; i < pairs.Count; i += 2) CopyFields(pairs[i], pairs[i + 1], map);
			for (int i = 0; i < pairs.Count; i += 2) pairs[i + 1].OnInstantiated(pairs[i]);
			EngineHost.AwakePending();
			return (Object)map[original];
		}

		static GameObject CopyTree(GameObject source, Transform parent, Dictionary<object, object> map, List<Component> pairs)
		{
			var go = new GameObject(source.name) { tag = source.tag, layer = source.layer, m_Active = source.m_Active };
			Transform st = source.transform, t = go.transform;
			t.CopyLocal(st, parent);
			map[source] = go;
			map[st] = t;
			foreach (Component c in source.components)
			{
				if (c is Transform) continue;
				Component n = go.AddComponentInternal(c.GetType());
				map[c] = n;
				pairs.Add(c);
				pairs.Add(n);
			}
			foreach (Transform child in st.children.ToArray()) CopyTree(child.gameObject, t, map, pairs);
			return go;
		}

		static void CopyFields(Component from, Component to, Dictionary<object, object> map)
		{
			bool script = from is MonoBehaviour;
			for (Type t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsInitOnly || typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
					if (script && !f.IsPublic && !f.IsDefined(typeof(SerializeField), false)) continue;
					f.SetValue(to, CopyValue(f.GetValue(from), map));
				}
			}
			if (from is Behaviour b) ((Behaviour)to).m_Enabled = b.m_Enabled;
		}

		static object CopyValue(object v, Dictionary<object, object> map)
		{
			if (v == null) return null;
			object m;
			if (v is Object && map.TryGetValue(v, out m)) return m;
			if (v is Array a && a.Rank == 1)
			{
				Array n = (Array)a.Clone();
				for (int i = 0; i < n.Length; i++) n.SetValue(CopyValue(a.GetValue(i), map), i);
				return n;
			}
			Type type = v.GetType();
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList n = (IList)Activator.CreateInstance(type);
				foreach (object e in (IList)v) n.Add(CopyValue(e, map));
				return n;
			}
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(Dictionary<,>))
			{
				IDictionary n = (IDictionary)Activator.CreateInstance(type);
				foreach (DictionaryEntry e in (IDictionary)v) n[CopyValue(e.Key, map)] = CopyValue(e.Value, map);
				return n;
			}
			// Any other value, such as an instance of a plain serializable class, stays shared
			// with the original here, where Unity gives the copy its own. Public dictionaries and
			// other types Unity does not serialize are copied as well, while Unity leaves them
			// out.
			return v;
		}
	}
}
