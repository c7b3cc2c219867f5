// Stand-in for Unity's Object: Unity's fake null (a destroyed object == null and is false), Instantiate as a deep copy, Destroy at the end of the frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string objName = "";
		internal bool destroyed;

		public virtual string name { get { return objName; } set { objName = value; } }

		public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }
		public static bool operator ==(Object a, Object b)
		{
			bool an = !a, bn = !b;
			if (an || bn) return an && bn;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return o is Object ob ? this == ob : (o == null && !this); }
		public override int GetHashCode() { return base.GetHashCode(); }
		public override string ToString() { return name + " (" + GetType().Name + ")"; }

		public static Object Instantiate(Object original) { return Clone.Copy(original); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			Object o = Clone.Copy(original, position, rotation);
			return o;
		}
		public static T Instantiate<T>(T original) where T : Object { return (T)Clone.Copy(original); }

		public static void Destroy(Object obj) { Destroy(obj, 0f); }
		public static void Destroy(Object obj, float t)
		{
			if (!obj) return;
			if (t <= 0f) Runtime.destroyQueue.Add(obj);
			else Runtime.AddTimer(t, () => { if (obj) Runtime.destroyQueue.Add(obj); }, false);
		}
		public static void DestroyObject(Object obj) { Destroy(obj); }
		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			// This marks the root even when the target is a child. Unity only accepts root objects
			// or components on them, and warns otherwise.
			if (go) go.transform.root.gameObject.keep = true;
		}
		public static T FindObjectOfType<T>() where T : Object
		{
			foreach (GameObject go in Runtime.AllObjects())
				if (go.activeInHierarchy) { T c = go.GetComponent<T>(); if (c) return c; }
			return null;
		}
	}

	// Copies a GameObject tree as Unity's Instantiate does: serialized fields are copied, references inside the tree point at the copies.
	static class Clone
	{
		public static Object Copy(Object original, Vector3? pos = null, Quaternion? rot = null)
		{
			if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject srcGo = original as GameObject ?? (original as Component)?.gameObject;
			if (srcGo == null)
			{
				// Every field is copied here, serialized or not. Unity copies only serialized
				// fields of such an object.
				Object o = (Object)Activator.CreateInstance(original.GetType());
				CopyFields(original, o, new Dictionary<Object, Object>(), true);
				o.name = original.name + "(Clone)";
				return o;
			}
			var map = new Dictionary<Object, Object>();
			Runtime.suspend++;
			GameObject copy = CopyTree(srcGo, null, map);
			foreach (var pair in map)
				if (pair.Key is Component c && !(c is Transform)) CopyFields(c, pair.Value, map, c.GetType().Assembly.GetName().Name != "Assembly-CSharp");
			Runtime.suspend--;
			copy.name = srcGo.name + "(Clone)";
			copy.keep = false;
			if (pos.HasValue) copy.transform.position = pos.Value;
			if (rot.HasValue) copy.transform.rotation = rot.Value;
			Runtime.AddRoot(copy);
			Runtime.Activate(copy);
			return original is GameObject ? copy : map[original];
		}

		static GameObject CopyTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
		{
			var go = new GameObject(src.name, true);
			go.tag = src.tag; go.layer = src.layer; go.activeSelf0 = src.activeSelf;
			map[src] = go;
			Transform t = go.transform, st = src.transform;
			map[st] = t;
			t.SetParentRaw(parent);
			t.localPosition = st.localPosition; t.localRotation = st.localRotation; t.localScale = st.localScale;
			foreach (Component c in src.components)
			{
				if (c is Transform) continue;
				Component nc = go.AddComponentRaw(c.GetType());
				map[c] = nc;
				if (c is Behaviour b) ((Behaviour)nc).enabled0 = b.enabled0;
			}
			foreach (Transform child in st.children.ToArray()) CopyTree(child.gameObject, t, map);
			return go;
		}

		static void CopyFields(object src, object dst, Dictionary<Object, Object> map, bool all)
		{
			for (Type t = src.GetType(); t != null && t != typeof(Component) && t != typeof(Object) && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (!all && !Serialized(f)) continue;
					f.SetValue(dst, CopyValue(f.GetValue(src), map, 0, all));
				}
		}

		internal static bool Serialized(FieldInfo f)
		{
			if (f.IsStatic || f.IsInitOnly || f.IsLiteral || f.IsNotSerialized) return false;
			return f.IsPublic || f.IsDefined(typeof(SerializeField), true);
		}

		static object CopyValue(object v, Dictionary<Object, Object> map, int depth, bool all)
		{
			if (v == null || depth > 8 || v is Delegate) return v is Delegate ? null : v;
			if (v is Object o) { return map.TryGetValue(o, out Object n) ? n : o; }
			Type t = v.GetType();
			if (v is Array a)
			{
				Array na = Array.CreateInstance(t.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) na.SetValue(CopyValue(a.GetValue(i), map, depth + 1, all), i);
				return na;
			}
			if (v is IList l && t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList nl = (IList)Activator.CreateInstance(t);
				foreach (object e in l) nl.Add(CopyValue(e, map, depth + 1, all));
				return nl;
			}
			if (!all && t.IsClass && t != typeof(string) && t.IsSerializable && !(v is Delegate) && t.GetConstructor(Type.EmptyTypes) != null)
			{
				object n = Activator.CreateInstance(t);
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
					if (Serialized(f)) f.SetValue(n, CopyValue(f.GetValue(v), map, depth + 1, all));
				return n;
			}
			return v;
		}
	}
}
