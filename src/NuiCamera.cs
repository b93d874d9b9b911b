/*
 * Watches this object's world position every frame and raises onPositionChanged whenever it
 * differs from the previous frame's value. Touch controls subscribe to this event to rebuild their
 * touch boxes.
 */
using System;
using UnityEngine;

[AddComponentMenu("Nui/Camera")]
public class NuiCamera : NuiMonoBehaviour
{
	public event NuiCamera.EventHandler onPositionChanged;

	protected override void Start()
	{
		base.Start();
		this.m_Transform = base.transform;
		this.m_PreviousPosition = this.m_Transform.position;
	}

	private void Update()
	{
		Vector3 position = this.m_Transform.position;
		if (position.x != this.m_PreviousPosition.x || position.y != this.m_PreviousPosition.y || position.z != this.m_PreviousPosition.z)
		{
			if (this.onPositionChanged != null)
			{
				this.onPositionChanged(this);
			}
		}
		// This is stored every frame, so each comparison is only against the frame before.
		this.m_PreviousPosition = position;
	}

	protected Transform m_Transform;

	protected Vector3 m_PreviousPosition;

	public delegate void EventHandler(NuiCamera sender);
}
