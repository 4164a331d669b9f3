// Stand-in for UnityEngine's Resources and TextAsset (no Unity here): .prefab (JSON) templates, text files, art placeholders.
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Newtonsoft.Json.Linq;

namespace UnityEngine
{
	/// <summary>
	/// Only the text is kept here. Unity's TextAsset also gives the raw bytes, but this stub reads
	/// .bytes files with File.ReadAllText like any other text.
	/// </summary>
	public class TextAsset : Object
	{
		public TextAsset() : this("") { }
		public TextAsset(string text) { this.text = text; }
		public string text { get; private set; }
		public override string ToString() { return text; }
	}

	public static class Resources
	{
		public static string Root = Path.Combine(System.AppContext.BaseDirectory, "Resources");
		static readonly string[] textExtensions = { ".json", ".txt", ".bytes", ".csv", ".xml" };
		static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();
		static Dictionary<string, System.Type> componentTypes;

		public static Object Load(string path) { return Load(path, typeof(Object)); }
		public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

		// A .prefab gives a GameObject template (or the asked component on it), a text file a TextAsset,
		// any other Object type (art) a blank placeholder named after the path's last part.
		public static Object Load(string path, System.Type type)
		{
			string file = Path.Combine(Root, path);
			bool any = type == typeof(Object);
			if (any || type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
			{
				if (!cache.TryGetValue(path + ".prefab", out var o) && File.Exists(file + ".prefab"))
					cache[path + ".prefab"] = o = Prefab.Load(file + ".prefab");
				if (o != null) return any || type == typeof(GameObject) ? o : ((GameObject)o).GetComponent(type);
				if (!any) return null;
			}
			if (any || type == typeof(TextAsset))
			{
				foreach (var ext in textExtensions)
				{
					if (cache.TryGetValue(path + ext, out var t)) return t;
					if (File.Exists(file + ext))
						return cache[path + ext] = new TextAsset(File.ReadAllText(file + ext)) { name = Path.GetFileName(path) };
				}
				return null;
			}
			// Any other type gets a new blank instance named after the last part of the path,
			// whether or not a file exists. A type that can't be built caches null. Unity instead
			// loads the asset from the project and gives null when nothing of that type is at the
			// path.
			string key = type.FullName + ":" + path;
			if (!cache.TryGetValue(key, out var art))
			{
				try { art = (Object)System.Activator.CreateInstance(type, true); art.name = Path.GetFileName(path); }
				catch (System.Exception) { art = null; }
				cache[key] = art;
			}
			return art;
		}

		// Every asset of that type in the folder and its subfolders, by file name order.
		public static T[] LoadAll<T>(string path) where T : Object
		{
			var l = new List<T>();
			string dir = Path.Combine(Root, path);
			if (!Directory.Exists(dir)) return l.ToArray();
			var files = Directory.GetFiles(dir, "*", SearchOption.AllDirectories);
			System.Array.Sort(files, System.StringComparer.Ordinal);
			foreach (var f in files)
			{
				string ext = Path.GetExtension(f);
				if (ext != ".prefab" && System.Array.IndexOf(textExtensions, ext) < 0) continue;
				string rel = Path.GetRelativePath(Root, f);
				var o = Load(rel.Substring(0, rel.Length - ext.Length).Replace('\\', '/'), typeof(T)) as T;
				if (o != null) l.Add(o);
			}
			return l.ToArray();
		}

		// Component types by simple class name (game types win over stand-ins of the same name).
		internal static System.Type ComponentType(string name)
		{
			if (componentTypes == null)
			{
				componentTypes = new Dictionary<string, System.Type>();
				foreach (var asm in System.AppDomain.CurrentDomain.GetAssemblies())
				{
					System.Type[] types;
					try { types = asm.GetTypes(); } catch (ReflectionTypeLoadException e) { types = e.Types; }
					foreach (var t in types)
						if (t != null && typeof(Component).IsAssignableFrom(t) && !t.IsAbstract && !t.IsGenericTypeDefinition
							&& (!componentTypes.ContainsKey(t.Name) || t.Namespace == null))
							componentTypes[t.Name] = t;
				}
			}
			componentTypes.TryGetValue(name, out var r);
			return r;
		}
	}

	// The .prefab format (JSON: name, tag, layer, active, position, rotation, scale, components, children).
	static class Prefab
	{
		const BindingFlags All = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

