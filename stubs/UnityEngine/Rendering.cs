// Stand-in for UnityEngine's rendering and art types (renderers, particles, materials, sprites, textures): value holders, nothing is drawn (no Unity here).
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TextureFormat { Alpha8 = 1, RGB24 = 3, RGBA32 = 4, ARGB32 = 5 }
	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

	public class Shader : Object
	{
		public static Shader Find(string name) { return new Shader { name = name }; }
	}

	public class Texture : Object
	{
		public virtual int width { get; set; } = 100;
		public virtual int height { get; set; } = 100;
	}

	public class Texture2D : Texture
	{
		public Texture2D() { }
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
		public Texture2D(int width, int height, TextureFormat format, bool mipChain) : this(width, height) { }
		public void ReadPixels(Rect source, int destX, int destY) { }
		public void Apply() { }
	}

	public class Sprite : Object
	{
		public Texture2D texture { get; set; }
		public Rect rect { get; set; } = new Rect(0, 0, 100, 100);
		public float pixelsPerUnit { get; set; } = 100f;
		public Bounds bounds { get { return new Bounds(Vector3.zero, new Vector3(rect.width / pixelsPerUnit, rect.height / pixelsPerUnit, 0)); } }
	}

	public class Font : Object { }

	public class Material : Object
	{
		readonly Dictionary<string, object> _props = new Dictionary<string, object>();
		public Material() { }
		public Material(Shader shader) { this.shader = shader; }
		public Material(Material source) { shader = source.shader; color = source.color; mainTexture = source.mainTexture; foreach (var p in source._props) _props[p.Key] = p.Value; }
		public Shader shader { get; set; }
		public Color color { get; set; } = Color.white;
		public Texture mainTexture { get; set; }
		public void SetFloat(string name, float value) { _props[name] = value; }
		public float GetFloat(string name) { object v; return _props.TryGetValue(name, out v) && v is float ? (float)v : 0f; }
		public void SetColor(string name, Color value) { _props[name] = value; }
		public Color GetColor(string name) { object v; return _props.TryGetValue(name, out v) && v is Color ? (Color)v : Color.clear; }
		public void SetTextureOffset(string name, Vector2 offset) { _props[name + "_ST"] = offset; }
		public Vector2 GetTextureOffset(string name) { object v; return _props.TryGetValue(name + "_ST", out v) ? (Vector2)v : Vector2.zero; }
	}

	public class Renderer : Component
	{
		Material _material;
		public bool enabled { get; set; } = true;
		public int sortingOrder { get; set; }
		public string sortingLayerName { get; set; } = "Default";
		public Material sharedMaterial { get { return _material; } set { _material = value; } }
		public Material material { get { if (_material == null) _material = new Material(); return _material; } set { _material = value; } }
		public bool isVisible { get { return enabled && gameObject.activeSelf; } }
		protected virtual Vector3 LocalSize { get { return Vector3.one; } }
		public Bounds bounds { get { Vector3 s = transform.lossyScale; return new Bounds(transform.position, Vector3.Scale(LocalSize, new Vector3(Mathf.Abs(s.x), Mathf.Abs(s.y), Mathf.Abs(s.z)))); } }
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite { get; set; }
		public Color color { get; set; } = Color.white;
		public bool flipX { get; set; }
		public bool flipY { get; set; }
		protected override Vector3 LocalSize { get { return sprite != null ? sprite.bounds.size : Vector3.zero; } }
	}

	public class LineRenderer : Renderer
	{
		Vector3[] _positions = new Vector3[2];
		public float startWidth { get; set; } = 1f;
		public float endWidth { get; set; } = 1f;
		public Color startColor { get; set; } = Color.white;
		public Color endColor { get; set; } = Color.white;
		public bool useWorldSpace { get; set; } = true;
		public int positionCount { get { return _positions.Length; } set { System.Array.Resize(ref _positions, value); } }
		public void SetVertexCount(int count) { positionCount = count; }
		public void SetPosition(int index, Vector3 position) { if (index >= 0 && index < _positions.Length) _positions[index] = position; }
		public Vector3 GetPosition(int index) { return _positions[index]; }
		public void SetWidth(float start, float end) { startWidth = start; endWidth = end; }
		public void SetColors(Color start, Color end) { startColor = start; endColor = end; }
	}

	public class TrailRenderer : Renderer
	{
		public float time { get; set; } = 5f;
		public float startWidth { get; set; } = 1f;
		public float endWidth { get; set; } = 1f;
		public void Clear() { }
	}

	// Plays for `duration` seconds of game time (forever when looping); nothing is emitted.
	public class ParticleSystem : Component
	{
		float _start;
		bool _playing;
		public float duration { get; set; } = 5f;
		public bool loop { get; set; }
		public bool playOnAwake { get; set; } = true;
		public bool isPlaying { get { return _playing && (loop || Time.time - _start < duration); } }
		public bool isStopped { get { return !isPlaying; } }
		public void Play() { Play(true); }
		public void Play(bool withChildren) { _playing = true; _start = Time.time; if (withChildren) Children(p => p.Play(false)); }
		public void Stop() { Stop(true); }
		public void Stop(bool withChildren) { _playing = false; if (withChildren) Children(p => p.Stop(false)); }
		public void Clear() { Clear(true); }
		public void Clear(bool withChildren) { }
		public void Pause() { _playing = false; }
		public void Simulate(float t) { }
		void Children(System.Action<ParticleSystem> f) { foreach (ParticleSystem p in GetComponentsInChildren<ParticleSystem>()) if (p != this) f(p); }
	}
}
