// Stand-in for UnityEngine's Object (no Unity here): name, Instantiate (deep clone of a GameObject tree), Destroy, Find, fake null.
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		static int lastId;
		readonly int id = ++lastId;
		internal bool destroyed;
		string _name = "";

		public virtual string name { get { return _name; } set { _name = value; } }
		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		// A destroyed Object compares equal to null, as in Unity.
		public static bool operator ==(Object a, Object b)
		{
			bool an = (object)a == null || a.destroyed, bn = (object)b == null || b.destroyed;
			if (an || bn) return an && bn;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object other) { return other is Object o ? this == o : other == null && destroyed; }
		public override int GetHashCode() { return id; }

		public static T Instantiate<T>(T original) where T : Object { return (T)Cloner.Clone(original, null, false, null, null); }
		public static Object Instantiate(Object original) { return Cloner.Clone(original, null, false, null, null); }

		// Destroy happens at the end of the frame (or once `t` seconds of game time have passed).
		public static void Destroy(Object obj, float t = 0f) { if (obj != null) Engine.QueueDestroy(obj, t); }
		public static void DestroyImmediate(Object obj) { if (obj != null) Engine.DestroyNow(obj, true); }
		public static void DontDestroyOnLoad(Object target)
		{
			// A child object here marks its whole root tree without complaint, where Unity warns
			// that DontDestroyOnLoad only works for root GameObjects or components on them.
			var g = target as GameObject ?? (target as Component)?.gameObject;
			if (g != null) g.transform.root.gameObject.dontDestroy = true;
		}

		public static T FindObjectOfType<T>() where T : Object { var a = FindObjectsOfType<T>(); return a.Length > 0 ? a[0] : null; }
		public static T[] FindObjectsOfType<T>() where T : Object
		{
			var l = new List<T>();
			foreach (var o in FindObjectsOfType(typeof(T))) l.Add((T)o);
			return l.ToArray();
		}
		// Live components (and GameObjects) on active scene objects; disabled behaviours are included, as in Unity.
		public static Object[] FindObjectsOfType(System.Type type)
		{
			var l = new List<Object>();
			foreach (var g in Engine.SceneObjects())
			{
				if (!g.Live) continue;
				if (type.IsInstanceOfType(g)) l.Add(g);
				foreach (var c in g.components) if (type.IsInstanceOfType(c)) l.Add(c);
			}
			return l.ToArray();
		}
	}

	// Instantiate: clones the tree, copies component fields (references inside the tree remapped), then activates.
	static class Cloner
	{
		static readonly Dictionary<System.Type, List<FieldInfo>> fieldCache = new Dictionary<System.Type, List<FieldInfo>>();
		static readonly MethodInfo memberwise = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

		internal static Object Clone(Object original, Transform parent, bool worldStays, Vector3? pos, Quaternion? rot)
		{
			if (original == null) throw new System.ArgumentException("The Object you want to instantiate is null.");
			var src = original as GameObject ?? (original as Component)?.gameObject;
			if (src == null)
			{
				// A plain Object is copied shallowly here, so reference fields stay shared with
				// the original and the copy keeps the same id and hash code, unlike Unity, which
				// copies serialized data into a new instance with its own instance ID.
				var copy = (Object)memberwise.Invoke(original, null);
				copy.name = original.name + "(Clone)";
				return copy;
			}
			var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			var root = CloneTree(src, null, map);
			root.name = src.name + "(Clone)";
			foreach (var kv in map)
				if (kv.Key is Component sc && !(sc is Transform)) CopyFields(sc, (Component)kv.Value, map);
			var t = root.transform;
			if (parent == null) { t.localPosition = src.transform.position; t.localRotation = src.transform.rotation; }
			else
			{
				t.SetParent(parent, false);
				if (worldStays) { t.position = src.transform.position; t.rotation = src.transform.rotation; }
			}
			if (pos.HasValue) { t.position = pos.Value; t.rotation = rot.Value; }
			if (src.activeSelf) root.SetActive(true);
			return map[original];
		}

		static GameObject CloneTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
		{
			var g = new GameObject(src.name, true);
			g.active = false;
			g.tag = src.tag; g.layer = src.layer;
			if (src.transform is RectTransform) g.SwapToRect();
			g.transform.CopyFrom(src.transform);
			if (parent != null) { g.transform.SetParent(parent, false); g.active = src.active; }
			map[src] = g; map[src.transform] = g.transform;
			foreach (var c in src.components)
			{
				if (c is Transform) continue;
				var n = (Component)System.Activator.CreateInstance(c.GetType(), true);
				n.gameObject = g;
				g.components.Add(n);
				map[c] = n;
			}
			foreach (var ch in src.transform.children) CloneTree(ch.gameObject, g.transform, map);
			return g;
		}

		static void CopyFields(Component s, Component d, Dictionary<Object, Object> map)
		{
			foreach (var f in Fields(s.GetType())) f.SetValue(d, Copy(f.GetValue(s), map, f.DeclaringType.Namespace != null, 0));
			if (s is Behaviour sb) ((Behaviour)d)._enabled = sb._enabled;
			d.prefabMembers = s.prefabMembers;
			if (s.prefabMembers != null)
				foreach (var m in s.prefabMembers)
				{
					if (m is FieldInfo fi) fi.SetValue(d, Copy(fi.GetValue(s), map, true, 0));
					else if (m is PropertyInfo pi) pi.SetValue(d, Copy(pi.GetValue(s), map, true, 0));
				}
		}

		// Fields below the core classes: all of them for stand-in types (namespaced), Unity's serialized ones for game types.
		static List<FieldInfo> Fields(System.Type t)
		{
			if (fieldCache.TryGetValue(t, out var l)) return l;
			l = new List<FieldInfo>();
			for (var k = t; k != typeof(MonoBehaviour) && k != typeof(Behaviour) && k != typeof(Component); k = k.BaseType)
				foreach (var f in k.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!f.IsNotSerialized && (k.Namespace != null || Serialized(f))) l.Add(f);
			return fieldCache[t] = l;
		}

		static bool Serialized(FieldInfo f)
		{
			return !f.IsInitOnly && (f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && SerializableType(f.FieldType);
		}

		static bool SerializableType(System.Type t)
		{
			if (t.IsArray) return t.GetArrayRank() == 1 && SerializableType(t.GetElementType());
			if (t.IsGenericType) return t.GetGenericTypeDefinition() == typeof(List<>) && SerializableType(t.GetGenericArguments()[0]);
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
			if (t.IsValueType && t.Namespace == "UnityEngine") return true;
			return t.IsSerializable && t != typeof(object) && !typeof(System.Delegate).IsAssignableFrom(t) && !t.IsAbstract && !t.IsInterface;
		}

		static object Copy(object v, Dictionary<Object, Object> map, bool all, int depth)
		{
			if (v == null || v is string || v is System.Delegate || v.GetType().IsValueType) return v;
			if (v is Object o) return map.TryGetValue(o, out var m) ? m : o;
			var t = v.GetType();
			if (v is System.Array a)
			{
				var r = System.Array.CreateInstance(t.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) r.SetValue(Copy(a.GetValue(i), map, all, depth + 1), i);
				return r;
			}
			if (depth > 8 || t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, System.Type.EmptyTypes, null) == null)
				return v;
			if (v is IList l && t.IsGenericType)
			{
				var r = (IList)System.Activator.CreateInstance(t);
				foreach (var x in l) r.Add(Copy(x, map, all, depth + 1));
				return r;
			}
			if (v is IDictionary dict)
			{
				var r = (IDictionary)System.Activator.CreateInstance(t);
				foreach (DictionaryEntry e in dict) r[e.Key] = Copy(e.Value, map, all, depth + 1);
				return r;
			}
			var n = System.Activator.CreateInstance(t, true);
			for (var k = t; k != null && k != typeof(object); k = k.BaseType)
				foreach (var f in k.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (all ? !f.IsNotSerialized : Serialized(f)) f.SetValue(n, Copy(f.GetValue(v), map, all, depth + 1));
			return n;
		}
	}

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	// Coroutine yield instructions.
	public class YieldInstruction { }
	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal bool done, eof;
		internal int frame;
		internal double until;
		internal Coroutine wait;
	}
	public sealed class WaitForSeconds : YieldInstruction { internal float seconds; public WaitForSeconds(float seconds) { this.seconds = seconds; } }
	public sealed class WaitForEndOfFrame : YieldInstruction { }

	// Inspector attributes (no effect here, except RequireComponent, which AddComponent honours).
	[System.AttributeUsage(System.AttributeTargets.Field)] public sealed class SerializeField : System.Attribute { }
	[System.AttributeUsage(System.AttributeTargets.Field)] public sealed class HideInInspector : System.Attribute { }
	public sealed class HeaderAttribute : System.Attribute { public readonly string header; public HeaderAttribute(string header) { this.header = header; } }
	[System.AttributeUsage(System.AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
	public sealed class RequireComponent : System.Attribute
	{
		public System.Type m_Type0, m_Type1, m_Type2;
		/// <summary>
		/// Only the one-type constructor exists, so m_Type1 and m_Type2 always stay null in this
		/// stub, while Unity also has two- and three-type constructors that fill them.
		/// </summary>
		public RequireComponent(System.Type requiredComponent) { m_Type0 = requiredComponent; }
	}
}

namespace UnityEngine.EventSystems
{
	// Base of the UI components (UnityEngine.UI); no messages of its own here.
	public abstract class UIBehaviour : MonoBehaviour { }
}
