// Stand-in for Unity's Resources: Load returns the prefab that data/ lists for the path (made by the player's loader); missing art is a blank placeholder.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Resources
	{
		/// The player's hook that builds the prefab of a path, or null when data/ has none.
		public static Func<string, Object> loader;
		static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

		public static Object Load(string path)
		{
			if (loaded.TryGetValue(path, out Object o) && o) return o;
			o = loader?.Invoke(path);
			if (o == null)
			{
				var blank = new GameObject(path.Substring(path.LastIndexOf('/') + 1), true);
				Runtime.MarkAsset(blank);
				o = blank;
			}
			loaded[path] = o;
			return o;
		}
		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { done0 = true, progress0 = 1f }; }
		internal static void Clear() { loaded.Clear(); }
	}
}
