// Stand-in for Unity's runtime: GameObject, Component, Behaviour and MonoBehaviour (components,
// activation with Awake/OnEnable/OnDisable, coroutines). Messages are dispatched by UnityHost.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> m_Components = new List<Component>();
		internal Transform m_Transform;
		internal bool m_ActiveSelf = true;
		internal bool m_ActiveApplied;	// activation last applied to the components (Awake/OnEnable done)
		internal bool m_Suspended;		// being built by Instantiate: no messages until Activate
		internal SceneManagement.SceneData m_Scene;	// meaningful on root objects

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, typeof(Transform), true, false) { }

		internal GameObject(string name, Type transformType, bool active, bool suspended)
		{
			this.name = name;
			m_ActiveSelf = active;
			m_Suspended = suspended || SceneManagement.SceneManager.s_Built != null;
			SceneManagement.SceneManager.s_Built?.Add(this);
			m_Transform = (Transform)UnityHost.New(transformType);
			m_Transform.ResetEngineState(this);
			m_Components.Add(m_Transform);
			m_Scene = UnityHost.SceneForNewObjects;
			m_ActiveApplied = activeInHierarchy;
			UnityHost.GameObjectCreated(this);
		}

		public Transform transform { get { return m_Transform; } }
		public bool activeSelf { get { return m_ActiveSelf; } }
		public bool activeInHierarchy
		{
			get
			{
				if (!m_ActiveSelf || m_Suspended || m_Destroyed) return false;
				Transform p = m_Transform.m_Parent;
				return p == null || p.gameObject.activeInHierarchy;
			}
		}
		internal SceneManagement.SceneData sceneData { get { return m_Transform.root.gameObject.m_Scene; } }

		public void SetActive(bool value)
		{
			if (m_ActiveSelf == value) return;
			m_ActiveSelf = value;
			UnityHost.ApplyActivation(this);
		}

		internal void Activate()
		{
			foreach (Transform t in GetComponentsInChildren<Transform>(true)) t.gameObject.m_Suspended = false;
			UnityHost.ApplyActivation(this);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type componentType)
		{
			if (componentType == null || !typeof(Component).IsAssignableFrom(componentType) || componentType.IsAbstract)
			{
				Debug.LogError("AddComponent: '" + componentType + "' is not a component type that can be added.");
				return null;
			}
			if (typeof(Transform).IsAssignableFrom(componentType))
			{
				if (componentType != m_Transform.GetType() && componentType.IsSubclassOf(m_Transform.GetType())) m_Transform.ReplaceWith(componentType);
				return m_Transform;
			}
			foreach (object attr in componentType.GetCustomAttributes(true).Where(a => a.GetType().Name == "RequireComponent"))
				foreach (Type required in RequiredTypes(attr))
					if (GetComponent(required) == null) AddComponent(required);
			var c = (Component)UnityHost.New(componentType);
			c.ResetEngineState(this);
			m_Components.Add(c);
			UnityHost.ComponentAdded(c);
			if (m_ActiveApplied) UnityHost.WakeComponent(c);
			return c;
		}

		static IEnumerable<Type> RequiredTypes(object attr)
		{
			const BindingFlags all = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
			foreach (FieldInfo f in attr.GetType().GetFields(all))
				if (f.FieldType == typeof(Type) && f.GetValue(attr) is Type t) yield return t;
			foreach (PropertyInfo p in attr.GetType().GetProperties(all))
				if (p.PropertyType == typeof(Type) && p.GetIndexParameters().Length == 0 && p.GetValue(attr) is Type t) yield return t;
		}

		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		public Component GetComponent(Type type) { return m_Components.FirstOrDefault(c => type.IsInstanceOfType(c) && !c.m_Destroyed); }
		public T GetComponentInChildren<T>(bool includeInactive = false) { return GetComponentsInChildren<T>(includeInactive).FirstOrDefault(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			var found = new List<T>();
			m_Transform.CollectInChildren(includeInactive, found);
			return found.ToArray();
		}

		// Calls the named method on every script of this object (not when it is inactive).
		public void SendMessage(string methodName, object value = null)
		{
			if (!activeInHierarchy) return;
			bool received = false;
			foreach (MonoBehaviour mb in m_Components.OfType<MonoBehaviour>().ToArray())
			{
				MethodInfo m = null;
				for (Type t = mb.GetType(); t != null && t != typeof(MonoBehaviour) && m == null; t = t.BaseType)
					m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).FirstOrDefault(x => x.Name == methodName
						&& (x.GetParameters().Length == 0 || x.GetParameters().Length == 1 && (value == null ? !x.GetParameters()[0].ParameterType.IsValueType : x.GetParameters()[0].ParameterType.IsInstanceOfType(value))));
				if (m == null || mb.m_Destroyed) continue;
				received = true;
				try { m.Invoke(mb, m.GetParameters().Length == 0 ? null : new[] { value }); }
				catch (TargetInvocationException e) { UnityHost.ReportException(e.InnerException); }
			}
			if (!received) Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		// Finds an active GameObject by name, or by a path like "Parent/Child".
		public static GameObject Find(string name)
		{
			string[] parts = name.Trim('/').Split('/');
			foreach (GameObject go in UnityHost.AllGameObjects())
			{
				if (!go.activeInHierarchy || go.name != parts[parts.Length - 1]) continue;
				Transform t = go.transform;
				int i = parts.Length - 1;
				while (i > 0 && t.parent != null && t.parent.name == parts[i - 1]) { t = t.parent; i--; }
				if (i == 0 && (!name.StartsWith("/") || t.parent == null)) return go;
			}
			return null;
		}
	}

	public class Component : Object
	{
		internal GameObject m_GameObject;

		public GameObject gameObject { get { return m_GameObject; } }
		public Transform transform { get { return m_GameObject?.m_Transform; } }

		internal override string GetNameInternal() { return m_GameObject != null ? m_GameObject.name : base.GetNameInternal(); }
		internal override void SetNameInternal(string value) { if (m_GameObject != null) m_GameObject.name = value; else base.SetNameInternal(value); }

		internal virtual void ResetEngineState(GameObject go)
		{
			m_GameObject = go;
			m_Destroyed = m_DestroyPending = false;
			NewInstanceID();
		}

		public void SendMessage(string methodName, object value = null) { m_GameObject.SendMessage(methodName, value); }
		public T GetComponent<T>() { return m_GameObject.GetComponent<T>(); }
		public T GetComponentInChildren<T>(bool includeInactive = false) { return m_GameObject.GetComponentInChildren<T>(includeInactive); }
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return m_GameObject.GetComponentsInChildren<T>(includeInactive); }
	}

	/// <summary>
	/// Unity's Behaviour has a public enabled property to get and set. Here m_Enabled has no public
	/// property, so isActiveAndEnabled reads a flag that scripts cannot change.
	/// </summary>
	public class Behaviour : Component
	{
		internal bool m_Enabled = true;

		public bool isActiveAndEnabled { get { return m_Enabled && m_GameObject != null && m_GameObject.activeInHierarchy; } }
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool m_Awoken;
		internal bool m_Started;

		internal override void ResetEngineState(GameObject go)
		{
			base.ResetEngineState(go);
			m_Awoken = m_Started = false;
		}

		/// <summary>
		/// Only the IEnumerator form exists here, while Unity can also start a coroutine by method
		/// name. This MonoBehaviour also has no StopCoroutine or StopAllCoroutines, which Unity
		/// provides.
		/// </summary>
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (routine == null) throw new NullReferenceException("routine is null");
			if (m_GameObject == null || !m_GameObject.activeInHierarchy || m_Destroyed)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
				return null;
			}
			return Coroutine.Start(this, routine);
		}

	}
}
