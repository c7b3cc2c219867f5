// The player loop of the engine stand-in: the live objects, Awake/OnEnable/Start/Update/LateUpdate messages, coroutines, Invoke, destroys and scene switches, a fixed 1/60 s a frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public static class Runtime
	{
		static readonly List<GameObject> roots = new List<GameObject>();
		internal static readonly List<Object> destroyQueue = new List<Object>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		class Timer { public float at; public Action act; public MonoBehaviour owner; public string method; public bool unscaled; }
		static readonly List<Timer> timers = new List<Timer>();
		internal static int suspend;

		/// The player's hook that fills a scene: called with the scene's build index after the old one is gone.
		public static Action<int> sceneBuilder;
		/// Called after each frame (the player's plug-in stand-ins use it to deliver their answers).
		public static event Action frameEnd;

		internal static void AddRoot(GameObject go) { if (!go.isAsset && !roots.Contains(go)) roots.Add(go); }
		internal static void RemoveRoot(GameObject go) { roots.Remove(go); }
		public static IEnumerable<GameObject> AllObjects()
		{
			var all = new List<GameObject>();
			foreach (GameObject r in roots.ToArray()) Walk(r.transform, all);
			return all;
		}
		static void Walk(Transform t, List<GameObject> all)
		{
			if (t.gameObject.destroyed) return;
			all.Add(t.gameObject);
			foreach (Transform c in t.children.ToArray()) Walk(c, all);
		}

		/// Builds objects without messages (a scene or prefab being filled); End sends Awake/OnEnable to what is active.
		public static void BeginBuild() { suspend++; }
		public static void EndBuild(IEnumerable<GameObject> built)
		{
			suspend--;
			foreach (GameObject go in built.ToArray()) if (go.transform.parent == null) Activate(go);
		}
		/// Marks a prefab's root as an asset: it is never active and gets no messages.
		public static void MarkAsset(GameObject go) { go.isAsset = true; roots.Remove(go); }

		static List<MonoBehaviour> Behaviours(GameObject go, bool activeOnly)
		{
			var list = new List<MonoBehaviour>();
			Gather(go.transform, list, activeOnly);
			return list;
		}
		static void Gather(Transform t, List<MonoBehaviour> list, bool activeOnly)
		{
			if (activeOnly && !t.gameObject.activeSelf0) return;
			foreach (Component c in t.gameObject.components) if (c is MonoBehaviour mb && !mb.destroyed) list.Add(mb);
			foreach (Transform ch in t.children.ToArray()) Gather(ch, list, activeOnly);
		}

		internal static void Activate(GameObject go)
		{
			if (suspend > 0 || !go.activeInHierarchy) return;
			foreach (MonoBehaviour mb in Behaviours(go, true)) if (mb.gameObject.activeInHierarchy) ActivateComponent(mb);
		}
		internal static void ActivateComponent(Component c)
		{
			if (suspend > 0 || !(c is MonoBehaviour mb) || mb.destroyed) return;
			if (!mb.awoken) { mb.awoken = true; Messages.Call(mb, "Awake"); }
			if (mb.enabled0 && !mb.onEnabled && !mb.destroyed && mb.gameObject.activeInHierarchy) Enable(mb);
		}
		internal static void Enable(MonoBehaviour mb) { if (!mb.onEnabled) { mb.onEnabled = true; Messages.Call(mb, "OnEnable"); } }
		internal static void Disable(MonoBehaviour mb) { if (mb.onEnabled) { mb.onEnabled = false; Messages.Call(mb, "OnDisable"); } }
		internal static void Deactivate(GameObject go)
		{
			foreach (MonoBehaviour mb in Behaviours(go, false))
			{
				if (mb.gameObject.activeInHierarchy) continue;
				StopCoroutines(mb, c => true);
				Disable(mb);
			}
		}

		internal static void DestroyNow(Object obj)
		{
			if (!obj) return;
			if (obj is GameObject go)
			{
				foreach (Transform c in go.transform.children.ToArray()) DestroyNow(c.gameObject);
				foreach (Component c in go.components.ToArray()) if (!(c is Transform)) DestroyNow(c);
				go.transform.destroyed = true;
				go.destroyed = true;
				if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
				roots.Remove(go);
			}
			else if (obj is Component c)
			{
				if (c is Transform && !c.gameObject.destroyed) { DestroyNow(c.gameObject); return; }
				if (c is MonoBehaviour mb)
				{
					StopCoroutines(mb, x => true);
					CancelInvoke(mb, null);
					Disable(mb);
					if (mb.awoken) Messages.Call(mb, "OnDestroy");
				}
				c.destroyed = true;
				c.gameObject.components.Remove(c);
			}
			else obj.destroyed = true;
		}

		// ---- coroutines and timers
		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string method)
		{
			var co = new Coroutine { owner = owner, routine = routine, method = method };
			co.stack.Push(routine);
			if (!owner.gameObject.activeInHierarchy) { Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!"); return co; }
			coroutines.Add(co);
			Step(co);
			return co;
		}
		internal static void StopCoroutines(MonoBehaviour owner, Func<Coroutine, bool> which)
		{
			foreach (Coroutine c in coroutines.ToArray()) if (c.owner == (object)owner && which(c)) { c.done = true; coroutines.Remove(c); }
		}
		static void Step(Coroutine co)
		{
			while (!co.done)
			{
				if (co.stack.Count == 0) { co.done = true; coroutines.Remove(co); return; }
				IEnumerator top = co.stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e) { Debug.LogError("Exception: " + e); co.done = true; coroutines.Remove(co); return; }
				if (co.done) return;
				if (!more) { co.stack.Pop(); continue; }
				object y = top.Current;
				if (y is WaitForSeconds w) co.waitUntil = Time.time + w.seconds;
				else if (y is Coroutine other) co.waitFor = () => other.done;
				else if (y is AsyncOperation op) co.waitFor = () => op.isDone;
				else if (y is IEnumerator nested) { co.stack.Push(nested); continue; }
				return;
			}
		}
		static void ResumeCoroutines()
		{
			foreach (Coroutine co in coroutines.ToArray())
			{
				if (co.done || !co.owner || !co.owner.gameObject.activeInHierarchy) continue;
				if (co.waitUntil >= 0f) { if (Time.time < co.waitUntil) continue; co.waitUntil = -1f; }
				if (co.waitFor != null) { if (!co.waitFor()) continue; co.waitFor = null; }
				Step(co);
			}
		}

		internal static void AddInvoke(MonoBehaviour owner, string method, float delay)
		{
			timers.Add(new Timer { at = Time.time + delay, owner = owner, method = method });
		}
		internal static void AddTimer(float delay, Action act, bool unscaled)
		{
			timers.Add(new Timer { at = (unscaled ? Time.realtimeSinceStartup : Time.time) + delay, act = act, unscaled = unscaled });
		}
		/// Runs an action after so many seconds of game time (the plug-in stand-ins answer this way).
		public static void After(float seconds, Action act) { AddTimer(seconds, act, true); }
		internal static void CancelInvoke(MonoBehaviour owner, string method)
		{
			timers.RemoveAll(t => t.owner == (object)owner && (method == null || t.method == method));
		}
		static void RunTimers()
		{
			foreach (Timer t in timers.ToArray())
			{
				if (t.at > (t.unscaled ? Time.realtimeSinceStartup : Time.time)) continue;
				timers.Remove(t);
				if (t.act != null) { t.act(); continue; }
				if (!t.owner) { timers.Remove(t); continue; }
				Messages.Call(t.owner, t.method);
			}
		}

		// ---- the frame
		static void Each(string message, Func<MonoBehaviour, bool> filter = null)
		{
			foreach (GameObject r in roots.ToArray())
				foreach (MonoBehaviour mb in Behaviours(r, true))
				{
					if (mb.destroyed || !mb.enabled0 || !mb.gameObject.activeInHierarchy || !mb.awoken) continue;
					if (filter != null && !filter(mb)) continue;
					Messages.Call(mb, message);
				}
		}

		/// Runs one frame: Start for new behaviours, FixedUpdate, Update, coroutines, Invoke, LateUpdate, destroys, then a pending scene switch.
		public static void Frame()
		{
			Each("Start", mb => { if (mb.started) return false; mb.started = true; return true; });
			// FixedUpdate runs exactly once a frame here, just before Update, unlike Unity, which
			// calls it zero or more times a frame on its own fixed time step.
			Each("FixedUpdate", mb => mb.started);
			Each("Update", mb => mb.started);
			RunTimers();
			ResumeCoroutines();
			Each("LateUpdate", mb => mb.started);
			while (destroyQueue.Count > 0)
			{
				Object[] q = destroyQueue.ToArray();
				destroyQueue.Clear();
				foreach (Object o in q) DestroyNow(o);
			}
			Input.NextFrame();
			frameEnd?.Invoke();
			Time.Advance();
			Application.SwitchIfPending();
		}

		internal static void LoadScene(int index)
		{
			foreach (GameObject r in roots.ToArray()) if (!r.keep) DestroyNow(r);
			timers.RemoveAll(t => t.owner != null && !t.owner);
			sceneBuilder?.Invoke(index);
		}

		/// True once the player has quit: no more frames run and no more commands are read.
		public static bool quitted { get; private set; }

		/// Sends OnApplicationQuit to every behaviour and saves PlayerPrefs, as Unity does on quit, once.
		public static void Quit()
		{
			if (quitted) return;
			quitted = true;
			foreach (GameObject r in roots.ToArray())
				foreach (MonoBehaviour mb in Behaviours(r, false)) Messages.Call(mb, "OnApplicationQuit");
			PlayerPrefs.Save();
		}

		/// Forgets every object, timer and coroutine (a fresh start of the player, for tests).
		public static void Reset()
		{
			foreach (GameObject r in roots.ToArray()) DestroyNow(r);
			roots.Clear(); coroutines.Clear(); timers.Clear(); destroyQueue.Clear();
			suspend = 0;
			quitted = false;
			Time.Reset();
			Input.Reset();
			Resources.Clear();
			Application.Reset();
		}
	}
}
