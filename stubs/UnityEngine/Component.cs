// Stand-in for Unity's Component: the link to its GameObject and the shortcuts the scripts use.
using System;

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject go;

		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transform; } }
		public override string name { get { return go == null ? "" : go.name; } set { if (go != null) go.name = value; } }
		public string tag { get { return go.tag; } set { go.tag = value; } }

		public Component GetComponent(Type t) { return go.GetComponent(t); }
		public T GetComponent<T>() where T : class { return go.GetComponent<T>(); }
		public T GetComponentInChildren<T>() where T : class { return go.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() where T : class { return go.GetComponentsInChildren<T>(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) where T : class { return go.GetComponentsInChildren<T>(includeInactive); }
		public T[] GetComponents<T>() where T : class { return go.GetComponents<T>(); }
		public void SendMessage(string methodName) { go.SendMessage(methodName); }
		public void SendMessage(string methodName, object value) { go.SendMessage(methodName, value); }
		public void SendMessage(string methodName, object value, SendMessageOptions options) { go.SendMessage(methodName, value, options); }
		/// <summary>
		/// An undefined tag here just fails to match; Unity reports an error for it.
		/// </summary>
		public bool CompareTag(string t) { return go.tag == t; }

		public Renderer renderer { get { return go.GetComponent<Renderer>(); } }
		public Collider collider { get { return go.GetComponent<Collider>(); } }
		public Rigidbody rigidbody { get { return go.GetComponent<Rigidbody>(); } }
		public Camera camera { get { return go.GetComponent<Camera>(); } }
		public Animation animation { get { return go.GetComponent<Animation>(); } }
		public Light light { get { return go.GetComponent<Light>(); } }
		public AudioSource audio { get { return go.GetComponent<AudioSource>(); } }
	}

	public class Behaviour : Component
	{
		internal bool enabled0 = true;
		public bool enabled
		{
			get { return enabled0; }
			set
			{
				if (enabled0 == value) return;
				enabled0 = value;
				if (this is MonoBehaviour mb && go != null && go.activeInHierarchy && mb.awoken)
				{
					if (value) Runtime.Enable(mb); else Runtime.Disable(mb);
				}
			}
		}
	}
}
