/*
 * Each frame copies the device touches into a static array shared by every instance. Positions and
 * deltas are rescaled so the screen spans -1 to 1 on both axes, and static accessors expose the
 * result.
 */
using UnityEngine;

[AddComponentMenu("Shared/Custom Input")]
public class CustomInput : MonoBehaviour {

	protected static CustomTouch[] m_Touches;
	
	protected CustomTouch ConvertTouch(Touch src)
	{
		CustomTouch self = default(CustomTouch);
		self.fingerId 		= src.fingerId;
		self.deltaTime 		= src.deltaTime;
		self.tapCount 		= src.tapCount;
		self.phase 			= src.phase;
		self.position 		= ConvertPosition(src.position);
		// The delta is the difference of two converted positions, which is twice the pixel delta
		// over the screen size: 40 px across an 800 px screen gives 0.1.
		self.deltaPosition 	= self.position - ConvertPosition(src.position - src.deltaPosition);
		return self;
	}
	
	protected static Vector2 ConvertPosition(Vector2 position)
	{
		Vector2 self = position;
		// Maps 0..width to -1..1: x = 600 on an 800 px screen becomes 0.75, then 0.25, then 0.5.
		self.x /= Screen.width;
		self.y /= Screen.height;
		self.x -= 0.5f;
		self.y -= 0.5f;
		self.x *= 2f;
		self.y *= 2f;
		return self;
	}
	
	void Start () {
	}
	
	void Update () {
		if (Input.touchCount > 0)
		{
			if (m_Touches == null || (m_Touches.Length != Input.touchCount))
			{
				m_Touches = new CustomTouch[Input.touchCount];
			}
			
			for (int i = 0; i < Input.touchCount; ++i)
			{
				Touch src = Input.GetTouch(i);
				m_Touches[i] = ConvertTouch(src);
			}
		}
		else 
		{
			// With no touches the array is dropped, so touchCount reports 0 and GetTouch must not
			// be called.
			m_Touches = null;
		}
	}
	
	public static CustomTouch[] touches
	{
		get { return m_Touches; }
	}
	
	public static int touchCount
	{
		get { return m_Touches == null ? 0 : m_Touches.Length; }
	}
	
	public static CustomTouch GetTouch(int index)
	{
		return m_Touches[index];	
	}
}
