/*
 * Implements a draggable slider: a touch area sized to the track, with a button child that moves
 * along one axis and maps its position to a value from 0 to 1. A touch that begins on the button
 * records its start positions and marks the slider active. Moves reported by the touch area then
 * shift the button by the touch delta, clamp it to the track and turn it back into a value,
 * raising onValueChanged. Sync turns the value into the button's local position and passes the
 * touch offset on. Hiding, disabling or locking is forwarded to both children and ends any drag.
 */
using System;
using UnityEngine;
using Nui;

[AddComponentMenu("Nui/Controls/Slider")]
public class NuiSlider : NuiBaseControl 
{
	//============================================================================================================
	// Events
	//============================================================================================================
	
	public delegate void EventHandler(NuiSlider sender);
	
	/// <summary>
	/// Raised whenever the value changes, whether by a drag or by the currentValue setter, before
	/// the resync is requested.
	/// </summary>
	public event EventHandler onValueChanged;
	
	//============================================================================================================
	// Private Members
	//============================================================================================================
	
	protected float			m_Value = 0.5f;
	protected NuiTouchArea 	m_TouchArea;
	protected NuiButton 	m_Button;
	/// <summary>
	/// True from a touch beginning on the button until that touch ends or aborts, or until a Sync
	/// finds the slider disabled, locked or hidden.
	/// </summary>
	protected bool 			m_IsActive;
	protected Nui.Orientation m_Orientation;
	
	//============================================================================================================
	// Static methods
	//============================================================================================================
	
	public static NuiSlider Create(string id, NuiControlRenderer renderer, Vector2 localPosition, 
		Nui.Orientation orientation, float length, string[] textureNames, float depth)
	{
		NuiSlider instance = NuiBaseControl.Create<NuiSlider>(id, renderer, localPosition);
		instance.Init(orientation, length, textureNames, depth);
		return instance;
	}
	
	public static NuiSlider Create(string id, NuiControlRenderer renderer, Vector2 localPosition, 
		Nui.Orientation orientation, float length, string textureName, float depth)
	{
		// One name is used for all three states, in the order up, down, locked that the array
		// overload expects.
		return NuiSlider.Create(
			id, renderer, localPosition, orientation, length,
			new string[] {
				textureName,
				textureName,
				textureName },
			depth
		);
	}
	
	public static NuiSlider Create(string id, NuiControlRenderer renderer, Vector2 localPosition, 
		Nui.Orientation orientation, float length, string upTextureName, string downTextureName, float depth)
	{
		// The locked state reuses the up texture.
		return NuiSlider.Create(
			id, renderer, localPosition, orientation, length,
			new string[] {
				upTextureName,
				downTextureName,
				upTextureName },
			depth
		);
	}
	
	public static NuiSlider Create(string id, NuiControlRenderer renderer, Vector2 localPosition, 
		Nui.Orientation orientation, float length, string upTextureName, string downTextureName, string lockedTextureName, float depth)
	{
		return NuiSlider.Create(
			id, renderer, localPosition, orientation, length,
			new string[] {
				upTextureName,
				downTextureName,
				lockedTextureName },
			depth
		);
	}
	
	//============================================================================================================
	// Public interface
	//============================================================================================================
	
	public float currentValue
	{
		get
		{
			return m_Value;
		}
		
		set
		{
			// Outside writes are ignored during a drag so they do not fight the touch. The value
			// is not clamped here.
			if(!m_IsActive && value != m_Value)
			{
				m_Value = value;
				if(onValueChanged != null)
					onValueChanged(this);
				SyncRequired();
			}
		}
	}
	
	// Colours - match those of NuiButton
	public Color upColour
	{
		get { return m_Button.upColour; }
		set { m_Button.upColour = value; }
	}
	
	public Color downColour
	{
		get { return m_Button.downColour; }
		set { m_Button.downColour = value; }
	}
	
	public Color lockedColour
	{
		get { return m_Button.lockedColour; }
		set { m_Button.lockedColour = value; }
	}
	
	//============================================================================================================
	
	public override bool hidden
	{   
		set
		{
			// Only the setter is overridden. Each state is pushed to the button and the touch area
			// so the children match the slider.
			base.hidden = value;
			m_Button.hidden = value;
			m_TouchArea.hidden = value;
		}
	}
	
	public override bool disabled
	{   
		set
		{
			base.disabled = value;
			m_Button.disabled = value;
			m_TouchArea.disabled = value;
		}
	}
	
	public override bool locked
	{   
		set
		{
			base.locked = value;
			m_Button.locked = value;
			m_TouchArea.locked = value;
		}
	}
	
	//============================================================================================================
	
	protected Nui.TouchOffset m_TouchOffset;
	
	public Nui.TouchOffset touchOffset
	{
		get { return m_TouchOffset; }
		set 
		{
			if (m_TouchOffset != value)
			{
				m_TouchOffset = value;
				SyncRequired();
			}
		}
	}
	
	//============================================================================================================
	
