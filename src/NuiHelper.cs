/*
 * Converts between camera viewport space and orthographic world units for Nui controls. OrthoSize
 * measures a camera's full view. Touch positions are scaled so that 1 maps to the view's edge.
 * Touch box rects are shifted by the offset between the viewport centre and the camera position.
 */
using UnityEngine;

public static class NuiHelper
{
	public static Vector2 OrthoSize(Camera camera)
	{
		float y = camera.orthographicSize * 2f;
		float x = y * camera.aspect;
		return new Vector2(x, y);
	}

	public static Vector2 OrthoSize(NuiControlRenderer renderer)
	{
		// Prefers the primary camera and falls back to the rendering camera.
		return NuiHelper.OrthoSize((renderer.primaryCamera == null) ? renderer.renderingCamera.GetComponent<Camera>() : renderer.primaryCamera.GetComponent<Camera>());
	}

	public static Rect TransformTouchBoxRect(Rect rect, NuiControlRenderer renderer)
	{
		Vector2 orthoSize = NuiHelper.OrthoSize(renderer);
		return NuiHelper.TransformTouchBoxRect(rect, renderer.renderingCamera.GetComponent<Camera>().rect, renderer.renderingCamera.GetComponent<Camera>().transform.position, orthoSize);
	}

	public static Vector2 ConvertTouchPosToOrthoPos(Vector2 pos, NuiControlRenderer renderer)
	{
		return NuiHelper.ConvertTouchPosToOrthoPos(pos, NuiHelper.OrthoSize(renderer));
	}

	private static Rect TransformTouchBoxRect(Rect rect, Rect cameraRect, Vector2 cameraPos, Vector2 orthoSize)
	{
		float halfWidth = orthoSize.x * 0.5f;
		float halfHeight = orthoSize.y * 0.5f;
		Rect viewArea = default(Rect);
		// Lerp maps the viewport's 0..1 origin into the range -half..half. For example, width 10
		// with cameraRect.x 0.5 gives xMin 0.
		viewArea.xMin = Mathf.Lerp(-halfWidth, halfWidth, cameraRect.x);
		viewArea.yMin = Mathf.Lerp(-halfHeight, halfHeight, cameraRect.y);
		viewArea.xMax = viewArea.xMin + cameraRect.width * orthoSize.x;
		viewArea.yMax = viewArea.yMin + cameraRect.height * orthoSize.y;
		// The offset is the view centre minus the camera position. For example, a full-screen
		// viewport (centre 0) with the camera at x 3 gives an offset of -3.
		float offsetX = Mathf.Lerp(viewArea.xMin, viewArea.xMax, 0.5f) - cameraPos.x;
		float offsetY = Mathf.Lerp(viewArea.yMin, viewArea.yMax, 0.5f) - cameraPos.y;
		Rect result = rect;
		result.x += offsetX;
		result.y += offsetY;
		return result;
	}

	private static Vector2 ConvertTouchPosToOrthoPos(Vector2 pos, Vector2 orthoSize)
	{
		float halfWidth = orthoSize.x * 0.5f;
		float halfHeight = orthoSize.y * 0.5f;
		return new Vector2(pos.x * halfWidth, pos.y * halfHeight);
	}
}
