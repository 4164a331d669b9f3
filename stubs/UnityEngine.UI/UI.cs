// Stand-in for UnityEngine.UI (Graphic, Text, Image, Button, InputField, ScrollRect): value holders, nothing is drawn (no Unity here).
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public abstract class Graphic : UIBehaviour
	{
		public virtual Color color { get; set; } = Color.white;
	}

	public abstract class MaskableGraphic : Graphic
	{
	}

	public class Text : MaskableGraphic
	{
		public virtual string text { get; set; } = "";
	}

	public class Image : MaskableGraphic
	{
		public enum Type { Simple }
		public Sprite sprite { get; set; }
		public Type type { get; set; }
	}

	public class Selectable : UIBehaviour
	{
		public bool interactable { get; set; } = true;
	}

	public class Button : Selectable
	{
	}

	public class InputField : Selectable
	{
		string _text = "";
		public string text { get { return _text; } set { _text = value ?? ""; } }
	}

	public class ScrollRect : UIBehaviour
	{
		/// <summary>
		/// A plain stored value here, unclamped, that moves nothing; Unity derives it from the
		/// content and viewport and scrolls the content when it is set.
		/// </summary>
		public Vector2 normalizedPosition { get; set; }
		public float verticalNormalizedPosition { get { return normalizedPosition.y; } set { normalizedPosition = new Vector2(normalizedPosition.x, value); } }
	}
}
