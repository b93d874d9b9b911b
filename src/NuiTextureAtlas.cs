/*
 * Parses the inherited text asset into a TextureAtlas in Awake, after the base setup runs, and
 * exposes it read-only.
 */
using UnityEngine;

[AddComponentMenu("Nui/Texture Atlas")]
public class NuiTextureAtlas : NuiCompositeTexture
{
	public TextureAtlas textureAtlas
	{
		get
		{
			return this.m_TextureAtlas;
		}
	}

	protected override void Awake()
	{
		base.Awake();
		this.m_TextureAtlas = new TextureAtlas(this.m_TextAsset.text);
	}

	protected TextureAtlas m_TextureAtlas;
}
