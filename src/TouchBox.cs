/*
 * Tracks at most one finger per screen rectangle and raises events as that finger moves through
 * the touch phases. A Began touch inside an unclaimed box claims its finger id. Later touches with
 * that id raise stationary, moved, ended or cancelled events, and moving outside, ending,
 * cancelling or disabling the box releases the claim. Touch positions are scaled by the static
 * half ortho size, which all boxes share, before they are tested against the rect.
 */
using UnityEngine;

[System.Serializable()]
public class TouchBox 
{	
	public delegate void EventHandler(TouchBox sender, CustomTouch touch);

	public event EventHandler onTouchBegan;
	public event EventHandler onTouchEnded;
	
	public event EventHandler onTouchStationaryInside;
	
	public event EventHandler onTouchMovedInside;
	public event EventHandler onTouchMovedInsideToOutside;
	public event EventHandler onTouchCanceled;
	
	/// <summary>
	/// Shared by every TouchBox; set through orthoSize, which keeps the half size in step.
	/// </summary>
	protected static Vector2 m_HalfOrthoSize = Vector2.zero;
	protected static Vector2 m_OrthoSize     = Vector2.zero;
	
	protected Rect 	m_Rect;
	protected bool  m_RectDirty = true;
	
	/// <summary>
	/// The finger this box has claimed, or null while it is free.
	/// </summary>
	private int?    m_TouchFingerId;
	
	protected bool 	m_Disabled;
	
	public static Vector2 orthoSize
	{
		get { return m_OrthoSize; }
		set
		{
			m_OrthoSize = value;
			m_HalfOrthoSize = m_OrthoSize * 0.5f;
		}
	}
	
	public Rect rect
	{
		get { return m_Rect; }
		set
		{ 	
			if(m_Rect != value)
			{
				m_Rect = value;
				m_RectDirty = true;
			}
		}
	}
	
	public int? touchFingerId
	{
		get { return m_TouchFingerId; }
	}
	
	public bool disabled
	{
		get { return m_Disabled; }
		set
		{
			if(m_Disabled != value)
			{
				m_Disabled = value;
				
				if(!m_Disabled)
				{
					m_RectDirty = true;
				}
				
				// Toggling releases the claimed finger without raising any event.
				m_TouchFingerId = null;
			}
		}
	}

	public TouchBox(Rect r)
	{
		m_Rect = r;
	}
	
	public TouchBox()
	{
		m_Rect = new Rect(0.0f, 0.0f, 0.0f, 0.0f);
	}
	
	public void Update(CustomTouch touch)
	{
		// Wraps one touch in an array so both overloads follow the same path.
		CustomTouch [] touchArray = new CustomTouch [1] { touch };
		
		Update (touchArray);
	}

	public void Update (CustomTouch [] touches)
	{
		if (m_Disabled)
		{
			return;
		}
		
		foreach (CustomTouch touch in touches)
		{
			// Scales component-wise. Position (1,1) with ortho size (20,10) becomes (10,5).
			Vector2 adjustedTouchPosition = Vector2.Scale (touch.position, m_HalfOrthoSize);
		
			if (touch.phase == TouchPhase.Began)
			{
				// A Began touch that claims the box ends the loop, so touches after it in the same
				// array are not processed on this call.
				if(m_TouchFingerId.HasValue || !m_Rect.Contains(adjustedTouchPosition))
				{
					continue;
				}
				
				m_TouchFingerId = touch.fingerId;
				
				TriggerEvent(this.onTouchBegan, touch);
				break;
			}
			else if(touch.phase == TouchPhase.Stationary)
			{
				// A stationary finger outside the rect raises nothing and keeps its claim.
				if (m_TouchFingerId.HasValue && m_TouchFingerId == touch.fingerId && m_Rect.Contains(adjustedTouchPosition))
				{
					TriggerEvent(this.onTouchStationaryInside, touch);
				}
			}
			else if (touch.phase == TouchPhase.Moved) 
			{
				if(m_TouchFingerId.HasValue && m_TouchFingerId == touch.fingerId)
				{
					// Leaving the rect raises the event and frees the box for a new Began.
					if (!m_Rect.Contains(adjustedTouchPosition))
					{
						TriggerEvent(this.onTouchMovedInsideToOutside, touch);
						m_TouchFingerId = null;
					}
					else
					{
						TriggerEvent(this.onTouchMovedInside, touch);
					}
				}
			}
			else if (touch.phase == TouchPhase.Ended)
			{
				// Ended fires wherever the finger lifts, inside or outside the rect.
				if(m_TouchFingerId.HasValue && m_TouchFingerId == touch.fingerId)
				{
					TriggerEvent(this.onTouchEnded, touch);
					m_TouchFingerId = null;
				}
			}
			else if (touch.phase == TouchPhase.Canceled)
			{
				if(m_TouchFingerId.HasValue && m_TouchFingerId == touch.fingerId)
				{
					TriggerEvent(this.onTouchCanceled, touch);
					m_TouchFingerId = null;
				}
			}
		}

		// Log when the tracked touch is no longer among the current touches.
		if(m_TouchFingerId.HasValue)
		{
			// A claimed finger absent from this call's touches is only logged; the claim stays
			// until an Ended, Canceled or move-out for that id, or until the box is disabled.
			bool touchEnded = true;

			foreach (CustomTouch touch in touches)
			{
				if(m_TouchFingerId == touch.fingerId)
				{
					touchEnded = false;
					break;
				}
			}

			if(touchEnded)
			{
				Debug.Log("missedEnd");
			}
		}
		
		m_RectDirty = false;
	}
	
	protected void TriggerEvent(EventHandler e, CustomTouch touch)
	{
		// Skips the call when no handler is subscribed.
		if (e != null)
		{
			e(this, touch);
		}
	}
}
