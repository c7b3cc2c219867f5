// Stand-in for Unity's Application: scenes by build index or name, switched at the end of the frame.
using System;

namespace UnityEngine
{
	public static class Application
	{
		/// The scenes in build order (set by the player from data/).
		public static string[] scenes = new string[0];
		public static int targetFrameRate = 60;
		public static int loadedLevel { get; private set; } = -1;
		public static string loadedLevelName { get { return loadedLevel >= 0 && loadedLevel < scenes.Length ? scenes[loadedLevel] : ""; } }
		public static bool isEditor { get { return false; } }
		public static bool isPlaying { get { return true; } }

		static int pending = -1;
		static AsyncOperation pendingOp;

		public static void LoadLevel(int index)
		{
			if (index < 0 || index >= scenes.Length) { Debug.LogError("Level " + index + " couldn't be loaded"); return; }
			pending = index;
		}
		public static void LoadLevel(string name) { LoadLevel(Array.IndexOf(scenes, name)); }
		/// <summary>
		/// Uses fixed timing: progress reaches 0.9 after 0.5 s and the switch comes 0.5 s later. In
		/// Unity the timing follows the actual load.
		/// </summary>
		public static AsyncOperation LoadLevelAsync(int index)
		{
			var op = new AsyncOperation();
			pendingOp = op;
			Runtime.After(0.5f, () => { if (pendingOp == op) { op.progress0 = 0.9f; Runtime.After(0.5f, () => { if (pendingOp == op) { op.progress0 = 1f; LoadLevel(index); } }); } });
			return op;
		}
		public static void Quit() { Runtime.Quit(); }

		internal static void SwitchIfPending()
		{
			if (pending < 0) return;
			int index = pending;
			pending = -1;
			AsyncOperation op = pendingOp;
			pendingOp = null;
			loadedLevel = index;
			Runtime.LoadScene(index);
			if (op != null) op.done0 = true;
		}
		internal static void Reset() { pending = -1; pendingOp = null; loadedLevel = -1; }
	}
}
