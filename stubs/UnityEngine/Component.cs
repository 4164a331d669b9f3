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
		/// <summary>
		/// A plain string comparison: a tag that is not defined just gives false here, unlike
		/// Unity, which reports an error.
		/// </summary>
		public bool CompareTag(string tag) { return gameObject.tag == tag; }

		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		public T[] GetComponents<T>() { return gameObject.GetComponents<T>(); }
		public T GetComponentInChildren<T>(bool includeInactive = false) { return gameObject.GetComponentInChildren<T>(includeInactive); }
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return gameObject.GetComponentsInChildren<T>(includeInactive); }
	}

	public class Behaviour : Component
	{
		internal bool _enabled = true;
		public bool enabled
		{
			get { return _enabled; }
			set { if (_enabled == value) return; _enabled = value; Engine.EnabledChanged(this); }
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started, enableCalled;

		public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine); }
		public void StopCoroutine(Coroutine routine) { if (routine != null) routine.done = true; }
		public void StopAllCoroutines() { foreach (var c in Engine.coroutines) if ((object)c.owner == this) c.done = true; }

		// Invoke timers run on game (scaled) time; they keep running on inactive objects, as in Unity.
		public void Invoke(string methodName, float time) { Engine.invokes.Add(new Engine.Invocation { owner = this, name = methodName, at = Time.now + time }); }
		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{ Engine.invokes.Add(new Engine.Invocation { owner = this, name = methodName, at = Time.now + time, repeat = repeatRate }); }
		public void CancelInvoke() { foreach (var i in Engine.invokes) if ((object)i.owner == this) i.done = true; }

		public static void print(object message) { Debug.Log(message); }
	}
}
