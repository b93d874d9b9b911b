/*
 * Base component that pairs a texture with a text asset, which subclasses parse in Awake.
 */
using UnityEngine;

public abstract class NuiCompositeTexture : NuiMonoBehaviour
{
	public Texture m_Texture;

	public TextAsset m_TextAsset;
}
