// Stand-in for Unity's engine: the base object with Unity's null semantics, Destroy and Instantiate.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public enum HideFlags { None = 0 }

	public class Object
	{
		string m_Name = string.Empty;
		internal bool m_Destroyed;

		public virtual string name { get { return m_Name; } set { m_Name = value ?? string.Empty; } }
		public HideFlags hideFlags { get; set; }

		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.m_Destroyed; }

		public static bool operator ==(Object a, Object b)
		{
			bool an = IsNull(a), bn = IsNull(b);
			if (an || bn) return an && bn;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !IsNull(o); }
		public override bool Equals(object other) { return other is Object o ? this == o : (other == null && IsNull(this)); }
		public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }
		public override string ToString() { return IsNull(this) ? "null" : name + " (" + GetType().Name + ")"; }

		public static void Destroy(Object obj) { Destroy(obj, 0f); }
		public static void Destroy(Object obj, float t)
		{
			if (IsNull(obj)) return;
			if (t > 0f) { Loop.DestroyLater(obj, Time.time + t); return; }
			Loop.pendingDestroy.Add(obj);
		}
		public static void DestroyImmediate(Object obj) { DestroyImmediate(obj, false); }
		/// <summary>
		/// allowDestroyingAssets is ignored, and any object not yet destroyed goes at once. Unity
		/// refuses to destroy an asset unless the flag is true.
		/// </summary>
		public static void DestroyImmediate(Object obj, bool allowDestroyingAssets) { if (!IsNull(obj)) obj.DestroyNow(); }

		internal virtual void DestroyNow() { m_Destroyed = true; }

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			// A child's whole hierarchy is kept by marking its root, while Unity applies
			// DontDestroyOnLoad only to root GameObjects and warns for any other.
			if (go != null) go.transform.root.gameObject.m_DontDestroy = true;
		}

		public static T FindObjectOfType<T>() where T : Object
		{
			foreach (Object o in Loop.FindAll(typeof(T))) return (T)o;
			return null;
		}
		public static Object FindObjectOfType(Type type)
		{
			foreach (Object o in Loop.FindAll(type)) return o;
			return null;
		}
		public static T[] FindObjectsOfType<T>() where T : Object
		{
			List<T> list = new List<T>();
			foreach (Object o in Loop.FindAll(typeof(T))) list.Add((T)o);
			return list.ToArray();
		}
		public static Object[] FindObjectsOfType(Type type)
		{
			List<Object> list = new List<Object>(Loop.FindAll(type));
			Object[] array = (Object[])Array.CreateInstance(type, list.Count);
			list.CopyTo(array);
			return array;
		}

		public static T Instantiate<T>(T original) where T : Object { return (T)Cloner.Clone(original, null, false, null, null); }
		public static T Instantiate<T>(T original, Transform parent) where T : Object { return (T)Cloner.Clone(original, parent, false, null, null); }
		public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object { return (T)Cloner.Clone(original, parent, worldPositionStays, null, null); }
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return (T)Cloner.Clone(original, null, true, position, rotation); }
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object { return (T)Cloner.Clone(original, parent, true, position, rotation); }
		public static Object Instantiate(Object original) { return Cloner.Clone(original, null, false, null, null); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Cloner.Clone(original, null, true, position, rotation); }
	}

	/// <summary>Deep copy of an object or a hierarchy, as Instantiate makes it.</summary>
	static class Cloner
	{
		internal static Object Clone(Object original, Transform parent, bool worldPositionStays, Vector3? position, Quaternion? rotation)
		{
			if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject srcGo = original as GameObject ?? (original as Component)?.gameObject;
			if (srcGo == null)
			{
				// An original that is not a GameObject or Component, such as a ScriptableObject,
				// gets only a memberwise copy here, so its arrays, lists and class-typed fields
				// stay shared with the original. Unity copies the object's serialized data.
				Object copy = (Object)CloneShallow(original);
				copy.name = original.name + "(Clone)";
				return copy;
			}
			Dictionary<object, object> map = new Dictionary<object, object>();
			Loop.deferDepth++;
			GameObject root;
			try
			{
				root = CopyTree(srcGo, map);
				root.name = srcGo.name + "(Clone)";
				foreach (KeyValuePair<object, object> pair in new List<KeyValuePair<object, object>>(map))
					if (pair.Key is Component c && !(c is Transform)) CopyFields(c, (Component)pair.Value, map);
				foreach (object copy in map.Values)
					if (copy is MonoBehaviour mb) Loop.CheckActivation(mb);
				if (parent != null) root.transform.SetParent(parent, worldPositionStays || position.HasValue);
				if (position.HasValue) { root.transform.position = position.Value; root.transform.rotation = rotation.Value; }
			}
			finally { Loop.deferDepth--; }
			Loop.FlushActivations();
			return original is GameObject ? (Object)root : (Object)map[original];
		}

		static GameObject CopyTree(GameObject src, Dictionary<object, object> map)
		{
			GameObject go = new GameObject(src.name, src.transform is RectTransform);
			map[src] = go;
			go.m_ActiveSelf = src.m_ActiveSelf;
			go.layer = src.layer;
			go.tag = src.tag;
			Transform t = go.transform, s = src.transform;
			map[s] = t;
			t.CopyLocalFrom(s);
			foreach (Component c in src.m_Components)
			{
				if (c is Transform) continue;
				Component copy = (Component)CreateInstance(c.GetType());
				go.AttachComponent(copy);
				map[c] = copy;
			}
			for (int i = 0; i < s.childCount; i++)
			{
				GameObject child = CopyTree(s.GetChild(i).gameObject, map);
				child.transform.SetParent(t, false);
			}
			return go;
		}

		static object CreateInstance(Type type)
		{
			Loop.constructing++;
			try { return Activator.CreateInstance(type, true); }
			finally { Loop.constructing--; }
		}

		static bool IsEngineType(Type t) { return t.Assembly == typeof(Object).Assembly; }

		/// <summary>Engine state below Object/Component is copied whole; a script's serialized fields only.</summary>
		static void CopyEngineState(Object src, Object dst, Dictionary<object, object> map)
		{
			for (Type t = src.GetType(); t != null && t != typeof(Component) && t != typeof(Object); t = t.BaseType)
			{
				if (!IsEngineType(t)) continue;
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsDefined(typeof(NonSerializedAttribute))) continue;
					f.SetValue(dst, CopyValue(f.GetValue(src), map, true));
				}
			}
		}

		static void CopyFields(Component src, Component dst, Dictionary<object, object> map)
		{
			CopyEngineState(src, dst, map);
			for (Type t = src.GetType(); t != null && !IsEngineType(t); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (IsSerialized(f)) f.SetValue(dst, CopyValue(f.GetValue(src), map, false));
			Deserialized(dst, 0);
		}

		static bool IsSerialized(FieldInfo f)
		{
			if (f.IsInitOnly || f.IsLiteral || f.IsDefined(typeof(NonSerializedAttribute))) return false;
			return (f.IsPublic || f.IsDefined(typeof(SerializeField))) && IsSerializableType(f.FieldType, 0);
		}

		/// <summary>What Unity's serializer keeps: primitives, strings, enums, objects, engine structs and
		/// [Serializable] classes, and one-dimensional arrays and lists of them.</summary>
		static bool IsSerializableType(Type t, int depth)
		{
			if (depth > 7) return false;
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
			if (t.IsArray) return t.GetArrayRank() == 1 && !t.GetElementType().IsArray && IsSerializableType(t.GetElementType(), depth + 1);
			// With the array rule above, a list of arrays or lists, or an array of lists, counts
			// as serializable here, though Unity does not serialize nested containers.
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return IsSerializableType(t.GetGenericArguments()[0], depth + 1);
			if (typeof(Delegate).IsAssignableFrom(t) || t.IsAbstract || t.IsInterface || t.IsGenericTypeDefinition) return false;
			if (t.Namespace != null && t.Namespace.StartsWith("System")) return false;
			return t.IsDefined(typeof(SerializableAttribute), false) || (t.IsGenericType && IsEngineType(t));
		}

		/// <summary>As after Unity deserializes a script: no null array, list, string or serializable class
		/// in its serialized fields.</summary>
		internal static void Deserialized(object target, int depth)
		{
			if (depth > 7) return;
			for (Type t = target.GetType(); t != null && !IsEngineType(t); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (!IsSerialized(f)) continue;
					object v = f.GetValue(target);
					Type ft = f.FieldType;
					if (v == null)
					{
						if (ft == typeof(string)) v = string.Empty;
						else if (ft.IsArray) v = Array.CreateInstance(ft.GetElementType(), 0);
						else if (!typeof(Object).IsAssignableFrom(ft) && ft.GetConstructor(Type.EmptyTypes) != null) v = Activator.CreateInstance(ft);
						else continue;
						f.SetValue(target, v);
					}
					if (!ft.IsValueType && !(v is Object) && !(v is string) && !(v is System.Collections.IEnumerable) && !IsEngineType(ft))
						Deserialized(v, depth + 1);
				}
		}

		internal static object CopyValue(object value, Dictionary<object, object> map, bool engine)
		{
			if (value == null) return null;
			if (value is Object o)
			{
				object mapped;
				return map.TryGetValue(o, out mapped) ? mapped : value;
			}
			Type t = value.GetType();
			if (t.IsPrimitive || t.IsEnum || value is string) return value;
			if (value is Delegate d) return Rebind(d, map);
			if (value is Array a)
			{
				Array copy = Array.CreateInstance(t.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) copy.SetValue(CopyValue(a.GetValue(i), map, engine), i);
				return copy;
			}
			if (value is IList list && t.IsGenericType)
			{
				IList copy = (IList)Activator.CreateInstance(t);
				foreach (object item in list) copy.Add(CopyValue(item, map, engine));
				return copy;
			}
			if (t.IsValueType && t.Namespace != null && t.Namespace.StartsWith("System")) return value;
			if (engine || t.IsValueType || t.IsDefined(typeof(SerializableAttribute)))
			{
				if (map.TryGetValue(value, out object done)) return done;
				object copy = CloneShallow(value);
				map[value] = copy;
				for (Type bt = t; bt != null && bt != typeof(object); bt = bt.BaseType)
					foreach (FieldInfo f in bt.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (engine || IsEngineType(bt) || IsSerialized(f)) f.SetValue(copy, CopyValue(f.GetValue(value), map, engine || IsEngineType(bt)));
				return copy;
			}
			return value;
		}

		static Delegate Rebind(Delegate d, Dictionary<object, object> map)
		{
			Delegate result = null;
			foreach (Delegate part in d.GetInvocationList())
			{
				object target = RebindTarget(part.Target, map);
				Delegate copy = target != part.Target ? Delegate.CreateDelegate(part.GetType(), target, part.Method) : part;
				result = Delegate.Combine(result, copy);
			}
			return result;
		}

		/// <summary>A listener's target inside the copy: the copied object, or a copy of a lambda's captured
		/// variables (and delegates) pointing at the copied objects.</summary>
		static object RebindTarget(object target, Dictionary<object, object> map)
		{
			object mapped;
			if (target == null) return null;
			if (map.TryGetValue(target, out mapped)) return mapped;
			if (target is Delegate d) return Rebind(d, map);
			if (!target.GetType().IsDefined(typeof(System.Runtime.CompilerServices.CompilerGeneratedAttribute), false)) return target;
			object closure = CloneShallow(target);
			bool changed = false;
			foreach (FieldInfo f in target.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
			{
				object v = f.GetValue(target), nv = RebindTarget(v, map);
				if (nv != v) { f.SetValue(closure, nv); changed = true; }
			}
			return changed ? closure : target;
		}

		static readonly MethodInfo memberwiseClone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);
		internal static object CloneShallow(object value) { return memberwiseClone.Invoke(value, null); }
	}
}
