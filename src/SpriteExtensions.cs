/*
 * Computes a sprite's axis-aligned extent from its four corner positions, so it also covers quads
 * that are not rectangle-shaped.
 */
using UnityEngine;

public static class SpriteExtensions 
{
	public static Vector2 GetMin(this SPRITE sprite)
	{
		Vector2 outMin = Vector2.zero;
		
		outMin.x = Mathf.Min(Mathf.Min(Mathf.Min(sprite.positions[0].x, sprite.positions[1].x), sprite.positions[2].x), sprite.positions[3].x);
		outMin.y = Mathf.Min(Mathf.Min(Mathf.Min(sprite.positions[0].y, sprite.positions[1].y), sprite.positions[2].y), sprite.positions[3].y);
		
		return outMin;
	}
	
	public static Vector2 GetMax(this SPRITE sprite)
	{
		Vector2 outMax = Vector2.zero;
		
		outMax.x = Mathf.Max(Mathf.Max(Mathf.Max(sprite.positions[0].x, sprite.positions[1].x), sprite.positions[2].x), sprite.positions[3].x);
		outMax.y = Mathf.Max(Mathf.Max(Mathf.Max(sprite.positions[0].y, sprite.positions[1].y), sprite.positions[2].y), sprite.positions[3].y);
		
		return outMax;
	}
	
	/// <summary>
	/// Sets the edges on a zero rect so the width and height follow. Corners with x values -1 and 3
	/// give xMin -1 and width 4.
	/// </summary>
	public static Rect GetRect(this SPRITE sprite)
	{
		Rect rect = new Rect();
		
		Vector2 min = GetMin(sprite);
		Vector2 max = GetMax(sprite);
		
		rect.xMin = min.x;
		rect.yMin = min.y;
		
		rect.xMax = max.x;
		rect.yMax = max.y;
		
		return rect;
	}
}
