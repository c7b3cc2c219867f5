// The player: does the Unity player's part (starts scene 0, runs fixed frames) and turns typed commands into touches, keys and the inspector's edits.
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;

namespace Player
{
	public static class Game
	{
		/// A fresh start: forgets every object, registers the plug-in stand-ins and loads scene 0.
		public static void Start()
		{
			Runtime.Reset();
			PlayerPrefs.Reload();
			AmostApse.Register();
			Application.scenes = Loader.SceneNames();
			Runtime.sceneBuilder = Loader.BuildScene;
			Resources.loader = Loader.LoadPrefab;
			Application.LoadLevel(0);
			Runtime.Frame();
		}

		public static void Wait(float seconds)
		{
			for (int i = (int)Math.Round(seconds / Time.step); i > 0; i--) Runtime.Frame();
		}

		static GameObject Find(string name)
		{
			GameObject go = GameObject.Find(name);
			if (go == null) Console.WriteLine("no active object named " + name);
			return go;
		}

		static float F(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

		/// Runs one typed command; false once the player quits.
		public static bool Do(string line)
		{
			string[] a = line.Trim().Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
			if (a.Length == 0 || a[0].StartsWith("#")) return true;
			GameObject go;
			switch (a[0])
			{
				case "click": if ((go = Find(a[1])) != null) UICamera.Click(go); break;
				case "press": if ((go = Find(a[1])) != null) UICamera.Press(go, true); break;
				case "release": if ((go = Find(a[1])) != null) UICamera.Press(go, false); break;
				case "drag": if ((go = Find(a[1])) != null) UICamera.Drag(go, new Vector2(F(a[2]), F(a[3]))); break;
				case "key": Input.SetKey((KeyCode)Enum.Parse(typeof(KeyCode), a[1], true), true); break;
				case "keyup": Input.SetKey((KeyCode)Enum.Parse(typeof(KeyCode), a[1], true), false); break;
				case "axis": Input.SetAxis(a[1], F(a[2])); break;
				case "tilt": Input.acceleration = new Vector3(F(a[1]), F(a[2]), F(a[3])); break;
				case "wait": Wait(F(a[1])); break;
				case "show": Console.Write(Show()); break;
				case "prefs": foreach (var kv in PlayerPrefs.AllEntries()) Console.WriteLine(kv.Key + " = " + kv.Value); break;
				case "set": Set(a[1], string.Join(" ", a.Skip(2))); break;
				case "quit": Runtime.Quit(); return false;
				default: Console.WriteLine("unknown command: " + a[0]); break;
			}
			return true;
		}

		static void Set(string typeField, string value)
		{
			int dot = typeField.LastIndexOf('.');
			Type t = Loader.FindType(typeField.Substring(0, dot));
			foreach (GameObject go in Runtime.AllObjects())
			{
				Component c = go.GetComponent(t);
				if (c == null) continue;
				Loader.SetMember(c, typeField.Substring(dot + 1), value);
				return;
			}
			Console.WriteLine("no component " + t.Name + " in the scene");
		}

		/// Each active object's path, with the text of its labels and the names of its sprites.
		public static string Show()
		{
			var sb = new StringBuilder();
			sb.AppendLine("scene " + Application.loadedLevel + " " + Application.loadedLevelName);
			foreach (GameObject go in Runtime.AllObjects())
			{
				if (!go.activeInHierarchy) continue;
				string path = go.name;
				for (Transform t = go.transform.parent; t != null; t = t.parent) path = t.name + "/" + path;
				sb.Append(path);
				foreach (UILabel l in go.GetComponents<UILabel>()) if (l.enabled) sb.Append(" \"" + l.text + "\"");
				foreach (UISprite s in go.GetComponents<UISprite>()) if (s.enabled) sb.Append(" [" + s.spriteName + "]");
				sb.AppendLine();
			}
			return sb.ToString();
		}
	}
}
