// Stand-ins for Unity's engine components and assets (no renderer, no sound output): they hold the values the scripts set and read.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Texture : Object { public int width, height; }
	public class Texture2D : Texture { }
	public class Material : Object
	{
		public Vector2 mainTextureOffset;
		public Texture mainTexture;
		public Color color = Color.white;
	}
	public class AudioClip : Object { public float length; }

	public class Renderer : Component
	{
		public bool enabled = true;
		Material material0;
		public Material sharedMaterial { get { return material0 ?? (material0 = new Material()); } set { material0 = value; } }
		/// <summary>
		/// Getting material here returns the same shared instance, whereas Unity's
		/// Renderer.material makes a copy for this renderer on first access, so a change to it here
		/// also reaches every other user of that material.
		/// </summary>
		public Material material { get { return sharedMaterial; } set { material0 = value; } }
	}
	public class MeshRenderer : Renderer { }
	public class TrailRenderer : Renderer { public float time; }

	/// <summary>
	/// In this stub, any collider that is not a BoxCollider is raycast as a unit box at its
	/// object's origin, whereas Unity tests each collider's own shape.
	/// </summary>
	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		/// The box the stand-in's raycast tests, in local space.
		internal virtual Vector3 Center { get { return Vector3.zero; } }
		internal virtual Vector3 Size { get { return Vector3.one; } }
	}
	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
		internal override Vector3 Center { get { return center; } }
		internal override Vector3 Size { get { return size; } }
	}
	public class Rigidbody : Component
	{
		public bool freezeRotation, isKinematic, useGravity = true;
		public Vector3 velocity;
	}

	public class Light : Behaviour { public Color color = Color.white; public float intensity = 1f; }
	public class LensFlare : Behaviour { public float brightness = 1f; }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop, mute, playOnAwake;
		public float volume = 1f, pitch = 1f;
		bool playing;
		float started;
		public bool isPlaying
		{
			get
			{
				if (playing && !loop && clip != null && Time.realtimeSinceStartup - started >= clip.length) playing = false;
				return playing;
			}
		}
		// No sound output: each call prints a line with the object's name, as the plug-in stand-ins log theirs.
		public void Play() { playing = true; started = Time.realtimeSinceStartup; Console.WriteLine(name + ": AudioSource.Play()"); }
		public void Stop() { playing = false; Console.WriteLine(name + ": AudioSource.Stop()"); }
		public void Pause() { playing = false; Console.WriteLine(name + ": AudioSource.Pause()"); }
		/// <summary>
		/// In this stub, PlayOneShot has an empty body: unlike Unity, it plays nothing, logs
		/// nothing, and leaves isPlaying unchanged.
		/// </summary>
		public void PlayOneShot(AudioClip c) { }
	}

	public class AnimationClip : Object { public float length = 1f; }
	public class AnimationState
	{
		public string name;
		public float speed = 1f, time, weight = 1f;
		public bool enabled;
		public AnimationClip clip;
		public float length { get { return clip != null ? clip.length : 1f; } }
	}
	public class Animation : Behaviour, System.Collections.IEnumerable
	{
		// The inspector's default clip is art: a blank placeholder stands for it.
		public AnimationClip clip = new AnimationClip();
		public bool playAutomatically = true;
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		string playing;
		public AnimationState this[string name]
		{
			get
			{
				// In this stub, an unknown name creates a new state, unlike Unity, which gives
				// null for a name with no clip.
				if (!states.TryGetValue(name, out AnimationState s))
					states[name] = s = new AnimationState { name = name, clip = clip != null && clip.name == name ? clip : new AnimationClip { name = name } };
				return s;
			}
		}
		public bool isPlaying { get { return playing != null; } }
		public bool Play() { return clip != null && Play(clip.name); }
		/// <summary>
		/// In this stub, Play always returns true, even for a name with no clip, unlike Unity,
		/// which returns false when the animation can't be played.
		/// </summary>
		public bool Play(string name) { playing = name; this[name].enabled = true; return true; }
		public void Stop() { playing = null; foreach (AnimationState s in states.Values) s.enabled = false; }
		public bool IsPlaying(string name) { return playing == name; }
		public System.Collections.IEnumerator GetEnumerator() { return states.Values.GetEnumerator(); }
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60f, nearClipPlane = 0.3f, farClipPlane = 1000f, depth;
		public float[] layerCullDistances = new float[32];
		public int cullingMask = -1;
		public bool orthographic;
		public float orthographicSize = 5f;

		public static Camera main
		{
			get
			{
				foreach (GameObject go in Runtime.AllObjects())
				{
					if (!go.activeInHierarchy || go.tag != "MainCamera") continue;
					Camera c = go.GetComponent<Camera>();
					if (c != null && c.enabled) return c;
				}
				return null;
			}
		}
		public static Camera mainCamera { get { return main; } }
		public float aspect { get { return (float)Screen.width / Screen.height; } }

		// A plain perspective projection on the Screen size: x, y in pixels, z the depth in front of the camera.
		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 v = transform.InverseTransformPoint(p);
			if (orthographic)
				return new Vector3((v.x / (orthographicSize * aspect) + 1f) * 0.5f * Screen.width, (v.y / orthographicSize + 1f) * 0.5f * Screen.height, v.z);
			float f = 1f / MathF.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
			float z = Mathf.Abs(v.z) < 1e-6f ? 1e-6f : v.z;
			return new Vector3((v.x * f / aspect / z + 1f) * 0.5f * Screen.width, (v.y * f / z + 1f) * 0.5f * Screen.height, v.z);
		}
		public Vector3 ScreenToWorldPoint(Vector3 s)
		{
			float x = s.x / Screen.width * 2f - 1f, y = s.y / Screen.height * 2f - 1f;
			if (orthographic) return transform.TransformPoint(new Vector3(x * orthographicSize * aspect, y * orthographicSize, s.z));
			float t = MathF.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
			return transform.TransformPoint(new Vector3(x * t * aspect * s.z, y * t * s.z, s.z));
		}
	}

	public struct RaycastHit
	{
		public Collider collider;
		public Vector3 point;
		public float distance;
		public Transform transform { get { return collider != null ? collider.transform : null; } }
	}

	public static class Physics
	{
		// Tests the ray against the box of each enabled collider on an active object (no physics engine).
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance, int layerMask)
		{
			hitInfo = new RaycastHit();
			float best = distance;
			bool hit = false;
			foreach (GameObject go in Runtime.AllObjects())
			{
				if (!go.activeInHierarchy || (layerMask & (1 << go.layer)) == 0) continue;
				foreach (Collider c in go.GetComponents<Collider>())
				{
					if (!c.enabled) continue;
					Transform t = c.transform;
					Vector3 o = t.InverseTransformPoint(origin) - c.Center;
					Vector3 d = t.InverseTransformPoint(origin + direction.normalized) - c.Center - o;
					Vector3 h = c.Size * 0.5f;
					float tmin = 0f, tmax = float.MaxValue;
					bool miss = false;
					for (int i = 0; i < 3 && !miss; i++)
					{
						float oi = i == 0 ? o.x : i == 1 ? o.y : o.z, di = i == 0 ? d.x : i == 1 ? d.y : d.z, hi = i == 0 ? h.x : i == 1 ? h.y : h.z;
						if (Mathf.Abs(di) < 1e-9f) { if (oi < -hi || oi > hi) miss = true; continue; }
						float t1 = (-hi - oi) / di, t2 = (hi - oi) / di;
						if (t1 > t2) { float s = t1; t1 = t2; t2 = s; }
						tmin = MathF.Max(tmin, t1); tmax = MathF.Min(tmax, t2);
						if (tmin > tmax) miss = true;
					}
					if (miss) continue;
					Vector3 point = t.TransformPoint(o + d * tmin + c.Center);
					float dist = Vector3.Distance(origin, point);
					if (dist <= best) { best = dist; hit = true; hitInfo = new RaycastHit { collider = c, point = point, distance = dist }; }
				}
			}
			return hit;
		}
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance)
		{
			return Raycast(origin, direction, out hitInfo, distance, -1);
		}
	}

	public sealed class WWW : IDisposable
	{
		public string url, error, text = "";
		public bool isDone;
		public Texture2D texture;
		// Fetches the URL's bytes; a texture placeholder, sized as a PNG says, stands for the decoded image (no renderer).
		public WWW(string url)
		{
			this.url = url;
			try
			{
				using (var http = new System.Net.Http.HttpClient { Timeout = TimeSpan.FromSeconds(10) })
				{
					byte[] bytes = url.StartsWith("file://") ? System.IO.File.ReadAllBytes(url.Substring(7)) : http.GetByteArrayAsync(url).Result;
					text = System.Text.Encoding.UTF8.GetString(bytes);
					texture = new Texture2D { name = url };
					// A PNG's header gives the picture's size (IHDR width and height, big-endian).
					if (bytes.Length >= 24 && bytes[1] == 'P' && bytes[2] == 'N' && bytes[3] == 'G')
					{
						texture.width = System.Buffers.Binary.BinaryPrimitives.ReadInt32BigEndian(bytes.AsSpan(16));
						texture.height = System.Buffers.Binary.BinaryPrimitives.ReadInt32BigEndian(bytes.AsSpan(20));
					}
				}
			}
			catch (Exception e) { error = e.GetBaseException().Message; }
			// In this stub, the download finishes inside the constructor, so isDone is already
			// true when it returns, unlike Unity's WWW, which loads in the background.
			isDone = true;
		}
		public void Dispose() { }
	}

	public class AndroidJavaObject : IDisposable
	{
		protected object plugin;
		protected string className;
		static readonly Dictionary<string, object> plugins = new Dictionary<string, object>();

		/// Registers the plug-in stand-in that answers for a Java class name.
		public static void Register(string className, object plugin) { plugins[className] = plugin; }

		public AndroidJavaObject(string className, params object[] args)
		{
			this.className = className;
			plugins.TryGetValue(className, out plugin);
		}
		object Send(string method, object[] args)
		{
			// In this stub, an unknown class or method only logs and returns null (default for
			// CallStatic<T>), unlike Unity, which throws an AndroidJavaException.
			if (plugin == null) { Debug.Log("AndroidJavaClass " + className + "." + method + ": no plug-in"); return null; }
			var m = plugin.GetType().GetMethod(method);
			if (m == null) { Debug.Log("AndroidJavaClass " + className + "." + method + ": no such method"); return null; }
			return m.Invoke(m.IsStatic ? null : plugin, args);
		}
		public void CallStatic(string methodName, params object[] args) { Send(methodName, args); }
		public T CallStatic<T>(string methodName, params object[] args) { object r = Send(methodName, args); return r is T t ? t : default(T); }
		public void Call(string methodName, params object[] args) { Send(methodName, args); }
		public T GetStatic<T>(string fieldName)
		{
			object v = null;
			if (plugin != null)
			{
				var p = plugin.GetType().GetProperty(fieldName);
				var f = plugin.GetType().GetField(fieldName);
				v = p != null ? p.GetValue(plugin) : f?.GetValue(plugin);
			}
			if (v == null && typeof(T) == typeof(AndroidJavaObject)) v = new AndroidJavaObject(fieldName);
			return v is T t ? t : default(T);
		}
		public void Dispose() { }
	}
	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}
}
