// The player: does the Unity player's part (starts scene 0, runs fixed frames) and turns typed commands into touches, keys and the inspector's edits.
using System;
using System.Globalization;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Reflection;
using System.Text;
using UnityEngine;

namespace Player
{
	public static class Game
	{
		static Dictionary<FieldInfo, object> startValues;

		/// A fresh start: forgets every object and the game's static values (as a new process would), registers the plug-in stand-ins and loads scene 0.
		public static void Start()
		{
			Runtime.Reset();
			if (startValues == null) SaveStatics();
			else foreach (var kv in startValues) kv.Key.SetValue(null, Copy(kv.Value, 0));
			PlayerPrefs.Reload();
			AmostApse.Register();
			Application.scenes = Loader.SceneNames();
			Runtime.sceneBuilder = Loader.BuildScene;
			Resources.loader = Loader.LoadPrefab;
			Application.LoadLevel(0);
			Runtime.Frame();
		}

		// The start values of every static field of the game, NGUI and the plug-ins, kept to set them back on the next start.
		static void SaveStatics()
		{
			startValues = new Dictionary<FieldInfo, object>();
			foreach (Type t in new[] { typeof(LogoUI), typeof(UILabel), typeof(Platform) }.SelectMany(a => a.Assembly.GetTypes()))
			{
				if (t.ContainsGenericParameters) continue;
				RuntimeHelpers.RunClassConstructor(t.TypeHandle);
				foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!f.IsLiteral && !f.IsInitOnly) startValues[f] = Copy(f.GetValue(null), 0);
			}
		}

		static readonly MethodInfo memberwiseClone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);
		static object Copy(object v, int depth)
		{
			// Unity objects, delegates, types and strings are kept as the same reference, and so
			// is any value deeper than six levels; a new process would build all of these anew
			// from their initialisers.
			if (v == null || v is string || v is Delegate || v is UnityEngine.Object || v is Type || depth > 6 || (v.GetType().IsValueType && v.GetType().IsPrimitive)) return v;
			if (v is Array a)
			{
				var na = (Array)a.Clone();
				for (int i = 0; i < a.Length; i++) na.SetValue(Copy(a.GetValue(i), depth + 1), i);
				return na;
			}
			object n = memberwiseClone.Invoke(v, null);
			for (Type t = v.GetType(); t != null; t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!f.FieldType.IsPrimitive) f.SetValue(n, Copy(f.GetValue(v), depth + 1));
			return n;
		}

		public static void Wait(float seconds)
		{
			// Time passes only in whole fixed frames, not in real time. With a step of 0.02, wait
			// 0.05 runs 2 frames, since Math.Round takes 2.5 to the even 2.
			for (int i = (int)Math.Round(seconds / Time.step); i > 0 && !Runtime.quitted; i--) Runtime.Frame();
		}

		static GameObject Find(string name)
		{
			GameObject go = GameObject.Find(name);
			if (go == null) Console.WriteLine("no active object named " + name);
			return go;
		}

		static float F(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

		/// Runs one typed command; false once the player quits (the command `quit`, or the game's Application.Quit).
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
				case "load": Application.LoadLevel(a[1]); Runtime.Frame(); break;
				case "wait": Wait(F(a[1])); break;
				case "show": Console.Write(Show()); break;
				case "prefs": foreach (var kv in PlayerPrefs.AllEntries()) Console.WriteLine(kv.Key + " = " + kv.Value); break;
				case "set": Set(a[1], string.Join(" ", a.Skip(2))); break;
				case "quit": Runtime.Quit(); return false;
				default: Console.WriteLine("unknown command: " + a[0]); break;
			}
			return !Runtime.quitted;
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
