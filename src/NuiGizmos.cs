/*
 * Empty marker component registered under the Nui menu.
 */
using UnityEngine;

[AddComponentMenu("Nui/Gizmos")]
public class NuiGizmos : NuiMonoBehaviour
{
}
