// The player's scene and prefab loader: builds what data/ lists for a scene or a Resources path and fills each component's serialized fields as Unity's loader would.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Player
{
	public static class Loader
	{
		public static string DataDir = FindData();

		static string FindData()
		{
			for (string d = AppContext.BaseDirectory; d != null; d = Path.GetDirectoryName(d))
				if (File.Exists(Path.Combine(d, "data", "scenes.json"))) return Path.Combine(d, "data");
			return typeof(Loader).Assembly.GetCustomAttributes<AssemblyMetadataAttribute>().First(a => a.Key == "DataDir").Value;
		}

		static readonly Assembly[] assemblies = { typeof(LogoUI).Assembly, typeof(UILabel).Assembly, typeof(Platform).Assembly, typeof(GameObject).Assembly };
		static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();

		public static Type FindType(string name)
		{
			if (types.TryGetValue(name, out Type t)) return t;
			foreach (Assembly a in assemblies)
			{
				t = a.GetType(name) ?? a.GetType("UnityEngine." + name);
				if (t != null) break;
			}
			if (t == null) throw new Exception("data/ names an unknown component type: " + name);
			return types[name] = t;
		}

		public static string[] SceneNames()
		{
			return JsonSerializer.Deserialize<string[]>(File.ReadAllText(Path.Combine(DataDir, "scenes.json")));
		}

		// ---- scenes
		public static void BuildScene(int index)
		{
			string file = Path.Combine(DataDir, "scenes", Application.scenes[index] + ".json");
			using JsonDocument doc = JsonDocument.Parse(File.ReadAllText(file), new JsonDocumentOptions { CommentHandling = JsonCommentHandling.Skip, AllowTrailingCommas = true });
			var b = new Build();
			Runtime.BeginBuild();
			foreach (JsonElement e in doc.RootElement.GetProperty("objects").EnumerateArray()) b.Make(e, null);
			b.Finish();
			Runtime.EndBuild(b.objects);
		}

		// ---- prefabs
		public static Object LoadPrefab(string path)
		{
			string file = Path.Combine(DataDir, "prefabs", path + ".json");
			if (!File.Exists(file)) return null;
			using JsonDocument doc = JsonDocument.Parse(File.ReadAllText(file), new JsonDocumentOptions { CommentHandling = JsonCommentHandling.Skip, AllowTrailingCommas = true });
			var b = new Build();
			Runtime.BeginBuild();
			GameObject root = b.Make(doc.RootElement, null);
			Runtime.MarkAsset(root);
			b.Finish();
			Runtime.EndBuild(new GameObject[0]);
			return root;
		}

		// A component's values may stand in a file of their own under data/ (the tables).
		static JsonElement Include(string file)
		{
			using JsonDocument doc = JsonDocument.Parse(File.ReadAllText(Path.Combine(DataDir, file)), new JsonDocumentOptions { CommentHandling = JsonCommentHandling.Skip, AllowTrailingCommas = true });
			return doc.RootElement.Clone();
		}

		class Build
		{
			public readonly List<GameObject> objects = new List<GameObject>();
			readonly List<(Component c, JsonElement values)> pending = new List<(Component, JsonElement)>();

			public GameObject Make(JsonElement e, Transform parent)
			{
				var go = new GameObject(e.GetProperty("name").GetString());
				objects.Add(go);
				if (parent != null) go.transform.parent = parent;
				if (e.TryGetProperty("active", out JsonElement a)) go.SetActive(a.GetBoolean());
				if (e.TryGetProperty("tag", out JsonElement tag)) go.tag = tag.GetString();
				if (e.TryGetProperty("layer", out JsonElement layer)) go.layer = layer.GetInt32();
				if (e.TryGetProperty("position", out JsonElement p)) go.transform.localPosition = (Vector3)Convert(p, typeof(Vector3), null);
				if (e.TryGetProperty("rotation", out JsonElement r)) go.transform.localEulerAngles = (Vector3)Convert(r, typeof(Vector3), null);
				if (e.TryGetProperty("scale", out JsonElement s)) go.transform.localScale = (Vector3)Convert(s, typeof(Vector3), null);
				if (e.TryGetProperty("components", out JsonElement comps))
					foreach (JsonProperty c in comps.EnumerateObject())
					{
						string typeName = c.Name.Split('#')[0];
						Component comp = go.AddComponent(FindType(typeName));
						pending.Add((comp, c.Value.ValueKind == JsonValueKind.String ? Include(c.Value.GetString()) : c.Value));
					}
				if (e.TryGetProperty("children", out JsonElement kids))
					foreach (JsonElement k in kids.EnumerateArray()) Make(k, go.transform);
				return go;
			}

			public void Finish()
			{
				foreach (var (c, values) in pending)
					if (values.ValueKind == JsonValueKind.Object)
						foreach (JsonProperty f in values.EnumerateObject()) SetMember(c, f.Name, f.Value, this);
				for (int i = 0; i < pending.Count; i++) AutoFill(pending[i].c, pending[i].values);
			}

			// Unset fields get what a laid-out scene would hold: a child for an object or engine/NGUI component,
			// the scene's one object of a game type, new instances of serializable classes, empty lists and arrays.
			void AutoFill(Component c, JsonElement given)
			{
				if (c.GetType().Assembly != typeof(LogoUI).Assembly) return;
				foreach (FieldInfo f in SerializedFields(c.GetType()))
				{
					if (given.ValueKind == JsonValueKind.Object && given.TryGetProperty(f.Name, out _)) continue;
					object v = f.GetValue(c);
					Type t = f.FieldType;
					bool hidden = f.IsDefined(typeof(HideInInspector), true);
					// Hidden fields and fields that already hold a live object are kept. Every
					// other reference field is offered to Provide, whereas Unity leaves an
					// unassigned object reference null.
					if (typeof(Object).IsAssignableFrom(t))
					{
						if (hidden || (v is Object o && o)) continue;
						Object made = Provide(c, f.Name, t);
						if (made != null) f.SetValue(c, made);
					}
					else if (v == null) f.SetValue(c, Blank(t));
				}
			}

			Object Provide(Component owner, string fieldName, Type t)
			{
				if (t == typeof(GameObject)) return Child(owner, fieldName).gameObject;
				if (t == typeof(Transform)) return Child(owner, fieldName);
				if (!typeof(Component).IsAssignableFrom(t) || t.IsAbstract) return null;
				// A component type from outside the game scripts' assembly gets a new child
				// holding a new instance, even when the scene already has one of that type. Unity
				// would leave the field null.
				if (t.Assembly != typeof(LogoUI).Assembly)
				{
					Transform child = Child(owner, fieldName);
					Component nc = child.gameObject.AddComponent(t);
					pending.Add((nc, default));
					return nc;
				}
				if (!typeof(MonoBehaviour).IsAssignableFrom(t)) return null;
				// A game script type is looked up among every object of this build, made children
				// included, and the first one found is used. If none holds one, an inactive child
				// named after the type gets a new instance. In Unity an unassigned field stays
				// null in both cases.
				foreach (GameObject go in objects.ToArray())
				{
					Component found = go.GetComponent(t);
					if (found) return found;
				}
				Transform holder = Child(owner, t.Name);
				holder.gameObject.SetActive(false);
				Component made = holder.gameObject.AddComponent(t);
				pending.Add((made, default));
				return made;
			}

			Transform Child(Component owner, string name)
			{
				var go = new GameObject(name);
				objects.Add(go);
				go.transform.parent = owner.transform;
				return go.transform;
			}

			public Object Find(string reference, Type t)
			{
				if (reference.StartsWith("res:")) return Pick(Resources.Load(reference.Substring(4)) as GameObject, t);
				string[] path = reference.Split('/');
				foreach (GameObject go in objects)
				{
					if (go.name != path[^1]) continue;
					Transform tr = go.transform;
					bool ok = true;
					for (int i = path.Length - 2; i >= 0 && ok; i--) { tr = tr.parent; ok = tr != null && tr.name == path[i]; }
					if (ok) return Pick(go, t);
				}
				throw new Exception("data/ refers to a missing object: " + reference);
			}

			static Object Pick(GameObject go, Type t)
			{
				if (go == null || t == typeof(GameObject) || t == typeof(Object)) return go;
				return go.GetComponent(t);
			}
		}

		static object Blank(Type t)
		{
			if (t.IsArray) return Array.CreateInstance(t.GetElementType(), 0);
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Activator.CreateInstance(t);
			if (t.IsClass && t != typeof(string) && t.IsSerializable && !typeof(Delegate).IsAssignableFrom(t) && t.GetConstructor(Type.EmptyTypes) != null)
			{
				object o = Activator.CreateInstance(t);
				foreach (FieldInfo f in SerializedFields(t)) if (f.GetValue(o) == null && !typeof(Object).IsAssignableFrom(f.FieldType) && f.FieldType != t) f.SetValue(o, Blank(f.FieldType));
				return o;
			}
			return t == typeof(string) ? "" : null;
		}

		static IEnumerable<FieldInfo> SerializedFields(Type type)
		{
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!f.IsInitOnly && !f.IsNotSerialized && (f.IsPublic || f.IsDefined(typeof(SerializeField), true))) yield return f;
		}

		/// Sets a field or property by name from a JSON value (used by data/ and by the player's `set` command).
		static void SetMember(object target, string name, JsonElement value, Build b)
		{
			Type type = target.GetType();
			FieldInfo f = null;
			for (Type t = type; t != null && f == null; t = t.BaseType)
				f = t.GetField(name, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
			if (f != null) { f.SetValue(target, Convert(value, f.FieldType, b)); return; }
			PropertyInfo p = type.GetProperty(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (p != null && p.CanWrite) { p.SetValue(target, Convert(value, p.PropertyType, b)); return; }
			throw new Exception("data/ sets an unknown member " + type.Name + "." + name);
		}

		public static void SetMember(object target, string name, string text)
		{
			string json = text.Length > 0 && (text[0] == '[' || text[0] == '{' || text[0] == '"' || char.IsDigit(text[0]) || text[0] == '-' || text == "true" || text == "false") ? text : JsonSerializer.Serialize(text);
			using JsonDocument doc = JsonDocument.Parse(json);
			SetMember(target, name, doc.RootElement, null);
		}

		static object Convert(JsonElement v, Type t, Build b)
		{
			if (v.ValueKind == JsonValueKind.Null) return null;
			if (t == typeof(string)) return v.ValueKind == JsonValueKind.String ? v.GetString() : v.GetRawText();
			if (t == typeof(bool)) return v.ValueKind == JsonValueKind.Number ? v.GetInt32() != 0 : v.GetBoolean();
			if (t.IsEnum) return v.ValueKind == JsonValueKind.String ? Enum.Parse(t, v.GetString()) : Enum.ToObject(t, v.GetInt32());
			if (t.IsPrimitive) return System.Convert.ChangeType(v.GetDouble(), t);
			if (t == typeof(Vector3) || t == typeof(Vector2) || t == typeof(Color) || t == typeof(Quaternion))
			{
				float[] n = v.EnumerateArray().Select(x => x.GetSingle()).ToArray();
				float at(int i, float d) => i < n.Length ? n[i] : d;
				if (t == typeof(Vector3)) return new Vector3(at(0, 0), at(1, 0), at(2, 0));
				if (t == typeof(Vector2)) return new Vector2(at(0, 0), at(1, 0));
				if (t == typeof(Color)) return new Color(at(0, 0), at(1, 0), at(2, 0), at(3, 1));
				return Quaternion.Euler(at(0, 0), at(1, 0), at(2, 0));
			}
			if (typeof(Object).IsAssignableFrom(t))
			{
				if (b == null) throw new Exception("an object reference can only be set from data/");
				return b.Find(v.GetString(), t);
			}
			if (t.IsArray || (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)))
			{
				Type et = t.IsArray ? t.GetElementType() : t.GetGenericArguments()[0];
				var items = new List<object>();
				if (v.ValueKind == JsonValueKind.Number)
					for (int i = v.GetInt32(); i > 0; i--) items.Add(et.IsValueType ? Activator.CreateInstance(et) : Blank(et));
				else foreach (JsonElement e in v.EnumerateArray()) items.Add(Convert(e, et, b));
				if (t.IsArray)
				{
					Array a = Array.CreateInstance(et, items.Count);
					for (int i = 0; i < items.Count; i++) a.SetValue(items[i], i);
					return a;
				}
				var list = (IList)Activator.CreateInstance(t);
				foreach (object o in items) list.Add(o);
				return list;
			}
			object obj = Blank(t) ?? Activator.CreateInstance(t);
			foreach (JsonProperty p in v.EnumerateObject()) SetMember(obj, p.Name, p.Value, b);
			return obj;
		}
	}
}
