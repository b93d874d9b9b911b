/*
 * Base asset type that exposes OnEnable, OnDisable and OnDestroy as overridable virtual hooks.
 */
using UnityEngine;

public class NuiScriptableObject : ScriptableObject
{
	protected virtual void OnEnable()
	{
	}

	protected virtual void OnDisable()
	{
	}

	protected virtual void OnDestroy()
	{
	}
}
