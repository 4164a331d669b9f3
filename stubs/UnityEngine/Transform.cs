// Stand-in for UnityEngine's Transform and RectTransform (no Unity here): hierarchy, local/world position, rotation, scale.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		internal Transform parentT;
		internal readonly List<Transform> children = new List<Transform>();
		Vector3 lp = Vector3.zero, ls = Vector3.one;
		Quaternion lr = Quaternion.identity;

		internal Transform() { }

		public Transform parent { get { return parentT; } set { SetParent(value, true); } }
		public Transform root { get { var t = this; while (t.parentT != null) t = t.parentT; return t; } }
		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }
		/// <summary>
		/// Enumerates a copy of the child list, so reparenting or destroying children inside a
		/// foreach skips none, unlike Unity's enumerator, which reads children by index as it goes.
		/// </summary>
		public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }

		public void SetParent(Transform p) { SetParent(p, true); }
		public void SetParent(Transform p, bool worldPositionStays)
		{
			if ((object)p == parentT) return;
			Vector3 wp = position, ws = lossyScale;
			Quaternion wr = rotation;
			bool was = gameObject.Live;
			if (parentT != null) parentT.children.Remove(this);
			parentT = p;
			if (p != null) p.children.Add(this);
			if (worldPositionStays)
			{
				position = wp;
				rotation = wr;
				ls = p == null ? ws : Div(ws, p.lossyScale);
			}
			Engine.ActiveChanged(gameObject, was);
		}

		public Vector3 localPosition { get { return lp; } set { lp = value; } }
		public Quaternion localRotation { get { return lr; } set { lr = value; } }
		public Vector3 localScale { get { return ls; } set { ls = value; } }
		public Vector3 localEulerAngles { get { return lr.eulerAngles; } set { lr = Quaternion.Euler(value.x, value.y, value.z); } }
		public Vector3 position
		{
			get { return parentT == null ? lp : parentT.TransformPoint(lp); }
			set { lp = parentT == null ? value : parentT.InverseTransformPoint(value); }
		}
		public Quaternion rotation
		{
			get { return parentT == null ? lr : parentT.rotation * lr; }
			set { lr = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * value; }
		}
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value.x, value.y, value.z); } }
		public Vector3 lossyScale { get { return parentT == null ? ls : Mul(parentT.lossyScale, ls); } }

		public Vector3 TransformPoint(Vector3 p)
		{
			var w = lr * Mul(ls, p) + lp;
			return parentT == null ? w : parentT.TransformPoint(w);
		}
		public Vector3 InverseTransformPoint(Vector3 p)
		{
			if (parentT != null) p = parentT.InverseTransformPoint(p);
			return Div(Quaternion.Inverse(lr) * (p - lp), ls);
		}

		// "a/b" by child names; inactive children are found too.
		public Transform Find(string n)
		{
			var cur = this;
			foreach (var part in n.Split('/'))
			{
				cur = cur.children.Find(c => c.gameObject.name == part);
				if (cur == null) return null;
			}
			return cur;
		}
		public void SetSiblingIndex(int index)
		{
			if (parentT == null) return;
			var l = parentT.children;
			l.Remove(this);
			l.Insert(index < 0 ? 0 : index > l.Count ? l.Count : index, this);
		}
		public void SetAsFirstSibling() { SetSiblingIndex(0); }
		public void SetAsLastSibling() { SetSiblingIndex(int.MaxValue); }

		internal virtual void CopyFrom(Transform s) { lp = s.lp; lr = s.lr; ls = s.ls; }
		static Vector3 Mul(Vector3 a, Vector3 b) { return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z); }
		static Vector3 Div(Vector3 a, Vector3 b) { return new Vector3(b.x == 0 ? 0 : a.x / b.x, b.y == 0 ? 0 : a.y / b.y, b.z == 0 ? 0 : a.z / b.z); }
	}

	// UI transform: plain values; anchoredPosition is the local position (anchors at the parent's centre).
	public sealed class RectTransform : Transform
	{
		public Vector2 sizeDelta { get; set; } = new Vector2(100, 100);
		public Vector2 anchorMin { get; set; } = new Vector2(0.5f, 0.5f);
		public Vector2 anchorMax { get; set; } = new Vector2(0.5f, 0.5f);
		public Vector2 pivot { get; set; } = new Vector2(0.5f, 0.5f);
		public Vector2 anchoredPosition
		{
			get { return new Vector2(localPosition.x, localPosition.y); }
			set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
		}
		/// <summary>
		/// Built from pivot and sizeDelta only, ignoring anchorMin and anchorMax, whereas in Unity
		/// stretched anchors add the parent's size to the rect.
		/// </summary>
		public Rect rect { get { return new Rect(-pivot.x * sizeDelta.x, -pivot.y * sizeDelta.y, sizeDelta.x, sizeDelta.y); } }

		internal override void CopyFrom(Transform s)
		{
			base.CopyFrom(s);
			if (s is RectTransform r) { sizeDelta = r.sizeDelta; anchorMin = r.anchorMin; anchorMax = r.anchorMax; pivot = r.pivot; }
		}
	}
}
