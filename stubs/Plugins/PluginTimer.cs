// Stands in for the native plug-ins' own threads: answers they send back to Unity later, as UnitySendMessage would (unscaled time, so they come while the game is paused).
using UnityEngine;

static class PluginTimer
{
	public static void SendLater(float seconds, string target, string method, string arg)
	{
		Runtime.After(seconds, () =>
		{
			GameObject go = GameObject.Find(target);
			if (go == null) Debug.Log("Plugin: no object \"" + target + "\" for " + method + "(\"" + arg + "\")");
			else go.SendMessage(method, arg);
		});
	}
}