		internal static GameObject Load(string file)
		{
			var json = JObject.Parse(File.ReadAllText(file));
			var sets = new List<KeyValuePair<Component, JObject>>();
			var root = Build(json, null, sets, Path.GetFileNameWithoutExtension(file));
			foreach (var s in sets)
				foreach (var p in s.Value.Properties())
					if (p.Name != "type") Set(s.Key, p.Name, p.Value, root, file);
			return root;
		}

		static GameObject Build(JObject o, Transform parent, List<KeyValuePair<Component, JObject>> sets, string defaultName)
		{
			var g = new GameObject((string)o["name"] ?? defaultName, false);
			g.tag = (string)o["tag"] ?? "Untagged";
			g.layer = (int?)o["layer"] ?? 0;
			g.active = (bool?)o["active"] ?? true;
			if (parent != null) g.transform.SetParent(parent, false);
			if (o["position"] != null) g.transform.localPosition = (Vector3)Value(o["position"], typeof(Vector3), null);
			if (o["rotation"] != null) { var e = (Vector3)Value(o["rotation"], typeof(Vector3), null); g.transform.localRotation = Quaternion.Euler(e.x, e.y, e.z); }
			if (o["scale"] != null) g.transform.localScale = (Vector3)Value(o["scale"], typeof(Vector3), null);
			if (o["components"] is JArray comps)
				foreach (JObject c in comps)
				{
					string typeName = (string)c["type"];
					var type = Resources.ComponentType(typeName);
					if (type == null) { Debug.LogError("[prefab] unknown component type " + typeName + " on " + g.name); continue; }
					sets.Add(new KeyValuePair<Component, JObject>(g.AddComponent(type), c));
				}
			if (o["children"] is JArray kids)
				foreach (JObject k in kids) Build(k, g.transform, sets, "GameObject");
			return g;
		}

		static void Set(Component c, string name, JToken token, GameObject root, string file)
		{
			MemberInfo member = null;
			System.Type type = null;
			for (var k = c.GetType(); k != null && member == null; k = k.BaseType)
			{
				var f = k.GetField(name, All | BindingFlags.DeclaredOnly);
				var p = f == null ? k.GetProperty(name, All | BindingFlags.DeclaredOnly) : null;
				if (f != null) { member = f; type = f.FieldType; }
				else if (p != null && p.CanWrite) { member = p; type = p.PropertyType; }
			}
			if (member == null) { Debug.LogError("[prefab] " + Path.GetFileName(file) + ": " + c.GetType().Name + " has no member " + name); return; }
			var value = Value(token, type, root);
			if (member is FieldInfo fi) fi.SetValue(c, value); else ((PropertyInfo)member).SetValue(c, value);
			(c.prefabMembers ?? (c.prefabMembers = new List<MemberInfo>())).Add(member);
		}

		// {"ref": "Child/Path"} → object of the prefab; {"asset": "Path"} → Resources.Load; arrays of numbers → Vector2/3, Color, Rect...
		static object Value(JToken token, System.Type type, GameObject root)
		{
			if (token.Type == JTokenType.Null) return null;
			if (token is JObject o && o["ref"] != null)
			{
				string path = (string)o["ref"];
				var t = path == "" ? root.transform : root.transform.Find(path);
				if (t == null) return null;
				if (type == typeof(GameObject) || type == typeof(Object)) return t.gameObject;
				return typeof(Transform).IsAssignableFrom(type) ? t : (object)t.gameObject.GetComponent(type);
			}
			if (token is JObject a && a["asset"] != null) return Resources.Load((string)a["asset"], type);
			if (type.IsArray || (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)))
			{
				var et = type.IsArray ? type.GetElementType() : type.GetGenericArguments()[0];
				var items = (JArray)token;
				var list = (IList)System.Activator.CreateInstance(typeof(List<>).MakeGenericType(et));
				foreach (var item in items) list.Add(Value(item, et, root));
				if (!type.IsArray) return list;
				var arr = System.Array.CreateInstance(et, list.Count);
				list.CopyTo(arr, 0);
				return arr;
			}
			if (type.IsEnum) return token.Type == JTokenType.String ? System.Enum.Parse(type, (string)token, true) : System.Enum.ToObject(type, (int)token);
			if (token is JArray nums && type.IsValueType && !type.IsPrimitive)
			{
				var args = new object[nums.Count];
				for (int i = 0; i < args.Length; i++) args[i] = (float)nums[i];
				return System.Activator.CreateInstance(type, args);
			}
			return token.ToObject(type);
		}
	}
}
