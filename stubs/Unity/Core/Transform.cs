// Stand-in for Unity's runtime: Transform (hierarchy, local/world position, rotation, scale) and the
// base of RectTransform (its UI members live in stubs/Unity/Types).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		internal Vector3 m_LocalPosition = new Vector3(0f, 0f, 0f);
		internal Quaternion m_LocalRotation = new Quaternion(0f, 0f, 0f, 1f);
		internal Vector3 m_LocalScale = new Vector3(1f, 1f, 1f);
		internal Transform m_Parent;
		internal readonly List<Transform> m_Children = new List<Transform>();

		public Transform parent
		{
			get { return m_Parent; }
			set { SetParent(value, true); }
		}
		public Transform root { get { Transform t = this; while (t.m_Parent != null) t = t.m_Parent; return t; } }
		public int childCount { get { return m_Children.Count; } }
		/// <summary>
		/// An index out of range throws the list's ArgumentOutOfRangeException here, where Unity
		/// throws a UnityException about the child being out of bounds.
		/// </summary>
		public Transform GetChild(int index) { return m_Children[index]; }
		public IEnumerator GetEnumerator() { return m_Children.ToList().GetEnumerator(); }

		public void SetParent(Transform p, bool worldPositionStays)
		{
			if (p == m_Parent) return;
			for (Transform t = p; t != null; t = t.m_Parent)
				if (t == this) { Debug.LogError("SetParent: a transform cannot be parented to itself or a child."); return; }
			Vector3 pos = position, scale = lossyScale;
			Quaternion rot = rotation;
			if (m_Parent != null)
			{
				gameObject.m_Scene = gameObject.sceneData;
				m_Parent.m_Children.Remove(this);
			}
			m_Parent = p;
			if (p != null) p.m_Children.Add(this);
			if (worldPositionStays)
			{
				position = pos;
				rotation = rot;
				Vector3 ps = p != null ? p.lossyScale : new Vector3(1f, 1f, 1f);
				m_LocalScale = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
			}
			UnityHost.ApplyActivation(gameObject);
		}
		static float Div(float a, float b) { return b == 0f ? 0f : a / b; }
		static Quaternion Normalize(Quaternion q)
		{
			float m = (float)Math.Sqrt(q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w);
			return m < 1e-6f ? Quaternion.identity : new Quaternion(q.x / m, q.y / m, q.z / m, q.w / m);
		}

		public Vector3 localPosition { get { return m_LocalPosition; } set { m_LocalPosition = value; } }
		public Vector3 localScale { get { return m_LocalScale; } set { m_LocalScale = value; } }
		public Vector3 localEulerAngles { get { return m_LocalRotation.eulerAngles; } set { m_LocalRotation = Quaternion.Euler(value); } }

		public Vector3 position
		{
			get { return m_Parent == null ? m_LocalPosition : m_Parent.TransformPoint(m_LocalPosition); }
			set { m_LocalPosition = m_Parent == null ? value : m_Parent.InverseTransformPoint(value); }
		}
		public Quaternion rotation
		{
			get { return m_Parent == null ? m_LocalRotation : (m_Parent.rotation * m_LocalRotation); }
			set { m_LocalRotation = Normalize(m_Parent == null ? value : (Quaternion.Inverse(m_Parent.rotation) * value)); }
		}
		public Vector3 lossyScale
		{
			get
			{
				Vector3 s = m_LocalScale;
				// This is a plain per-axis product of the local scales that ignores parent
				// rotation, where Unity's lossyScale accounts for rotated parents.
				return m_Parent == null ? s : Vector3.Scale(m_Parent.lossyScale, s);
			}
		}
		public Vector3 right { get { return (rotation * new Vector3(1f, 0f, 0f)); } }
		public Vector3 up { get { return (rotation * new Vector3(0f, 1f, 0f)); } }

		public Vector3 TransformPoint(Vector3 p)
		{
			Vector3 r = (m_LocalRotation * Vector3.Scale(m_LocalScale, p));
			r = new Vector3(r.x + m_LocalPosition.x, r.y + m_LocalPosition.y, r.z + m_LocalPosition.z);
			return m_Parent == null ? r : m_Parent.TransformPoint(r);
		}
		public Vector3 InverseTransformPoint(Vector3 p)
		{
			if (m_Parent != null) p = m_Parent.InverseTransformPoint(p);
			Vector3 d = (Quaternion.Inverse(m_LocalRotation) * new Vector3(p.x - m_LocalPosition.x, p.y - m_LocalPosition.y, p.z - m_LocalPosition.z));
			return new Vector3(Div(d.x, m_LocalScale.x), Div(d.y, m_LocalScale.y), Div(d.z, m_LocalScale.z));
		}

		// Depth first, this object first; inactive objects only when asked for.
		internal void CollectInChildren<T>(bool includeInactive, List<T> found)
		{
			if (!includeInactive && !gameObject.activeInHierarchy) return;
			foreach (Component c in gameObject.m_Components)
				if (c is T t && !c.m_Destroyed) found.Add(t);
			foreach (Transform child in m_Children) child.CollectInChildren(includeInactive, found);
		}

		// AddComponent<RectTransform>() swaps the plain Transform for the derived one, keeping its place.
		internal void ReplaceWith(Type type)
		{
			var t = (Transform)UnityHost.New(type);
			t.ResetEngineState(gameObject);
			t.m_LocalPosition = m_LocalPosition;
			t.m_LocalRotation = m_LocalRotation;
			t.m_LocalScale = m_LocalScale;
			t.m_Parent = m_Parent;
			if (m_Parent != null) m_Parent.m_Children[m_Parent.m_Children.IndexOf(this)] = t;
			foreach (Transform child in m_Children) { child.m_Parent = t; t.m_Children.Add(child); }
			m_Children.Clear();
			gameObject.m_Components[0] = t;
			gameObject.m_Transform = t;
			m_Destroyed = true;
		}
	}

	public partial class RectTransform : Transform
	{
	}

}
