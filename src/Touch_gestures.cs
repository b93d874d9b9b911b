/*
 * Two-finger gestures read from CustomInput. Pinched is raised once per gesture when two fingers
 * close to PINCHFRACTION of the distance they started at; the argument is the touches of that frame.
 */
using UnityEngine;
using System;

public class Touch_gestures : MonoBehaviour
{
	static private Touch_gestures m_component;
	public static Touch_gestures comp {get {return m_component;}}

	public event Action<object> Pinched;

	const float PINCHFRACTION = 0.8f;

	float startDistance;
	bool pinchRaised;

	void Awake()
	{
		m_component = this;
	}

	void Update()
	{
		CustomTouch[] touches = CustomInput.touches;
		if (touches == null || touches.Length < 2)
		{
			startDistance = 0f;
			pinchRaised = false;
			return;
		}

		float distance = FingerDistance(touches[0], touches[1]);
		if (startDistance <= 0f || touches[0].phase == TouchPhase.Began || touches[1].phase == TouchPhase.Began)
		{
			startDistance = distance;
			pinchRaised = false;
			return;
		}

		if (!pinchRaised && distance < startDistance * PINCHFRACTION)
		{
			pinchRaised = true;
			if (Pinched != null)
			{
				Pinched(touches);
			}
		}
	}

	// in pixels: CustomTouch positions run -1 to 1 across each side of the screen
	static float FingerDistance(CustomTouch a, CustomTouch b)
	{
		Vector2 d = a.position - b.position;
		d.x *= Screen.width * 0.5f;
		d.y *= Screen.height * 0.5f;
		return d.magnitude;
	}
}
