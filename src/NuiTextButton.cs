/*
 * Text button control built on NuiText. A single TouchBox follows the combined rect of the
 * button's visible sprites. Its begin, end and drag-out events set m_IsDown, request a sync, and
 * are forwarded as onTouchBegan, onTouchEnded and onTouchAborted. Sync chooses the up, down or
 * locked colour before the base sync, then rebuilds the touch box. The box is also rebuilt
 * whenever the rendering camera moves. Init, reached through Create, must run before Update or
 * SyncTouchBoxes, because both index the box it creates.
 */
using UnityEngine;

[AddComponentMenu("Nui/Controls/Text Button")]
public class NuiTextButton : NuiText
{
	public event NuiTextButton.TouchEventHandler onTouchBegan;

	public event NuiTextButton.TouchEventHandler onTouchEnded;

	public event NuiTextButton.TouchEventHandler onTouchAborted;

	public static NuiTextButton Create(string id, NuiControlRenderer renderer, Vector2 localPosition, string text, Vector2 scale, Color[] colours, float depth)
	{
		NuiTextButton result = NuiBaseControl.Create<NuiTextButton>(id, renderer, localPosition);
		result.Init(text, scale, colours, depth);
		return result;
	}

	public static NuiTextButton Create(string id, NuiControlRenderer renderer, Vector2 localPosition, string text, float scale, Color[] colours, float depth)
	{
		// Uniform-scale overload: a scale of 2 becomes (2, 2).
		return NuiTextButton.Create(id, renderer, localPosition, text, new Vector2(scale, scale), colours, depth);
	}

	public Color upColour
	{
		get
		{
			return this.m_UpColour;
		}
		set
		{
			// Setting an unchanged value skips the sync request.
			if (this.m_UpColour != value)
			{
				this.m_UpColour = value;
				base.SyncRequired(false);
			}
		}
	}

	public Color downColour
	{
		get
		{
			return this.m_DownColour;
		}
		set
		{
			if (this.m_DownColour != value)
			{
				this.m_DownColour = value;
				base.SyncRequired(false);
			}
		}
	}

	public Color lockedColour
	{
		get
		{
			return this.m_LockedColour;
		}
		set
		{
			if (this.m_LockedColour != value)
			{
				this.m_LockedColour = value;
				base.SyncRequired(false);
			}
		}
	}

	public Nui.TouchOffset upTouchOffset
	{
		get
		{
			return this.m_UpTouchOffset;
		}
		set
		{
			// The up offset widens the touch box while the button is not pressed.
			if (this.m_UpTouchOffset != value)
			{
				this.m_UpTouchOffset = value;
				base.SyncRequired(false);
			}
		}
	}

	public Nui.TouchOffset downTouchOffset
	{
		get
		{
			return this.m_DownTouchOffset;
		}
		set
		{
			// The down offset replaces the up offset while the button is pressed, so the box can
			// grow once it is held.
			if (this.m_DownTouchOffset != value)
			{
				this.m_DownTouchOffset = value;
				base.SyncRequired(false);
			}
		}
	}

	protected void CreateTouchBoxes()
	{
		// There is exactly one touch box, and every other method addresses it as index 0.
		this.m_TouchBoxes = new TouchBox[1];
		this.m_TouchBoxes[0] = new TouchBox();
		this.m_TouchBoxes[0].onTouchBegan += delegate(TouchBox sender, CustomTouch touch)
		{
			this.m_IsDown = true;
			base.SyncRequired(false);
			if (this.onTouchBegan != null)
			{
				this.onTouchBegan(this, touch);
			}
		};
		this.m_TouchBoxes[0].onTouchEnded += delegate(TouchBox sender, CustomTouch touch)
		{
			this.m_IsDown = false;
			base.SyncRequired(false);
			if (this.onTouchEnded != null)
			{
				this.onTouchEnded(this, touch);
			}
		};
		// Dragging out of the box releases the button and reports the release through
		// onTouchAborted.
		this.m_TouchBoxes[0].onTouchMovedInsideToOutside += delegate(TouchBox sender, CustomTouch touch)
		{
			this.m_IsDown = false;
			base.SyncRequired(false);
			if (this.onTouchAborted != null)
			{
				this.onTouchAborted(this, touch);
			}
		};
	}

