/*
 * A bare control created with a null renderer and no sprites; it adds only a Create shortcut.
 */
using UnityEngine;


[AddComponentMenu( "Nui/Controls/Container" )]
public class NuiContainer : NuiBaseControl
{
	public static NuiContainer Create( string id, Vector2 localPosition )
	{
		return NuiContainer.Create<NuiContainer>( id, null, localPosition );
	}
}
