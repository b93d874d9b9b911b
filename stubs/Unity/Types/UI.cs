// Stand-in for Unity's uGUI (UnityEngine.UI, UnityEngine.EventSystems), Canvas, CanvasGroup and RectTransform layout
// members; nothing is drawn: the components keep the values the game sets, RectTransform.GetWorldCorners places a rect
// under a screen-space canvas (world units = screen pixels), a GridLayoutGroup drives its active children into cells,
// and Button.onClick.Invoke() raises a click.
using System;
using UnityEngine.Events;

namespace UnityEngine
{
	public sealed class Canvas : Behaviour
	{
		/// <summary>A screen-space canvas covers the whole screen.</summary>
		public Rect pixelRect => new Rect(0f, 0f, Screen.width, Screen.height);

		/// <summary>Screen pixels per canvas unit (what a CanvasScaler sets).</summary>
		public float scaleFactor { get; set; } = 1f;
	}

	public sealed class CanvasGroup : Behaviour
	{
	}

	public partial class RectTransform
	{
		public enum Axis { Vertical = 1 }

		public Vector2 anchorMin { get; set; } = new Vector2(0.5f, 0.5f);
		public Vector2 anchorMax { get; set; } = new Vector2(0.5f, 0.5f);
		public Vector2 pivot { get; set; } = new Vector2(0.5f, 0.5f);
		public Vector2 anchoredPosition { get; set; }
		public Vector2 sizeDelta { get; set; } = new Vector2(100f, 100f);

		/// <summary>The size of the parent rect (the screen for a root), which stretched anchors take a share of.</summary>
		Vector2 ParentSize()
		{
			RectTransform p = parent as RectTransform;
			return p != null ? p.rect.size : new Vector2(Screen.width, Screen.height);
		}

		/// <summary>Local rect: the anchor span of the parent plus sizeDelta, placed around the pivot; a canvas covers the screen.</summary>
		public Rect rect
		{
			get
			{
				Canvas canvas = GetComponent<Canvas>();
				Vector2 size = canvas != null ? new Vector2(Screen.width, Screen.height) / canvas.scaleFactor
					: Vector2.Scale(ParentSize(), anchorMax - anchorMin) + sizeDelta;
				return new Rect(-pivot.x * size.x, -pivot.y * size.y, size.x, size.y);
			}
		}

		/// <summary>Bottom-left, top-left, top-right, bottom-right; under a screen-space canvas world units are screen pixels.</summary>
		public void GetWorldCorners(Vector3[] fourCornersArray)
		{
			Rect r = WorldRect(out float _);
			fourCornersArray[0] = new Vector3(r.xMin, r.yMin);
			fourCornersArray[1] = new Vector3(r.xMin, r.yMax);
			fourCornersArray[2] = new Vector3(r.xMax, r.yMax);
			fourCornersArray[3] = new Vector3(r.xMax, r.yMin);
		}

		// The rect in screen pixels, and the pixels per local unit (the canvas's scale factor; scales and rotations
		// below it are not applied). A layout group places this rect first, as the canvas's layout pass does.
		Rect WorldRect(out float scale)
		{
			Canvas canvas = GetComponent<Canvas>();
			RectTransform p = parent as RectTransform;
			if (canvas != null || p == null)
			{
				scale = canvas != null ? canvas.scaleFactor : 1f;
				return new Rect(0f, 0f, Screen.width, Screen.height);
			}
			UI.GridLayoutGroup grid = p.GetComponent<UI.GridLayoutGroup>();
			if (grid != null && grid.isActiveAndEnabled) grid.SetLayout();
			Rect pw = p.WorldRect(out scale), pr = p.rect, r = rect;
			Vector2 pivotPos = pr.min + Vector2.Scale(pr.size, anchorMin + Vector2.Scale(anchorMax - anchorMin, pivot)) + anchoredPosition;
			return new Rect(pw.x + (pivotPos.x + r.x - pr.x) * scale, pw.y + (pivotPos.y + r.y - pr.y) * scale, r.width * scale, r.height * scale);
		}

		public void SetSizeWithCurrentAnchors(Axis axis, float size)
		{
			int i = (int)axis;
			Vector2 d = sizeDelta;
			d[i] = size - ParentSize()[i] * (anchorMax[i] - anchorMin[i]);
			sizeDelta = d;
		}
	}
}

namespace UnityEngine.EventSystems
{
	public abstract class UIBehaviour : MonoBehaviour
	{
	}

	public class EventSystem : UIBehaviour
	{
		public static EventSystem current { get; set; }

		protected virtual void OnEnable()
		{
			if (current == null)
				current = this;
		}

		protected virtual void OnDisable()
		{
			if (current == this)
				current = null;
		}
	}

	public abstract class BaseInputModule : UIBehaviour
	{
	}

	public class StandaloneInputModule : BaseInputModule
	{
	}
}

namespace UnityEngine.UI
{
	using UnityEngine.EventSystems;

	public abstract class Graphic : UIBehaviour
	{
		public virtual Color color { get; set; } = Color.white;
	}

	public abstract class MaskableGraphic : Graphic
	{
	}

	public class Image : MaskableGraphic
	{
	}

	public class RawImage : MaskableGraphic
	{
		public Texture texture { get; set; }
	}

	public class Text : MaskableGraphic
	{
		string m_Text = "";

		public virtual string text { get { return m_Text; } set { m_Text = value ?? ""; } }
		public int fontSize { get; set; } = 14;
	}

	public class Selectable : UIBehaviour
	{
		public bool interactable { get; set; } = true;
	}

	public class Button : Selectable
	{
		[Serializable]
		public class ButtonClickedEvent : UnityEvent { }

		public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();
	}

	public class ScrollRect : UIBehaviour
	{
		public RectTransform content { get; set; }
		public bool vertical { get; set; } = true;
	}

	public abstract class LayoutGroup : UIBehaviour
	{
	}

	public class GridLayoutGroup : LayoutGroup
	{
		public enum Constraint { Flexible = 0, FixedColumnCount = 1 }

		public Vector2 cellSize { get; set; } = new Vector2(100f, 100f);
		public Vector2 spacing { get; set; } = Vector2.zero;
		public Constraint constraint { get; set; } = Constraint.Flexible;
		int m_ConstraintCount = 2;
		public int constraintCount { get { return m_ConstraintCount; } set { m_ConstraintCount = Math.Max(1, value); } }

		/// <summary>Puts the active children in cells, row by row from the upper left corner (no padding).</summary>
		internal void SetLayout()
		{
			RectTransform rt = (RectTransform)transform;
			Vector2 step = cellSize + spacing;
			int columns = constraint == Constraint.FixedColumnCount ? constraintCount : Math.Max(1, (int)((rt.rect.width + spacing.x) / step.x));
			int i = 0;
			for (int c = 0; c < rt.childCount; c++)
			{
				if (!(rt.GetChild(c) is RectTransform child) || !child.gameObject.activeSelf) continue;
				child.anchorMin = child.anchorMax = new Vector2(0f, 1f);
				child.sizeDelta = cellSize;
				child.anchoredPosition = new Vector2(i % columns * step.x + child.pivot.x * cellSize.x, -(i / columns) * step.y - (1f - child.pivot.y) * cellSize.y);
				i++;
			}
		}
	}
}
