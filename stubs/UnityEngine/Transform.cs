// Stand-in for Unity's Transform: the hierarchy with local and world position, rotation and scale.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		Transform parent0;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		internal void SetParentRaw(Transform p)
		{
			if (parent0 != null) parent0.children.Remove(this);
			else if (go != null) Runtime.RemoveRoot(go);
			parent0 = p;
			if (p != null) p.children.Add(this);
			else if (go != null) Runtime.AddRoot(go);
		}

		public Transform parent
		{
			get { return parent0; }
			set
			{
				if (value == parent0) return;
				Vector3 p = position; Quaternion r = rotation;
				bool was = go.activeInHierarchy;
				SetParentRaw(value);
				position = p; rotation = r;
				bool now = go.activeInHierarchy;
				if (now && !was) Runtime.Activate(go); else if (was && !now) Runtime.Deactivate(go);
			}
		}
		public void SetParent(Transform p) { parent = p; }
		public Transform root { get { Transform t = this; while (t.parent0 != null) t = t.parent0; return t; } }
		public int childCount { get { return children.Count; } }
		public Transform GetChild(int i) { return children[i]; }
		/// <summary>
		/// Walks a copy of the children, so reparenting inside a foreach skips none; Unity's
		/// enumerator reads the children by index as it goes.
		/// </summary>
		public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }
		public Transform Find(string n)
		{
			Transform t = this;
			foreach (string part in n.Split('/'))
			{
				Transform found = null;
				foreach (Transform c in t.children) if (c.name == part) { found = c; break; }
				if (found == null) return null;
				t = found;
			}
			return t;
		}
		public Transform FindChild(string n) { return Find(n); }

		Vector3 Scale(Vector3 a, Vector3 b) { return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z); }
		/// <summary>
		/// Multiplies the scales per axis and ignores any rotation between parent and child; Unity
		/// derives lossyScale from the world matrix, so the two differ under a rotated, unevenly
		/// scaled parent.
		/// </summary>
		public Vector3 lossyScale { get { return parent0 == null ? localScale : Scale(parent0.lossyScale, localScale); } }

		public Vector3 TransformPoint(Vector3 p) { return parent0 == null ? Local(p) : parent0.TransformPoint(Local(p)); }
		Vector3 Local(Vector3 p) { return localPosition + localRotation * Scale(localScale, p); }
		public Vector3 InverseTransformPoint(Vector3 p)
		{
			if (parent0 != null) p = parent0.InverseTransformPoint(p);
			Vector3 v = Quaternion.Inverse(localRotation) * (p - localPosition);
			return new Vector3(Div(v.x, localScale.x), Div(v.y, localScale.y), Div(v.z, localScale.z));
		}
		static float Div(float a, float b) { return b == 0f ? 0f : a / b; }
		public Vector3 TransformDirection(Vector3 d) { return rotation * d; }
		public Vector3 InverseTransformDirection(Vector3 d) { return Quaternion.Inverse(rotation) * d; }

		public Vector3 position
		{
			get { return parent0 == null ? localPosition : parent0.TransformPoint(localPosition); }
			set { localPosition = parent0 == null ? value : parent0.InverseTransformPoint(value); }
		}
		public Quaternion rotation
		{
			get { return parent0 == null ? localRotation : parent0.rotation * localRotation; }
			set { localRotation = parent0 == null ? value : Quaternion.Inverse(parent0.rotation) * value; }
		}
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }
		public Vector3 forward { get { return rotation * Vector3.forward; } set { rotation = Quaternion.LookRotation(value); } }
		public Vector3 right { get { return rotation * Vector3.right; } set { rotation = FromTo(Vector3.right, value); } }
		public Vector3 up { get { return rotation * Vector3.up; } set { rotation = FromTo(Vector3.up, value); } }

		static Quaternion FromTo(Vector3 from, Vector3 to)
		{
			Vector3 axis = Vector3.Cross(from, to);
			float angle = Vector3.Angle(from, to);
			if (axis.sqrMagnitude < 1e-12f) axis = Mathf.Abs(from.x) < 0.9f ? Vector3.Cross(from, Vector3.right) : Vector3.Cross(from, Vector3.up);
			return Quaternion.AngleAxis(angle, axis.normalized);
		}

		public void LookAt(Transform target) { LookAt(target.position); }
		public void LookAt(Vector3 worldPosition)
		{
			Vector3 d = worldPosition - position;
			if (d.sqrMagnitude > 0f) rotation = Quaternion.LookRotation(d);
		}
		public void Rotate(float x, float y, float z) { Rotate(x, y, z, Space.Self); }
		public void Rotate(float x, float y, float z, Space relativeTo)
		{
			Quaternion q = Quaternion.Euler(x, y, z);
			if (relativeTo == Space.Self) localRotation = localRotation * q;
			else rotation = q * rotation;
		}
		public void Rotate(Vector3 e) { Rotate(e.x, e.y, e.z, Space.Self); }
		public void Rotate(Vector3 e, Space relativeTo) { Rotate(e.x, e.y, e.z, relativeTo); }
		public void Translate(float x, float y, float z) { Translate(new Vector3(x, y, z), Space.Self); }
		public void Translate(float x, float y, float z, Space relativeTo) { Translate(new Vector3(x, y, z), relativeTo); }
		public void Translate(Vector3 v) { Translate(v, Space.Self); }
		public void Translate(Vector3 v, Space relativeTo) { position += relativeTo == Space.Self ? TransformDirection(v) : v; }
	}
}