	protected void SyncTouchBoxes()
	{
		// Hidden disables the box outright and leaves its rect as it was.
		if (this.m_Hidden)
		{
			this.m_TouchBoxes[0].disabled = true;
			return;
		}
		// Locked or disabled also turns the box off, and the rect is recomputed only while the box
		// is enabled.
		this.m_TouchBoxes[0].disabled = (this.m_Locked || this.m_Disabled);
		if (!this.m_TouchBoxes[0].disabled)
		{
			Rect rect = default(Rect);
			int visibleCount = 0;
			SPRITE[] sprites = this.m_Sprites;
			for (int i = 0; i < sprites.Length; i++)
			{
				SPRITE sprite = sprites[i];
				if (sprite != null && !sprite.hidden)
				{
					Rect spriteRect = sprite.GetRect();
					// The first visible sprite seeds the union, so the default zero rect never
					// stretches the bounds toward the origin.
					if (visibleCount == 0)
					{
						rect = spriteRect;
					}
					else
					{
						if (spriteRect.xMin < rect.xMin)
						{
							rect.xMin = spriteRect.xMin;
						}
						if (spriteRect.xMax > rect.xMax)
						{
							rect.xMax = spriteRect.xMax;
						}
						if (spriteRect.yMin < rect.yMin)
						{
							rect.yMin = spriteRect.yMin;
						}
						if (spriteRect.yMax > rect.yMax)
						{
							rect.yMax = spriteRect.yMax;
						}
					}
					visibleCount++;
				}
			}
			// Offsets push each edge outward. For example, a left offset of 10 turns xMin 0 into
			// -10.
			if (visibleCount > 0)
			{
				if (this.m_IsDown)
				{
					rect.xMin -= this.m_DownTouchOffset.m_Left;
					rect.yMin -= this.m_DownTouchOffset.m_Bottom;
					rect.xMax += this.m_DownTouchOffset.m_Right;
					rect.yMax += this.m_DownTouchOffset.m_Top;
				}
				else
				{
					rect.xMin -= this.m_UpTouchOffset.m_Left;
					rect.yMin -= this.m_UpTouchOffset.m_Bottom;
					rect.xMax += this.m_UpTouchOffset.m_Right;
					rect.yMax += this.m_UpTouchOffset.m_Top;
				}
				// The rect is shifted by the camera offset computed in NuiHelper.
				this.m_TouchBoxes[0].rect = NuiHelper.TransformTouchBoxRect(rect, this.m_Renderer);
				return;
			}
			// With no visible sprite there is nothing to touch, so the box is disabled.
			this.m_TouchBoxes[0].disabled = true;
		}
	}

	protected override void Sync()
	{
		// A hidden, disabled or locked button cannot stay pressed, so it returns to up before the
		// colour is chosen.
		if (this.m_Hidden || this.m_Disabled || this.m_Locked)
		{
			if (this.m_IsDown)
			{
				this.m_IsDown = false;
			}
		}
		if (!this.m_Hidden)
		{
			// Colour priority is down, then locked, then up. A hidden button keeps its current
			// colour.
			if (this.m_IsDown)
			{
				base.colour = this.m_DownColour;
			}
			else if (this.m_Locked)
			{
				base.colour = this.m_LockedColour;
			}
			else
			{
				base.colour = this.m_UpColour;
			}
		}
		base.Sync();
		// This runs after base.Sync and reads the sprite rects as they stand at that point.
		this.SyncTouchBoxes();
	}

	protected override void Update()
	{
		base.Update();
		// Input is fed only while the button is visible, enabled and unlocked, and only when at
		// least one touch exists.
		if (!this.m_Hidden && !this.m_Disabled && !this.m_Locked && CustomInput.touchCount > 0)
		{
			// Multi-touch passes every touch; otherwise only the first touch is considered.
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
		// A pause releases the button so it does not resume in the pressed state.
		if (isPaused)
		{
			this.m_IsDown = false;
			base.SyncRequired(false);
		}
	}

	protected void Init(string text, Vector2 scale, Color[] colours, float depth)
	{
		// The base text starts white, and Sync later overwrites it with the chosen state colour.
		base.Init(text, scale, Color.white, depth);
		this.m_HorizontalAnchor = Nui.HorizontalAnchor.Centre;
		if (colours != null)
		{
			// One colour sets all three states. Two colours set up and down, with locked reusing
			// up. Three colours set each state. Any other count keeps the white defaults.
			int count = colours.Length;
			if (count == 1)
			{
				this.m_UpColour = colours[0];
				this.m_DownColour = colours[0];
				this.m_LockedColour = colours[0];
			}
			else if (count == 2)
			{
				this.m_UpColour = colours[0];
				this.m_DownColour = colours[1];
				this.m_LockedColour = colours[0];
			}
			else if (count == 3)
			{
				this.m_UpColour = colours[0];
				this.m_DownColour = colours[1];
				this.m_LockedColour = colours[2];
			}
		}
		this.CreateTouchBoxes();
		// Camera movement changes the touch box offset, so the box is recomputed on each move.
		this.m_Renderer.renderingCamera.onPositionChanged += this.OnCameraPositionChanged;
		base.SyncRequired(false);
	}

	private void OnCameraPositionChanged(NuiCamera sender)
	{
		// Unity's overloaded == is true for a destroyed component, so a destroyed button
		// unsubscribes itself here.
		if (this == null)
		{
			sender.onPositionChanged -= this.OnCameraPositionChanged;
			return;
		}
		this.SyncTouchBoxes();
	}

	protected Color m_UpColour = Color.white;

	protected Color m_DownColour = Color.white;

	protected Color m_LockedColour = Color.white;

	protected bool m_IsDown;

	protected Nui.TouchOffset m_UpTouchOffset;

	protected Nui.TouchOffset m_DownTouchOffset;

	public delegate void TouchEventHandler(NuiTextButton sender, CustomTouch touch);
}
