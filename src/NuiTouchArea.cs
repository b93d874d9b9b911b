/*
 * Invisible rectangular touch control. Its single TouchBox covers m_Size times m_Scale, placed
 * around the transform according to the anchors and widened by the active or inactive offset.
 * Touch box events set m_IsActive, request a sync, and are forwarded as begin, end, abort, moved
 * and not-moved events. Sync clears m_IsActive for hidden, disabled or locked areas and rebuilds
 * the box. The box also follows every move of the rendering camera. Init, reached through Create,
 * must run before Update, because it creates the box.
 */
using UnityEngine;

[AddComponentMenu("Nui/Controls/Touch Area")]
public class NuiTouchArea : NuiBaseControl
{
	public event NuiTouchArea.TouchEventHandler onTouchBegan;

	public event NuiTouchArea.TouchEventHandler onTouchEnded;

	public event NuiTouchArea.TouchEventHandler onTouchAborted;

	public event NuiTouchArea.TouchEventHandler onTouchMoved;

	public event NuiTouchArea.TouchEventHandler onTouchNotMoved;

	public static NuiTouchArea Create(string id, NuiControlRenderer renderer, Vector2 localPosition, Vector2 size)
	{
		NuiTouchArea result = NuiBaseControl.Create<NuiTouchArea>(id, renderer, localPosition);
		result.Init(size);
		return result;
	}

	public Nui.TouchOffset inactiveTouchOffset
	{
		get
		{
			return this.m_InactiveTouchOffset;
		}
		set
		{
			if (this.m_InactiveTouchOffset != value)
			{
				this.m_InactiveTouchOffset = value;
				base.SyncRequired(false);
			}
		}
	}

	public Nui.TouchOffset activeTouchOffset
	{
		get
		{
			return this.m_ActiveTouchOffset;
		}
		set
		{
			if (this.m_ActiveTouchOffset != value)
			{
				this.m_ActiveTouchOffset = value;
				base.SyncRequired(false);
			}
		}
	}

	protected void CreateTouchBoxes()
	{
		this.m_TouchBoxes = new TouchBox[1];
		this.m_TouchBoxes[0] = new TouchBox();
		this.m_TouchBoxes[0].onTouchBegan += delegate(TouchBox sender, CustomTouch touch)
		{
			this.m_IsActive = true;
			base.SyncRequired(false);
			if (this.onTouchBegan != null)
			{
				this.onTouchBegan(this, touch);
			}
		};
		this.m_TouchBoxes[0].onTouchEnded += delegate(TouchBox sender, CustomTouch touch)
		{
			this.m_IsActive = false;
			base.SyncRequired(false);
			if (this.onTouchEnded != null)
			{
				this.onTouchEnded(this, touch);
			}
		};
		this.m_TouchBoxes[0].onTouchMovedInsideToOutside += delegate(TouchBox sender, CustomTouch touch)
		{
			this.m_IsActive = false;
			base.SyncRequired(false);
			if (this.onTouchAborted != null)
			{
				this.onTouchAborted(this, touch);
			}
		};
		// Moving or holding inside only requests a sync; m_IsActive stays as the begin event set
		// it.
		this.m_TouchBoxes[0].onTouchMovedInside += delegate(TouchBox sender, CustomTouch touch)
		{
			base.SyncRequired(false);
			if (this.onTouchMoved != null)
			{
				this.onTouchMoved(this, touch);
			}
		};
		this.m_TouchBoxes[0].onTouchStationaryInside += delegate(TouchBox sender, CustomTouch touch)
		{
			base.SyncRequired(false);
			if (this.onTouchNotMoved != null)
			{
				this.onTouchNotMoved(this, touch);
			}
		};
	}

