// Stands in for the native plug-ins' own threads: answers they send back to Unity later, as UnitySendMessage would.
using System.Collections.Generic;
using UnityEngine;

// Hidden helper on a DontDestroyOnLoad object; counts unscaled time, so answers still come while the game is paused.
internal class PluginTimer : MonoBehaviour
{
	class Pending { public float left; public string target, method, arg; }

	static PluginTimer instance;
	readonly List<Pending> pending = new List<Pending>();

	public static void SendLater(float seconds, string target, string method, string arg)
	{
		if (instance == null)
		{
			GameObject go = new GameObject("PluginStandIn");
			Object.DontDestroyOnLoad(go);
			instance = go.AddComponent<PluginTimer>();
		}
		instance.pending.Add(new Pending { left = seconds, target = target, method = method, arg = arg });
	}

	void Update()
	{
		if (pending.Count == 0) return;
		float dt = Time.unscaledDeltaTime;
		List<Pending> due = new List<Pending>();
		foreach (Pending p in pending)
		{
			p.left -= dt;
			if (p.left <= 0f) due.Add(p);
		}
		foreach (Pending p in due)
		{
			pending.Remove(p);
			GameObject go = string.IsNullOrEmpty(p.target) ? null : GameObject.Find(p.target);
			if (go == null)
				Debug.Log("Plugin: no object \"" + p.target + "\" for " + p.method + "(\"" + p.arg + "\")");
			else
				go.SendMessage(p.method, p.arg);
		}
	}
}
