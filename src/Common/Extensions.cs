/*
 * Small extensions used by the Common services: making a named child GameObject with a component,
 * and setting one coordinate of a RectTransform's anchored position.
 */
using UnityEngine;

namespace Common
{
	public static class GameObjectExtensions
	{
		public static T CreateChildAndAddComponent<T>(this GameObject parent, string name) where T : Component
		{
			var go = new GameObject(name);
			go.transform.SetParent(parent.transform, false);
			return go.AddComponent<T>();
		}
	}

	public static class RectTransformExtensions
	{
		public static void SetAnchoredPositionX(this RectTransform rectTransform, float x)
		{
			Vector2 position = rectTransform.anchoredPosition;
			position.x = x;
			rectTransform.anchoredPosition = position;
		}
	}
}
