// Stand-in for Unity's PlayerPrefs: int/float/string settings kept in a JSON file ($UNITY_PLAYERPREFS, else LocalApplicationData/AirCombat/playerprefs.json).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		static Dictionary<string, object> s_Values;

		public static string FilePath
		{
			get
			{
				string path = Environment.GetEnvironmentVariable("UNITY_PLAYERPREFS");
				if (!string.IsNullOrEmpty(path)) return path;
				return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "AirCombat", "playerprefs.json");
			}
		}

		static Dictionary<string, object> Values
		{
			get
			{
				if (s_Values == null) s_Values = Load(FilePath);
				return s_Values;
			}
		}

		public static void SetInt(string key, int value) { Values[key] = value; }
		public static void SetFloat(string key, float value) { Values[key] = value; }
		public static void SetString(string key, string value) { Values[key] = value ?? ""; }

		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue)
		{
			object v;
			return Values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue;
		}

		public static float GetFloat(string key) { return GetFloat(key, 0f); }
		public static float GetFloat(string key, float defaultValue)
		{
			object v;
			return Values.TryGetValue(key, out v) && v is float ? (float)v : defaultValue;
		}

		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue)
		{
			object v;
			return Values.TryGetValue(key, out v) && v is string ? (string)v : defaultValue;
		}

		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		public static void DeleteKey(string key) { Values.Remove(key); }
		public static void DeleteAll() { Values.Clear(); }

		/// <summary>
		/// Values reach the file only when Save is called; Unity also writes PlayerPrefs to disk by
		/// itself when the application quits.
		/// </summary>
		public static void Save()
		{
			string path = FilePath;
			string dir = Path.GetDirectoryName(Path.GetFullPath(path));
			if (!string.IsNullOrEmpty(dir)) Directory.CreateDirectory(dir);
			using (FileStream fs = File.Create(path))
			using (Utf8JsonWriter w = new Utf8JsonWriter(fs, new JsonWriterOptions { Indented = true, Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping }))
			{
				w.WriteStartObject();
				foreach (KeyValuePair<string, object> e in AllEntries())
				{
					w.WriteStartObject(e.Key);
					if (e.Value is int) { w.WriteString("type", "int"); w.WriteNumber("value", (int)e.Value); }
					else if (e.Value is float) { w.WriteString("type", "float"); w.WriteNumber("value", (float)e.Value); }
					else { w.WriteString("type", "string"); w.WriteString("value", (string)e.Value); }
					w.WriteEndObject();
				}
				w.WriteEndObject();
			}
		}

		// hook: forget what is in memory, so the next access reads the file again (a restart)
		public static void Reload() { s_Values = null; }

		// hook: every key with its int, float or string value, ordered by key
		public static List<KeyValuePair<string, object>> AllEntries()
		{
			List<KeyValuePair<string, object>> list = new List<KeyValuePair<string, object>>(Values);
			list.Sort((a, b) => string.CompareOrdinal(a.Key, b.Key));
			return list;
		}

		static Dictionary<string, object> Load(string path)
		{
			Dictionary<string, object> values = new Dictionary<string, object>();
			if (!File.Exists(path)) return values;
			try
			{
				using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(path)))
				{
					foreach (JsonProperty p in doc.RootElement.EnumerateObject())
					{
						JsonElement type, value;
						if (p.Value.ValueKind != JsonValueKind.Object || !p.Value.TryGetProperty("type", out type) || !p.Value.TryGetProperty("value", out value)) continue;
						switch (type.GetString())
						{
							case "int": values[p.Name] = value.GetInt32(); break;
							case "float": values[p.Name] = value.GetSingle(); break;
							case "string": values[p.Name] = value.GetString(); break;
						}
					}
				}
			}
			catch (Exception e) when (e is JsonException || e is InvalidOperationException || e is FormatException || e is IOException)
			{
				Console.Out.WriteLine("Warning: PlayerPrefs file " + path + " could not be read: " + e.Message);
			}
			return values;
		}
	}
}
