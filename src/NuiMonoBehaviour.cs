/*
 * Base behaviour that makes Awake and Start virtual, so Nui subclasses can override them and call
 * base.
 */
using UnityEngine;

[AddComponentMenu("Nui/MonoBehaviour")]
public class NuiMonoBehaviour : MonoBehaviour
{
	protected virtual void Awake()
	{
	}

	protected virtual void Start()
	{
	}
}
