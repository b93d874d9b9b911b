/*
 * One touch as CustomInput hands it on: Unity's Touch with its position and delta rescaled so the
 * screen spans -1 to 1 on both axes. A struct, because CustomInput fills a default value in place.
 */
using UnityEngine;

public struct CustomTouch
{
	public int fingerId;
	public float deltaTime;
	public int tapCount;
	public TouchPhase phase;
	public Vector2 position;
	public Vector2 deltaPosition;
}
