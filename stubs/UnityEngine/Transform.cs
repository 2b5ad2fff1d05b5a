// Plain stand-in of the Unity engine's types for running the game's code on .NET: Transform (hierarchy, local and world position, rotation, scale).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		internal Transform m_Parent;
		internal readonly List<Transform> m_Children = new List<Transform>();
		Vector3 m_LocalPosition = Vector3.zero;
		Quaternion m_LocalRotation = Quaternion.identity;
		Vector3 m_LocalScale = Vector3.one;

		internal Transform()
		{
		}

		public Transform parent
		{
			get { return m_Parent; }
			set { SetParent(value, true); }
		}

		public void SetParent(Transform p)
		{
			SetParent(p, true);
		}

		public void SetParent(Transform p, bool worldPositionStays)
		{
			if (IsNull(p)) p = null;
			if (ReferenceEquals(p, m_Parent)) return;
			Vector3 worldPosition = position;
			Quaternion worldRotation = rotation;
			Vector3 worldScale = lossyScale;
			if ((object)m_Parent != null) m_Parent.m_Children.Remove(this);
			m_Parent = p;
			if ((object)p != null) p.m_Children.Add(this);
			if (worldPositionStays)
			{
				position = worldPosition;
				rotation = worldRotation;
				Vector3 ps = (object)p == null ? Vector3.one : p.lossyScale;
				m_LocalScale = new Vector3(Div(worldScale.x, ps.x), Div(worldScale.y, ps.y), Div(worldScale.z, ps.z));
			}
			World.RefreshTree(m_GameObject);
		}

		static float Div(float a, float b)
		{
			return b == 0f ? 0f : a / b;
		}

		public int childCount
		{
			get { return m_Children.Count; }
		}

		public Transform GetChild(int index)
		{
			return m_Children[index];
		}

		// Direct children by name, "a/b" going down; inactive children included, as in Unity.
		public Transform Find(string n)
		{
			Transform t = this;
			foreach (string part in n.Split('/'))
			{
				Transform found = null;
				foreach (Transform child in t.m_Children)
				{
					if (child.m_GameObject.name == part) { found = child; break; }
				}
				if ((object)found == null) return null;
				t = found;
			}
			return t;
		}

		public IEnumerator GetEnumerator()
		{
			return m_Children.ToArray().GetEnumerator();
		}

		public Vector3 localPosition
		{
			get { return m_LocalPosition; }
			set { m_LocalPosition = value; }
		}

		public Quaternion localRotation
		{
			get { return m_LocalRotation; }
			set { m_LocalRotation = value; }
		}

		public Vector3 localScale
		{
			get { return m_LocalScale; }
			set { m_LocalScale = value; }
		}

		/// <summary>
		/// Internal in this stub, whereas Unity's Transform.lossyScale is a public read-only
		/// property.
		/// </summary>
		internal Vector3 lossyScale
		{
			get
			{
				Vector3 s = m_LocalScale;
				return (object)m_Parent == null ? s : Vector3.Scale(m_Parent.lossyScale, s);
			}
		}

		public Vector3 position
		{
			get { return (object)m_Parent == null ? m_LocalPosition : m_Parent.TransformPoint(m_LocalPosition); }
			set { m_LocalPosition = (object)m_Parent == null ? value : m_Parent.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return (object)m_Parent == null ? m_LocalRotation : Quaternion.Mul(m_Parent.rotation, m_LocalRotation); }
			set { m_LocalRotation = (object)m_Parent == null ? value : Quaternion.Mul(Quaternion.Inverse(m_Parent.rotation), value); }
		}

		public Vector3 up
		{
			get { return Quaternion.Rotate(rotation, Vector3.up); }
		}

		public Vector3 forward
		{
			get { return Quaternion.Rotate(rotation, Vector3.forward); }
		}

		public Vector3 right
		{
			get { return Quaternion.Rotate(rotation, Vector3.right); }
		}

		public Vector3 TransformPoint(Vector3 p)
		{
			Vector3 inParent = Quaternion.Rotate(m_LocalRotation, Vector3.Scale(m_LocalScale, p)) + m_LocalPosition;
			return (object)m_Parent == null ? inParent : m_Parent.TransformPoint(inParent);
		}

		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 inParent = (object)m_Parent == null ? p : m_Parent.InverseTransformPoint(p);
			Vector3 v = Quaternion.Rotate(Quaternion.Inverse(m_LocalRotation), inParent - m_LocalPosition);
			return new Vector3(Div(v.x, m_LocalScale.x), Div(v.y, m_LocalScale.y), Div(v.z, m_LocalScale.z));
		}

		public void LookAt(Transform target)
		{
			rotation = Quaternion.LookRotation(target.position - position, Vector3.up);
		}

		public void RotateAround(Vector3 point, Vector3 axis, float angle)
		{
			Quaternion q = Quaternion.AngleAxis(angle, axis);
			position = point + Quaternion.Rotate(q, position - point);
			rotation = Quaternion.Mul(q, rotation);
		}
	}
}