	protected void SetupRect(out Rect rect)
	{
		// The world position is truncated to 2D, so z is ignored.
		Vector2 position = this.m_Transform.position;
		// This is half the scaled size; anchor factors of 0, 1 or 2 then multiply it on each side.
		Vector2 halfSize = Vector2.Scale(this.m_Scale, this.m_Size) * 0.5f;
		Vector2[] anchorFactors = new Vector2[2];
		// With x 0, size 4 and scale 1, Left gives 0..4, Right gives -4..0, and centre gives
		// -2..2.
		if (this.m_HorizontalAnchor == Nui.HorizontalAnchor.Left)
		{
			anchorFactors[0].x = 0f;
			anchorFactors[1].x = 2f;
		}
		else if (this.m_HorizontalAnchor == Nui.HorizontalAnchor.Right)
		{
			anchorFactors[0].x = 2f;
			anchorFactors[1].x = 0f;
		}
		else
		{
			anchorFactors[1].x = (anchorFactors[0].x = 1f);
		}
		// Vertical anchors follow the same pattern: Bottom grows upward from the position, and Top
		// grows downward.
		if (this.m_VerticalAnchor == Nui.VerticalAnchor.Bottom)
		{
			anchorFactors[0].y = 0f;
			anchorFactors[1].y = 2f;
		}
		else if (this.m_VerticalAnchor == Nui.VerticalAnchor.Top)
		{
			anchorFactors[0].y = 2f;
			anchorFactors[1].y = 0f;
		}
		else
		{
			anchorFactors[1].y = (anchorFactors[0].y = 1f);
		}
		Vector2 min = Vector2.zero;
		Vector2 max = Vector2.zero;
		min = position - Vector2.Scale(halfSize, anchorFactors[0]);
		max = position + Vector2.Scale(halfSize, anchorFactors[1]);
		rect = default(Rect);
		rect.xMin = min.x;
		rect.yMin = min.y;
		rect.xMax = max.x;
		rect.yMax = max.y;
	}

	protected void SyncTouchBoxes()
	{
		if (this.m_Hidden)
		{
			this.m_TouchBoxes[0].disabled = true;
			return;
		}
		// Locked or disabled areas keep their old rect and only flip the disabled flag.
		this.m_TouchBoxes[0].disabled = (this.m_Locked || this.m_Disabled);
		if (!this.m_TouchBoxes[0].disabled)
		{
			Rect rect;
			this.SetupRect(out rect);
			// The inactive offset applies before a touch begins; the active offset applies while
			// the touch is held.
			if (!this.m_IsActive)
			{
				rect.xMin -= this.m_InactiveTouchOffset.m_Left;
				rect.yMin -= this.m_InactiveTouchOffset.m_Bottom;
				rect.xMax += this.m_InactiveTouchOffset.m_Right;
				rect.yMax += this.m_InactiveTouchOffset.m_Top;
			}
			else
			{
				rect.xMin -= this.m_ActiveTouchOffset.m_Left;
				rect.yMin -= this.m_ActiveTouchOffset.m_Bottom;
				rect.xMax += this.m_ActiveTouchOffset.m_Right;
				rect.yMax += this.m_ActiveTouchOffset.m_Top;
			}
			this.m_TouchBoxes[0].rect = NuiHelper.TransformTouchBoxRect(rect, this.m_Renderer);
		}
	}

	protected override void Sync()
	{
		// The rect comes from the transform rather than from sprites, so the box can be rebuilt
		// before base.Sync.
		if (this.m_IsActive && (this.m_Disabled || this.m_Locked || this.m_Hidden))
		{
			this.m_IsActive = false;
		}
		this.SyncTouchBoxes();
		base.Sync();
	}

	protected override void Update()
	{
		base.Update();
		// Input is fed only while the area is visible, enabled and unlocked, and only when at
		// least one touch exists.
		if (!this.m_Hidden && !this.m_Disabled && !this.m_Locked && CustomInput.touchCount > 0)
		{
			if (this.m_MultiTouch)
			{
				this.m_TouchBoxes[0].Update(CustomInput.touches);
				return;
			}
			this.m_TouchBoxes[0].Update(CustomInput.GetTouch(0));
		}
	}

	private void OnApplicationPause(bool isPaused)
	{
		// A pause drops the active state so the area does not resume active.
		if (isPaused)
		{
			this.m_IsActive = false;
			base.SyncRequired(false);
		}
	}

	protected void Init(Vector2 size)
	{
		// The size must be set before the first sync, because SetupRect reads it.
		this.m_Size = size;
		this.CreateTouchBoxes();
		this.m_Renderer.renderingCamera.onPositionChanged += this.OnCameraPositionChanged;
		base.SyncRequired(false);
	}

	private void OnCameraPositionChanged(NuiCamera sender)
	{
		// Unity's overloaded == is true once the component is destroyed, so the handler removes
		// itself in that case.
		if (this == null)
		{
			sender.onPositionChanged -= this.OnCameraPositionChanged;
			return;
		}
		this.SyncTouchBoxes();
	}

	protected bool m_IsActive;

	protected Nui.TouchOffset m_InactiveTouchOffset;

	protected Nui.TouchOffset m_ActiveTouchOffset;

	public delegate void TouchEventHandler(NuiTouchArea sender, CustomTouch touch);
}