	protected override void Sync()
	{
		// Clearing m_IsActive stops any drag that was in progress when the slider became unusable.
		if(m_Disabled || m_Locked || m_Hidden)
		{
			if(m_IsActive)
				m_IsActive = false;
		}
		
		Vector2 buttonPosition = Vector2.zero;
		if (m_Orientation == Nui.Orientation.Vertical)
		{
			// A value of 0 maps to m_Min and 1 maps to m_Max. With m_Max at 80, a value of 0.75
			// puts the button at 40.
			buttonPosition.y = Mathf.Lerp(m_Min, m_Max, m_Value);
		}
		else
		{
			buttonPosition.x = Mathf.Lerp(m_Min, m_Max, m_Value);
		}
		
		m_Button.localPosition = buttonPosition;
		
		// Applied on every Sync so the children follow changes made through touchOffset.
		m_Button.upTouchOffset = m_TouchOffset;
		m_Button.downTouchOffset = m_TouchOffset;
		m_TouchArea.inactiveTouchOffset = m_TouchOffset;
		m_TouchArea.activeTouchOffset = m_TouchOffset;
		
		base.Sync();
	}
	
	//============================================================================================================
	// Internal methods
	//============================================================================================================
	
	protected override void Update()
	{
		base.Update();
	}
	
	//============================================================================================================
	// Protected methods
	//============================================================================================================
	
	private Vector2 m_LocalPos;
	/// <summary>
	/// Drag state: the button's local position and the touch position captured when the touch
	/// began.
	/// </summary>
	private Vector2 m_TouchPos;
	/// <summary>
	/// Symmetric limits for the button's centre along the axis, set at the end of Init.
	/// </summary>
	private float m_Min;
	private float m_Max;
	
	protected void Init(Nui.Orientation orientation, float length, string[] textureNames, float depth)
	{
		m_Orientation = orientation;
		m_Depth = depth;
		
		// The button is created first because its size sets the track's thickness across the
		// slider's axis.
		m_Button = NuiButton.Create("button", m_Renderer, Vector2.zero, textureNames, depth);
		Vector2 buttonSize = m_Button.size;
		
		float height, width;
		if (m_Orientation == Nui.Orientation.Vertical)
		{
			height = length;
			width = buttonSize.x;
		}
		else
		{
			height = buttonSize.y;
			width = length;		
		}
		
		m_TouchArea = NuiTouchArea.Create("touch area", m_Renderer, Vector2.zero, new Vector2(width, height));
		m_TouchArea.horizontalAnchor = Nui.HorizontalAnchor.Centre;
		m_TouchArea.verticalAnchor = Nui.VerticalAnchor.Centre;
		// The hierarchy is slider, then touch area, then button, so the button's local position is
		// relative to the centred track.
		m_TouchArea.parent = this;
		m_Button.parent = m_TouchArea;
		
		m_Size = m_TouchArea.size;

	    m_TouchArea.onTouchEnded += delegate(NuiTouchArea sender, CustomTouch touch) {
			if(m_IsActive)
				m_IsActive = false;
		};
		
	    m_TouchArea.onTouchAborted += delegate(NuiTouchArea sender, CustomTouch touch) {
			if(m_IsActive)
				m_IsActive = false;
		};
		
		// Moves come from the touch area and count only during a drag. The new position is the
		// start position plus the touch delta along the axis, so the button keeps its offset from
		// the finger.
		m_TouchArea.onTouchMoved += delegate(NuiTouchArea sender, CustomTouch touch) {
			if(m_IsActive)
			{
				Vector2 touchPos = NuiHelper.ConvertTouchPosToOrthoPos(touch.position, m_Renderer);
				Vector2 difference = touchPos - m_TouchPos;
				
				float value;
				if (m_Orientation == Nui.Orientation.Vertical)
				{
					float pos = m_LocalPos.y + difference.y;
					pos = Mathf.Clamp(pos, m_Min, m_Max);
					// Clamping before InverseLerp keeps the value within 0..1. For example, with
					// limits -80..80, a position of 120 clamps to 80 and gives 1.
					value = Mathf.InverseLerp(m_Min, m_Max, pos);
				}
				else
				{
					float pos = m_LocalPos.x + difference.x;
					pos = Mathf.Clamp(pos, m_Min, m_Max);
					value = Mathf.InverseLerp(m_Min, m_Max, pos);
				}

				if (m_Value != value)
				{
					m_Value = value;
					if(onValueChanged != null)
						onValueChanged(this);
				}
				// Requested on every move during a drag, even when the value did not change.
				SyncRequired();
			}
		};
		
		// Only a touch that begins on the button starts a drag. Touches elsewhere in the area do
		// not set m_IsActive.
		m_Button.onTouchBegan += delegate(NuiButton sender, CustomTouch touch) {
			m_LocalPos = m_Button.localPosition;
			m_TouchPos = NuiHelper.ConvertTouchPosToOrthoPos(touch.position, m_Renderer);
			m_IsActive = true;
		};
		
		float halfLength = length*0.5f;
		if (m_Orientation == Nui.Orientation.Vertical)
		{
			// The limits keep the whole button on the track. A length of 200 with a 40-wide button
			// gives m_Max 80 and m_Min -80.
			m_Max = halfLength - (m_Button.size.y * 0.5f);
		}
		else
		{
			m_Max = halfLength - (m_Button.size.x * 0.5f);
		}
		m_Min = -m_Max;
		
		SyncRequired();
	}
}
