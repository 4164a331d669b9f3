// Stand-in for UnityEngine's GameObject (no Unity here): components, tag, layer, activation, Find, SendMessage.
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool active = true, inScene, dontDestroy;
		Transform tr;

		public GameObject() : this("New Game Object", true) { }
		public GameObject(string name) : this(name, true) { }
		// scene = false: a prefab template held by Resources (never updated, not found by Find).
		internal GameObject(string name, bool scene)
		{
			this.name = name;
			inScene = scene;
			tr = new Transform { gameObject = this };
			components.Add(tr);
			if (scene) Engine.Register(this);
		}

		public Transform transform { get { return tr; } }
		public GameObject gameObject { get { return this; } }
		/// <summary>
		/// Any string is accepted as a tag here; Unity throws when a tag that is not defined in its
		/// tag list is assigned.
		/// </summary>
		public string tag { get; set; } = "Untagged";
		/// <summary>
		/// Any int is stored as the layer here, where Unity logs an error for values outside 0 to
		/// 31.
		/// </summary>
		public int layer { get; set; }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (tr.parentT == null || tr.parentT.gameObject.activeInHierarchy); } }
		internal bool Live { get { return inScene && !destroyed && activeInHierarchy; } }
		public bool CompareTag(string tag) { return this.tag == tag; }

		public void SetActive(bool value)
		{
			if (active == value) return;
			bool was = Live;
			active = value;
			Engine.ActiveChanged(this, was);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(System.Type type)
		{
			if (typeof(Transform).IsAssignableFrom(type))
			{
				if (type == typeof(RectTransform) && !(tr is RectTransform)) SwapToRect();
				return tr;
			}
			foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
				foreach (var rt in new[] { r.m_Type0, r.m_Type1, r.m_Type2 })
					if (rt != null && GetComponent(rt) == null) AddComponent(rt);
			var c = (Component)System.Activator.CreateInstance(type, true);
			c.gameObject = this;
			components.Add(c);
			Engine.Added(c);
			return c;
		}

		// Replaces the Transform by a RectTransform (as adding a RectTransform does in Unity).
		internal void SwapToRect()
		{
			var old = tr;
			var r = new RectTransform { gameObject = this };
			r.CopyFrom(old);
			r.parentT = old.parentT;
			if (old.parentT != null) old.parentT.children[old.parentT.children.IndexOf(old)] = r;
			r.children.AddRange(old.children);
			foreach (var c in r.children) c.parentT = r;
			components[0] = tr = r;
			old.destroyed = true;
		}

		public T GetComponent<T>()
		{
			foreach (var c in components) if (c is T t) return t;
			return default(T);
		}
		public Component GetComponent(System.Type type)
		{
			foreach (var c in components) if (type.IsInstanceOfType(c)) return c;
			return null;
		}
		public T[] GetComponents<T>()
		{
			var l = new List<T>();
			foreach (var c in components) if (c is T t) l.Add(t);
			return l.ToArray();
		}
		public T GetComponentInChildren<T>(bool includeInactive = false)
		{
			var a = GetComponentsInChildren<T>(includeInactive);
			return a.Length > 0 ? a[0] : default(T);
		}
		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			var l = new List<T>();
			Collect(this, includeInactive, l);
			return l.ToArray();
		}
		static void Collect<T>(GameObject g, bool includeInactive, List<T> l)
		{
			if (!includeInactive && !g.activeInHierarchy) return;
			foreach (var c in g.components) if (c is T t) l.Add(t);
			foreach (var ch in g.tr.children) Collect(ch.gameObject, includeInactive, l);
		}

		// Calls the method on every MonoBehaviour of this object (disabled ones too); not sent to inactive objects.
		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			if (!Live) return;
			bool any = false;
			foreach (var c in components.ToArray())
				if (c is MonoBehaviour b && !b.destroyed && Engine.Send(b, methodName, value)) any = true;
			if (!any && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}
		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }

		// "/Root/Child" from a scene root, "A/B" from any object named A, or a plain name; active objects only.
		public static GameObject Find(string name)
		{
			bool fromRoot = name.StartsWith("/");
			var parts = (fromRoot ? name.Substring(1) : name).Split(new[] { '/' }, 2);
			foreach (var g in Engine.SceneObjects())
			{
				if (!g.Live || g.name != parts[0] || (fromRoot && g.tr.parentT != null)) continue;
				if (parts.Length == 1) return g;
				var t = g.tr.Find(parts[1]);
				if (t != null && t.gameObject.Live) return t.gameObject;
			}
			return null;
		}
		public static GameObject FindGameObjectWithTag(string tag)
		{
			// A tag that is not defined just gives null here, unlike Unity, which throws.
			foreach (var g in Engine.SceneObjects()) if (g.Live && g.tag == tag) return g;
			return null;
		}
	}
}
