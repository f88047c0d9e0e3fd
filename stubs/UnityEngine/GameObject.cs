// Stand-in for Unity's engine: GameObject, Component, Behaviour and the lookups between them.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> m_Components = new List<Component>();
		internal bool m_ActiveSelf = true;
		internal bool m_DontDestroy;
		internal bool m_IsAsset;
		internal Transform m_Transform;

		/// <summary>
		/// Any int is kept here; Unity accepts only layers 0 to 31 and logs an error for others.
		/// </summary>
		public int layer { get; set; }
		/// <summary>
		/// Any string is stored here, while Unity throws when the tag is not defined in the
		/// project.
		/// </summary>
		public string tag { get; set; } = "Untagged";

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, false) { }
		public GameObject(string name, params Type[] components) : this(name, false)
		{
			foreach (Type t in components) AddComponent(t);
		}
		internal GameObject(string name, bool rect)
		{
			this.name = name;
			m_IsAsset = Loop.buildingAsset > 0;
			m_Transform = rect ? new RectTransform() : new Transform();
			m_Transform.m_GameObject = this;
			m_Components.Add(m_Transform);
			if (!m_IsAsset) Loop.gameObjects.Add(this);
		}

		public GameObject gameObject { get { return this; } }
		public Transform transform { get { return m_Transform; } }
		public bool activeSelf { get { return m_ActiveSelf; } }
		public bool activeInHierarchy
		{
			get
			{
				for (Transform t = m_Transform; t != null; t = t.parent)
					if (!t.m_GameObject.m_ActiveSelf) return false;
				return !m_Destroyed;
			}
		}

		public void SetActive(bool value)
		{
			if (m_ActiveSelf == value) return;
			m_ActiveSelf = value;
			Loop.HierarchyChanged(this);
		}

		/// <summary>
		/// Compares the strings only; Unity also logs an error when the tag is not defined.
		/// </summary>
		public bool CompareTag(string t) { return tag == t; }

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type)
		{
			if (type == typeof(RectTransform) && !(m_Transform is RectTransform))
			{
				RectTransform rt = new RectTransform();
				rt.CopyLocalFrom(m_Transform);
				Transform old = m_Transform;
				rt.m_GameObject = this;
				rt.m_Parent = old.m_Parent;
				rt.m_Children.AddRange(old.m_Children);
				foreach (Transform child in rt.m_Children) child.m_Parent = rt;
				if (old.m_Parent != null) old.m_Parent.m_Children[old.m_Parent.m_Children.IndexOf(old)] = rt;
				m_Components[0] = rt;
				m_Transform = rt;
				return rt;
			}
			Loop.constructing++;
			Component c;
			try { c = (Component)Activator.CreateInstance(type, true); }
			finally { Loop.constructing--; }
			AttachComponent(c);
			if (Loop.deferDepth > 0 && !m_IsAsset) Loop.editorBuilt.Add(c);
			foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
				foreach (Type rt in new[] { req.m_Type0, req.m_Type1, req.m_Type2 })
					if (rt != null && GetComponent(rt) == null) AddComponent(rt);
			Loop.ComponentAdded(c);
			return c;
		}

		internal void AttachComponent(Component c)
		{
			c.m_GameObject = this;
			m_Components.Add(c);
		}

		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		public Component GetComponent(Type type)
		{
			foreach (Component c in m_Components)
				if (!c.m_Destroyed && type.IsInstanceOfType(c)) return c;
			return null;
		}
		public T[] GetComponents<T>()
		{
			List<T> list = new List<T>();
			foreach (Component c in m_Components)
				if (!c.m_Destroyed && c is T t) list.Add(t);
			return list.ToArray();
		}
		public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }
		public T GetComponentInChildren<T>(bool includeInactive)
		{
			foreach (T t in Collect<T>(m_Transform, includeInactive, false)) return t;
			return default(T);
		}
		public Component GetComponentInChildren(Type type)
		{
			foreach (Component c in Collect<Component>(m_Transform, false, false))
				if (type.IsInstanceOfType(c)) return c;
			return null;
		}
		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return new List<T>(Collect<T>(m_Transform, includeInactive, false)).ToArray(); }
		/// <summary>
		/// Inactive objects up the chain are searched too, unlike Unity, whose overload without
		/// includeInactive returns components only from active objects.
		/// </summary>
		public T GetComponentInParent<T>()
		{
			for (Transform t = m_Transform; t != null; t = t.parent)
			{
				T c = t.m_GameObject.GetComponent<T>();
				if (c != null && (object)c is Component comp && comp) return c;
			}
			return default(T);
		}

		internal static IEnumerable<T> Collect<T>(Transform root, bool includeInactive, bool skipRoot)
		{
			if (!includeInactive && !root.m_GameObject.activeInHierarchy && !root.m_GameObject.m_IsAsset) yield break;
			if (!skipRoot)
				foreach (Component c in root.m_GameObject.m_Components.ToArray())
					if (!c.m_Destroyed && c is T t) yield return t;
			foreach (Transform child in root.m_Children.ToArray())
			{
				if (!includeInactive && !child.m_GameObject.m_ActiveSelf) continue;
				foreach (T t in Collect<T>(child, includeInactive, false)) yield return t;
			}
		}

		/// <summary>An active object by name; a path "a/b" names an object b whose parent is a, anywhere, and a
		/// path starting with '/' starts at a root.</summary>
		public static GameObject Find(string name)
		{
			if (name == null) return null;
			bool rooted = name.StartsWith("/");
			string[] parts = name.Trim('/').Split('/');
			foreach (GameObject go in Loop.gameObjects.ToArray())
			{
				if (go.m_Destroyed || !go.activeInHierarchy || go.name != parts[parts.Length - 1]) continue;
				Transform t = go.transform;
				int i = parts.Length - 1;
				while (i > 0 && t.parent != null && t.parent.name == parts[i - 1]) { t = t.parent; i--; }
				if (i == 0 && (!rooted || t.parent == null)) return go;
			}
			return null;
		}

		internal override void DestroyNow()
		{
			if (m_Destroyed) return;
			if (m_Transform.m_Parent != null && !m_Transform.m_Parent.m_GameObject.m_DestroyingTree)
				m_Transform.m_Parent.m_Children.Remove(m_Transform);
			m_DestroyingTree = true;
			bool wasActive = activeInHierarchy;
			foreach (Transform child in m_Transform.m_Children.ToArray()) child.m_GameObject.DestroyNow();
			foreach (Component c in m_Components.ToArray())
				if (!c.m_Destroyed) c.DestroyComponent(wasActive);
			m_Destroyed = true;
			Loop.gameObjects.Remove(this);
		}
		internal bool m_DestroyingTree;
	}

	public class Component : Object
	{
		internal GameObject m_GameObject;

		public GameObject gameObject { get { return m_GameObject; } }
		public Transform transform { get { return m_GameObject == null ? null : m_GameObject.m_Transform; } }
		public string tag { get { return m_GameObject.tag; } set { m_GameObject.tag = value; } }
		public override string name { get { return m_GameObject == null ? base.name : m_GameObject.name; } set { if (m_GameObject != null) m_GameObject.name = value; else base.name = value; } }
		public bool CompareTag(string t) { return m_GameObject.tag == t; }

		public T GetComponent<T>() { return m_GameObject.GetComponent<T>(); }
		public Component GetComponent(Type type) { return m_GameObject.GetComponent(type); }
		public T[] GetComponents<T>() { return m_GameObject.GetComponents<T>(); }
		public T GetComponentInChildren<T>() { return m_GameObject.GetComponentInChildren<T>(); }
		public T GetComponentInChildren<T>(bool includeInactive) { return m_GameObject.GetComponentInChildren<T>(includeInactive); }
		public T[] GetComponentsInChildren<T>() { return m_GameObject.GetComponentsInChildren<T>(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return m_GameObject.GetComponentsInChildren<T>(includeInactive); }
		public T GetComponentInParent<T>() { return m_GameObject.GetComponentInParent<T>(); }

		internal override void DestroyNow()
		{
			if (this is Transform) { m_GameObject.DestroyNow(); return; }
			DestroyComponent(m_GameObject.activeInHierarchy);
		}

		internal virtual void DestroyComponent(bool wasActive)
		{
			m_Destroyed = true;
			m_GameObject.m_Components.Remove(this);
		}
	}

	public class Behaviour : Component
	{
		internal bool m_Enabled = true;
		public bool enabled
		{
			get { return m_Enabled; }
			set
			{
				if (m_Enabled == value) return;
				m_Enabled = value;
				if (this is MonoBehaviour mb) Loop.CheckActivation(mb);
			}
		}
		public bool isActiveAndEnabled { get { return m_Enabled && m_GameObject != null && m_GameObject.activeInHierarchy; } }
	}
}
