/*
 * Component that only exposes the inspector flag m_DrawGizmos.
 */
using UnityEngine;

[AddComponentMenu("Nui/Gizmos Camera")]
public class NuiGizmosCamera : NuiMonoBehaviour
{
	public bool m_DrawGizmos;
}
