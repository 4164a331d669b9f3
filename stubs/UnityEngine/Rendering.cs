// Stand-in for UnityEngine's rendering and art types (renderers, particles, materials, sprites, textures): value holders, nothing is drawn (no Unity here).
namespace UnityEngine
{
	public enum TextureFormat { RGB24 = 3 }
	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter }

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
		/// <summary>
		/// ReadPixels and Apply do nothing here, unlike Unity, which copies screen pixels into the
		/// texture and uploads the changes.
		/// </summary>
		public void ReadPixels(Rect source, int destX, int destY) { }
		public void Apply() { }
	}

	public class Sprite : Object
	{
		public Rect rect { get; set; } = new Rect(0, 0, 100, 100);
		public float pixelsPerUnit { get; set; } = 100f;
		public Bounds bounds { get { return new Bounds(Vector3.zero, new Vector3(rect.width / pixelsPerUnit, rect.height / pixelsPerUnit, 0)); } }
	}

	public class Material : Object
	{
		public Material() { }
		public Color color { get; set; } = Color.white;
		public void SetTextureOffset(string name, Vector2 offset) { }
	}

	public class Renderer : Component
	{
		Material _material;
		public bool enabled { get; set; } = true;
		public Material material { get { if (_material == null) _material = new Material(); return _material; } set { _material = value; } }
		protected virtual Vector3 LocalSize { get { return Vector3.one; } }
		/// <summary>
		/// Ignores rotation here, unlike Unity, whose world bounds enclose the rotated renderer.
		/// </summary>
		public Bounds bounds { get { Vector3 s = transform.lossyScale; return new Bounds(transform.position, Vector3.Scale(LocalSize, new Vector3(Mathf.Abs(s.x), Mathf.Abs(s.y), Mathf.Abs(s.z)))); } }
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite { get; set; }
		public Color color { get; set; } = Color.white;
		protected override Vector3 LocalSize { get { return sprite != null ? sprite.bounds.size : Vector3.zero; } }
	}

	public class LineRenderer : Renderer
	{
		Vector3[] _positions = new Vector3[2];
		public int positionCount { get { return _positions.Length; } set { System.Array.Resize(ref _positions, value); } }
		public void SetPosition(int index, Vector3 position) { if (index >= 0 && index < _positions.Length) _positions[index] = position; }
	}

	public class TrailRenderer : Renderer
	{
		public float time { get; set; } = 5f;
	}

	// Plays for `duration` seconds of game time (forever when looping); nothing is emitted.
	// As in the engine, the top-level duration only reads: it is set through `main` (a prefab's "duration" loads through the private setter).
	public class ParticleSystem : Component
	{
		[System.Obsolete("set through main")]
		public float duration { get; private set; } = 5f;
		public MainModule main { get { return new MainModule(this); } }

		public struct MainModule
		{
			readonly ParticleSystem _system;
			internal MainModule(ParticleSystem system) { _system = system; }
			public float duration { get { return _system.duration; } set { _system.duration = value; } }
		}
	}
}
