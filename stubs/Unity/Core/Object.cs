// Stand-in for Unity's runtime: UnityEngine.Object (identity, Unity null rules, Destroy, Instantiate,
// DontDestroyOnLoad, FindObjectOfType) and ScriptableObject. The player loop lives in UnityHost.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		static int s_NextId;
		int m_InstanceID = ++s_NextId;
		string m_Name;
		internal bool m_DestroyPending;
		internal bool m_Destroyed;

		public string name
		{
			get { return GetNameInternal(); }
			set { SetNameInternal(value); }
		}
		internal virtual string GetNameInternal() { return m_Name ?? ""; }
		internal virtual void SetNameInternal(string value) { m_Name = value; }

		internal void NewInstanceID() { m_InstanceID = ++s_NextId; }

		public override string ToString() { return name + " (" + GetType().FullName + ")"; }
		public override bool Equals(object other) { return other is Object o ? this == o : other == null && m_Destroyed; }
		public override int GetHashCode() { return m_InstanceID; }

		// Unity null rules: a destroyed object compares equal to null and converts to false.
		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.m_Destroyed; }
		public static bool operator ==(Object a, Object b)
		{
			bool an = IsNull(a), bn = IsNull(b);
			if (an || bn) return an && bn;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !IsNull(o); }

		// Deferred to the end of the frame (or t seconds of scaled time later), like Unity.
		public static void Destroy(Object obj) { Destroy(obj, 0f); }
		public static void Destroy(Object obj, float t)
		{
			if (IsNull(obj)) return;
			UnityHost.QueueDestroy(obj, t);
		}
		public static void DestroyImmediate(Object obj)
		{
			if (!IsNull(obj)) UnityHost.DestroyNow(obj);
		}

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			if (IsNull(go)) return;
			if (go.transform.parent != null)
			{
				Debug.LogWarning("DontDestroyOnLoad only works for root GameObjects or components on root GameObjects.");
				return;
			}
			go.m_Scene = UnityHost.DontDestroyScene;
		}

		public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original); }
		/// <summary>
		/// Only the one-argument form exists here, so Clone is always given no parent. Unity's
		/// overloads that take a parent, or a position and rotation, are absent.
		/// </summary>
		public static Object Instantiate(Object original) { return Cloner.Clone(original, null, false); }

		public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
		public static Object FindObjectOfType(Type type) { return FindAll(type).FirstOrDefault(); }
		public static T[] FindObjectsOfType<T>() where T : Object { return FindAll(typeof(T)).Cast<T>().ToArray(); }

		// Components on active GameObjects, active GameObjects and live ScriptableObjects of the type.
		static IEnumerable<Object> FindAll(Type type)
		{
			foreach (GameObject go in UnityHost.AllGameObjects())
			{
				if (!go.activeInHierarchy) continue;
				if (type.IsInstanceOfType(go)) yield return go;
				foreach (Component c in go.m_Components.ToArray())
					if (type.IsInstanceOfType(c) && !c.m_Destroyed) yield return c;
			}
			foreach (ScriptableObject so in UnityHost.s_Assets.ToArray())
				if (type.IsInstanceOfType(so) && !so.m_Destroyed) yield return so;
		}
	}

	public class ScriptableObject : Object
	{
		/// <summary>
		/// Only the Type overload exists here, while Unity also has CreateInstance&lt;T&gt;() and a
		/// form that takes a class name.
		/// </summary>
		public static ScriptableObject CreateInstance(Type type)
		{
			var so = (ScriptableObject)UnityHost.New(type);
			UnityHost.AssetLoaded(so);
			return so;
		}
	}

	// Instantiate: copies a GameObject hierarchy (or a ScriptableObject) the way Unity does. Engine
	// components (this assembly) get all their fields copied; script fields follow Unity's
	// serialization rules (public or [SerializeField]; arrays, lists and [Serializable] classes copied
	// by value), other fields keep their initial values. References into the copied hierarchy point
	// at the copies.
	static class Cloner
	{
		internal static Object Clone(Object original, Transform parent, bool keepLocal)
		{
			if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
			if (original is ScriptableObject so)
			{
				var copy = (ScriptableObject)UnityHost.New(so.GetType());
				CopyFields(so, copy, new Dictionary<Object, Object>());
				copy.name = so.name + "(Clone)";
				UnityHost.AssetLoaded(copy);
				return copy;
			}
			GameObject srcGo = original as GameObject ?? (original as Component)?.gameObject;
			if (srcGo == null)
			{
				var copy = (Object)typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(original, null);
				copy.NewInstanceID();
				copy.name = original.name + "(Clone)";
				return copy;
			}
			var map = new Dictionary<Object, Object>();
			var pairs = new List<KeyValuePair<Component, Component>>();
			GameObject root = CopyTree(srcGo, map, pairs);
			foreach (var p in pairs)
				CopyFields(p.Key, p.Value, map);
			root.name = srcGo.name + "(Clone)";
			Transform rt = root.transform, st = srcGo.transform;
			if (parent != null && keepLocal) rt.SetParent(parent, false);
			else
			{
				rt.position = st.position;
				rt.rotation = st.rotation;
				if (parent != null) rt.SetParent(parent, true);
			}
			if (SceneManagement.SceneManager.s_Built == null) root.Activate();
			return original is Component ? map[original] : root;
		}

		static GameObject CopyTree(GameObject src, Dictionary<Object, Object> map, List<KeyValuePair<Component, Component>> pairs)
		{
			var go = new GameObject(src.name, src.transform.GetType(), src.m_ActiveSelf, true);
			map[src] = go;
			Transform t = go.transform, s = src.transform;
			t.m_LocalPosition = s.m_LocalPosition;
			t.m_LocalRotation = s.m_LocalRotation;
			t.m_LocalScale = s.m_LocalScale;
			map[s] = t;
			pairs.Add(new KeyValuePair<Component, Component>(s, t));
			foreach (Component c in src.m_Components)
			{
				if (c is Transform || c.m_Destroyed) continue;
				Component copy = c.GetType().Assembly == typeof(Object).Assembly
					? (Component)typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(c, null)
					: (Component)UnityHost.New(c.GetType());
				copy.ResetEngineState(go);
				if (copy is Behaviour b) b.m_Enabled = ((Behaviour)c).m_Enabled;
				go.m_Components.Add(copy);
				UnityHost.ComponentAdded(copy);
				map[c] = copy;
				pairs.Add(new KeyValuePair<Component, Component>(c, copy));
			}
			foreach (Transform child in s.m_Children.ToArray())
				CopyTree(child.gameObject, map, pairs).transform.SetParent(t, false);
			return go;
		}

		// Fields declared by the engine's own base classes hold per-instance state and are never copied.
		static readonly HashSet<Type> s_Bases = new HashSet<Type> { typeof(Object), typeof(Component), typeof(Behaviour), typeof(MonoBehaviour), typeof(ScriptableObject), typeof(Transform) };

		static void CopyFields(Object src, Object dst, Dictionary<Object, Object> map)
		{
			bool engine = src.GetType().Assembly == typeof(Object).Assembly;
			for (Type t = src.GetType(); t != null && !s_Bases.Contains(t); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsInitOnly && !engine) continue;
					if (engine || IsSerialized(f)) f.SetValue(dst, CopyValue(f.GetValue(src), map, 0));
				}
		}

		static bool IsSerialized(FieldInfo f)
		{
			if (f.IsNotSerialized || f.IsLiteral) return false;
			if (!f.IsPublic && !f.GetCustomAttributes(true).Any(a => a.GetType().Name == "SerializeField")) return false;
			return IsSerializableType(f.FieldType);
		}

		static bool IsSerializableType(Type t)
		{
			if (t.IsArray) return t.GetArrayRank() == 1 && !t.GetElementType().IsArray && IsSerializableType(t.GetElementType());
			// Unlike Unity, nested containers pass this check, so a List<List<int>> or List<int>[]
			// field counts as serialized and is copied here. Unity's serializer skips nested
			// container types.
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return IsSerializableType(t.GetGenericArguments()[0]);
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
			if (typeof(Delegate).IsAssignableFrom(t) || t.IsAbstract || t.IsInterface) return false;
			return t.Assembly == typeof(Object).Assembly && t.IsValueType || t.IsSerializable && t.Assembly != typeof(object).Assembly;
		}

		static object CopyValue(object v, Dictionary<Object, Object> map, int depth)
		{
			if (v == null || depth > 10) return v;
			if (v is Object o) return map.TryGetValue(o, out Object m) ? m : o;
			if (v is string || v is Delegate) return v;
			Type t = v.GetType();
			if (v is Array a && a.Rank == 1)
			{
				var copy = Array.CreateInstance(t.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) copy.SetValue(CopyValue(a.GetValue(i), map, depth + 1), i);
				return copy;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				var list = (IList)Activator.CreateInstance(t);
				foreach (object e in (IList)v) list.Add(CopyValue(e, map, depth + 1));
				return list;
			}
			if (t.IsClass && t.IsSerializable && t.Assembly != typeof(object).Assembly && !t.IsAbstract)
			{
				object copy = UnityHost.New(t);
				for (Type bt = t; bt != null && bt != typeof(object); bt = bt.BaseType)
					foreach (FieldInfo f in bt.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (!f.IsInitOnly && IsSerialized(f)) f.SetValue(copy, CopyValue(f.GetValue(v), map, depth + 1));
				return copy;
			}
			return v;
		}
	}
}
