// Stand-in for UnityEngine's Component, Behaviour and MonoBehaviour (no Unity here); the engine loop drives their messages.
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Component : Object
	{
		internal List<MemberInfo> prefabMembers; // members a .prefab file set: Instantiate copies them too

		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public bool CompareTag(string tag) { return gameObject.tag == tag; }

		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		public Component GetComponent(System.Type type) { return gameObject.GetComponent(type); }
		public T[] GetComponents<T>() { return gameObject.GetComponents<T>(); }
		public T GetComponentInChildren<T>(bool includeInactive = false) { return gameObject.GetComponentInChildren<T>(includeInactive); }
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return gameObject.GetComponentsInChildren<T>(includeInactive); }
		public T GetComponentInParent<T>() { return gameObject.GetComponentInParent<T>(); }
		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{ gameObject.SendMessage(methodName, value, options); }
		public void SendMessage(string methodName, SendMessageOptions options) { gameObject.SendMessage(methodName, null, options); }
	}

	public class Behaviour : Component
	{
		internal bool _enabled = true;
		public bool enabled
		{
			get { return _enabled; }
			set { if (_enabled == value) return; _enabled = value; Engine.EnabledChanged(this); }
		}
		public bool isActiveAndEnabled { get { return _enabled && gameObject.Live; } }
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started, enableCalled;

		public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine, null); }
		public Coroutine StartCoroutine(string methodName, object value = null)
		{
			var m = Engine.FindMethod(GetType(), methodName);
			var e = m == null ? null : m.Info.Invoke(this, m.Arity == 0 ? null : new[] { value }) as IEnumerator;
			return e == null ? null : Engine.StartCoroutine(this, e, methodName);
		}
		public void StopCoroutine(Coroutine routine) { if (routine != null) routine.done = true; }
		public void StopCoroutine(IEnumerator routine)
		{
			foreach (var c in Engine.coroutines) if ((object)c.owner == this && c.stack.Count > 0 && c.stack.ToArray()[c.stack.Count - 1] == routine) c.done = true;
		}
		public void StopCoroutine(string methodName) { foreach (var c in Engine.coroutines) if ((object)c.owner == this && c.method == methodName) c.done = true; }
		public void StopAllCoroutines() { foreach (var c in Engine.coroutines) if ((object)c.owner == this) c.done = true; }

		// Invoke timers run on game (scaled) time; they keep running on inactive objects, as in Unity.
		public void Invoke(string methodName, float time) { Engine.invokes.Add(new Engine.Invocation { owner = this, name = methodName, at = Time.now + time }); }
		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{ Engine.invokes.Add(new Engine.Invocation { owner = this, name = methodName, at = Time.now + time, repeat = repeatRate }); }
		public void CancelInvoke() { foreach (var i in Engine.invokes) if ((object)i.owner == this) i.done = true; }
		public void CancelInvoke(string methodName) { foreach (var i in Engine.invokes) if ((object)i.owner == this && i.name == methodName) i.done = true; }
		public bool IsInvoking() { return Engine.invokes.Exists(i => (object)i.owner == this && !i.done); }
		public bool IsInvoking(string methodName) { return Engine.invokes.Exists(i => (object)i.owner == this && !i.done && i.name == methodName); }

		public static void print(object message) { Debug.Log(message); }
	}
}
