// Stand-in for UnityEngine's Input, Touch, KeyCode, Camera and Screen (no Unity here): input comes from the host.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public Vector2 position { get; set; }
		public TouchPhase phase { get; set; }
		public int fingerId { get; set; }
	}

	public enum KeyCode
	{
		None = 0, Escape = 27, Space = 32,
		F1 = 282, F2
	}

	// Host events are queued; each frame takes at most one mouse event and one touch event (of one finger; the others stay).
	public static class Input
	{
		static readonly Queue<KeyValuePair<Vector3, bool>> mouseQueue = new Queue<KeyValuePair<Vector3, bool>>();
		static readonly Queue<Touch> touchQueue = new Queue<Touch>();
		static Vector3 mouse;
		static bool held, down, up;
		static readonly List<Touch> touchList = new List<Touch>();
		static HashSet<KeyCode> pendingKeys = new HashSet<KeyCode>(), keysDown = new HashSet<KeyCode>();
		static GameObject hover, pressed;

		public static Vector3 mousePosition { get { return mouse; } }
		/// <summary>
		/// Only button 0 can be down here; Unity also tracks buttons 1 and 2.
		/// </summary>
		public static bool GetMouseButton(int button) { return button == 0 && held; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && up; }
		public static int touchCount { get { return touchList.Count; } }
		public static Touch GetTouch(int index) { return touchList[index]; }
		public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }

		// Host: the mouse (button 0) at a screen pixel, held or not.
		public static void HostMouse(Vector3 screenPos, bool buttonHeld) { mouseQueue.Enqueue(new KeyValuePair<Vector3, bool>(screenPos, buttonHeld)); }
		// Host: a finger, 0 unless given (it does not move the mouse; call HostMouse too for that).
		public static void HostTouch(TouchPhase phase, Vector2 screenPos, int finger = 0) { touchQueue.Enqueue(new Touch { phase = phase, position = screenPos, fingerId = finger }); }
		// Host: a key pressed for the next frame.
		public static void HostKey(KeyCode key) { pendingKeys.Add(key); }

		internal static void BeginFrame()
		{
			var previous = keysDown; keysDown = pendingKeys; pendingKeys = previous; pendingKeys.Clear();
			if (touchQueue.Count > 0)
			{
				var e = touchQueue.Dequeue();
				int i = touchList.FindIndex(t => t.fingerId == e.fingerId);
				if (i < 0) touchList.Add(e); else touchList[i] = e;
			}
			bool moved = mouseQueue.Count > 0;
			if (moved)
			{
				var e = mouseQueue.Dequeue();
				mouse = e.Key;
				down = e.Value && !held;
				up = !e.Value && held;
				held = e.Value;
			}
			if (moved || held) Pointer();
		}

		// OnMouseEnter/Exit/Down/Drag/Up(AsButton) to the collider under the pointer, as Unity's SendMouseEvents.
		static void Pointer()
		{
			var cam = Camera.main;
			Collider2D hit = Physics2D.OverlapPoint(cam.ScreenToWorldPoint(mouse));
			GameObject over = hit != null ? hit.gameObject : null;
			if (over != hover)
			{
				if (hover != null) hover.SendMessage("OnMouseExit", SendMessageOptions.DontRequireReceiver);
				hover = over;
				if (over != null) over.SendMessage("OnMouseEnter", SendMessageOptions.DontRequireReceiver);
			}
			if (down) { pressed = over; if (over != null) over.SendMessage("OnMouseDown", SendMessageOptions.DontRequireReceiver); }
			else if (held && pressed != null) pressed.SendMessage("OnMouseDrag", SendMessageOptions.DontRequireReceiver);
			if (up && pressed != null)
			{
				var p = pressed;
				pressed = null;
				p.SendMessage("OnMouseUp", SendMessageOptions.DontRequireReceiver);
				if (p == over) p.SendMessage("OnMouseUpAsButton", SendMessageOptions.DontRequireReceiver);
			}
		}

		internal static void EndFrame()
		{
			keysDown.Clear();
			down = up = false;
			touchList.RemoveAll(t => t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled);
			for (int i = 0; i < touchList.Count; i++)
			{
				var touch = touchList[i];
				touch.phase = TouchPhase.Stationary;
				touchList[i] = touch;
			}
		}

	}

	public static class Screen
	{
		/// <summary>
		/// The size is fixed here; Unity gives the current window or device resolution.
		/// </summary>
		public static int width { get { return 720; } }
		public static int height { get { return 1280; } }
	}

	// Orthographic camera: world = camera position + (screen - centre) * 2 * orthographicSize / Screen.height.
	public sealed class Camera : Behaviour
	{
		static Camera mainCamera;
		public float orthographicSize = 5f;

		// The enabled camera tagged "MainCamera"; if the scene has none, one is made at (0,0,-10).
		public static Camera main
		{
			get
			{
				if (mainCamera != null && mainCamera._enabled && mainCamera.gameObject.Live && mainCamera.CompareTag("MainCamera")) return mainCamera;
				foreach (var g in Engine.SceneObjects())
				{
					var c = g.Live && g.tag == "MainCamera" ? g.GetComponent<Camera>() : null;
					if (c != null && c._enabled) return mainCamera = c;
				}
				// Unity returns null when no enabled camera is tagged MainCamera; this stub
				// creates one instead.
				var go = new GameObject("Main Camera") { tag = "MainCamera" };
				go.transform.position = new Vector3(0, 0, -10);
				return mainCamera = go.AddComponent<Camera>();
			}
		}

		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			float k = 2f * orthographicSize / Screen.height;
			var c = transform.position;
			return new Vector3(c.x + (p.x - Screen.width / 2f) * k, c.y + (p.y - Screen.height / 2f) * k, c.z + p.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 w)
		{
			float k = Screen.height / (2f * orthographicSize);
			var c = transform.position;
			return new Vector3((w.x - c.x) * k + Screen.width / 2f, (w.y - c.y) * k + Screen.height / 2f, w.z - c.z);
		}
	}
}
