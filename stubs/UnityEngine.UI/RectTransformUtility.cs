// Stand-in for UnityEngine's RectTransformUtility (screen point <-> rect space through an orthographic camera) (no Unity here).
namespace UnityEngine
{
	public static class RectTransformUtility
	{
		// With a camera the screen point goes through cam.ScreenToWorldPoint; with null it is taken as world units (overlay canvas).
		public static bool ScreenPointToWorldPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector3 worldPoint)
		{
			Vector3 w = cam != null ? cam.ScreenToWorldPoint(new Vector3(screenPoint.x, screenPoint.y, 0)) : (Vector3)screenPoint;
			w.z = rect.position.z;
			worldPoint = w;
			return true;
		}

		public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
		{
			Vector3 w;
			ScreenPointToWorldPointInRectangle(rect, screenPoint, cam, out w);
			Vector3 l = Quaternion.Inverse(rect.rotation) * (w - rect.position);
			Vector3 s = rect.lossyScale;
			localPoint = new Vector2(s.x != 0 ? l.x / s.x : 0, s.y != 0 ? l.y / s.y : 0);
			return true;
		}
	}
}
