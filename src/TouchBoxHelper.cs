/*
 * Draws a TouchBox with GUI.Box by mapping its rect from camera-centred world units to GUI pixels.
 * GUI.Box needs to run inside OnGUI.
 */
using UnityEngine;
using System;

/** @brief Draw out a TouchBox for debugging purposes **/
public static class TouchBoxHelper 
{	
	/// <summary>
	/// Uses the camera's ortho size, aspect and pixel size but not its position. With ortho size 5,
	/// aspect 2 and 800 by 400 pixels, a rect spanning x -10 to 0 and y 0 to 5 is shifted to x 0 to
	/// 10 and y 5 to 10, normalised to x 0 to 0.5 and y 0.5 to 1, flipped to y 0 to 0.5, and scaled
	/// to x 0 to 400 and y 0 to 200.
	/// </summary>
	private static Rect GUIBoxRectFromTouchBoxRect (Rect touchBoxRect, Camera camera)
	{
		float orthographicSizeHeight = camera.orthographicSize * 2.0f;
		float orthographicSizeWidth  = orthographicSizeHeight * camera.aspect;

		float width  = camera.pixelWidth;
		float height = camera.pixelHeight;
		
		float halfHeight = orthographicSizeHeight * 0.5f;
		float halfWidth  = orthographicSizeWidth  * 0.5f;

		Rect rect = new Rect();

		rect = touchBoxRect;

		rect.xMin += halfWidth;
		rect.yMin += halfHeight;

		rect.xMax += halfWidth;
		rect.yMax += halfHeight;

		rect.xMin /= orthographicSizeWidth;
		rect.yMin /= orthographicSizeHeight;

		rect.xMax /= orthographicSizeWidth;
		rect.yMax /= orthographicSizeHeight;

		// GUI y grows downward, so each edge is mirrored and the two swap roles to keep yMin below
		// yMax.
		float tmp = 1.0f - rect.yMin;

		rect.yMin = 1.0f - rect.yMax;
		rect.yMax = tmp;

		rect.xMin *= width;
		rect.yMin *= height;

		rect.xMax *= width;
		rect.yMax *= height;

		return rect;
	}
	
	public static void DrawTouchBoxGUIBox(TouchBox touchBox, String text, Camera camera)
	{
		GUI.Box(GUIBoxRectFromTouchBoxRect(touchBox.rect, camera), text);
	}
	
	public static void DrawTouchBoxGUIBox(TouchBox touchBox, Camera camera)
	{
		GUI.Box(GUIBoxRectFromTouchBoxRect(touchBox.rect, camera), (UnityEngine.Texture)null);
	}
}
