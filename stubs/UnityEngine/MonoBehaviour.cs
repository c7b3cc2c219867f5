// Stand-in for Unity's MonoBehaviour: coroutines, Invoke and the message flags the runtime keeps.
using System;
using System.Collections;
using System.Reflection;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started, onEnabled;

		public Coroutine StartCoroutine(IEnumerator routine) { return Runtime.StartCoroutine(this, routine, null); }
		public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
		public Coroutine StartCoroutine(string methodName, object value)
		{
			MethodInfo m = Messages.Find(GetType(), methodName, value == null ? 0 : 1);
			if (m == null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
			var routine = (IEnumerator)m.Invoke(this, value == null ? null : new[] { value });
			return Runtime.StartCoroutine(this, routine, methodName);
		}
		public void StopCoroutine(IEnumerator routine) { Runtime.StopCoroutines(this, c => c.routine == routine); }
		public void StopCoroutine(string methodName) { Runtime.StopCoroutines(this, c => c.method == methodName); }
		public void StopCoroutine(Coroutine routine) { Runtime.StopCoroutines(this, c => c == routine); }

		public void Invoke(string methodName, float time) { Runtime.AddInvoke(this, methodName, time); }
		public void CancelInvoke() { Runtime.CancelInvoke(this, null); }
		public void CancelInvoke(string methodName) { Runtime.CancelInvoke(this, methodName); }

		public static void print(object message) { Debug.Log(message); }
	}

	public class YieldInstruction { }
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal string method;
		internal readonly System.Collections.Generic.Stack<IEnumerator> stack = new System.Collections.Generic.Stack<IEnumerator>();
		internal float waitUntil = -1f;
		internal Func<bool> waitFor;
		internal bool done;
	}

	public class AsyncOperation : YieldInstruction
	{
		internal float progress0;
		internal bool done0;
		public bool isDone { get { return done0; } }
		public float progress { get { return progress0; } }
		public bool allowSceneActivation = true;
	}

	// Finds and calls message methods by name, private ones included, the most-derived one winning.
	static class Messages
	{
		static readonly System.Collections.Generic.Dictionary<(Type, string, int), MethodInfo> cache = new System.Collections.Generic.Dictionary<(Type, string, int), MethodInfo>();

		public static MethodInfo Find(Type type, string name, int args)
		{
			var key = (type, name, args);
			if (cache.TryGetValue(key, out MethodInfo found)) return found;
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters().Length == args) { found = m; break; }
				if (found != null) break;
			}
			if (found == null && args == 1) found = Find(type, name, 0);
			cache[key] = found;
			return found;
		}

		public static bool Call(MonoBehaviour mb, string name, object arg = null, bool withArg = false)
		{
			MethodInfo m = Find(mb.GetType(), name, withArg ? 1 : 0);
			if (m == null) return false;
			object[] args = m.GetParameters().Length == 1 ? new[] { arg } : null;
			object r;
			try { r = m.Invoke(m.IsStatic ? null : mb, args); }
			catch (TargetInvocationException e) { Debug.LogError("Exception: " + e.InnerException); return true; }
			if (r is IEnumerator routine) Runtime.StartCoroutine(mb, routine, name);
			return true;
		}
	}
}
