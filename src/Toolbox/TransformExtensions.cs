/*
 * Sets one coordinate of a transform's local or world position and keeps the others.
 */
using UnityEngine;

namespace Toolbox
{
	public static class TransformExtensions
	{
		public static void SetLocalPositionX(this Transform transform, float x)
		{
			// Vector3 is a struct, so the position is copied, changed and written back; assigning
			// transform.localPosition.x directly does not compile.
			Vector3 position = transform.localPosition;
			position.x = x;
			transform.localPosition = position;
		}

		public static void SetLocalPositionY(this Transform transform, float y)
		{
			Vector3 position = transform.localPosition;
			position.y = y;
			transform.localPosition = position;
		}

		public static void SetPositionX(this Transform transform, float x)
		{
			// Works in world space, so under a rotated or scaled parent the local position can
			// change on more than one axis.
			Vector3 position = transform.position;
			position.x = x;
			transform.position = position;
		}

		public static void SetPositionY(this Transform transform, float y)
		{
			Vector3 position = transform.position;
			position.y = y;
			transform.position = position;
		}
	}
}
