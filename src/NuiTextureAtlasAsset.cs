/*
 * Builds a TextureAtlas from the inherited text asset whenever the asset is enabled, and releases
 * it again on disable.
 */
using UnityEngine;

public class NuiTextureAtlasAsset : NuiCompositeTextureAsset
{
	public TextureAtlas textureAtlas
	{
		get
		{
			return this.m_TextureAtlas;
		}
	}

	protected override void OnEnable()
	{
		base.OnEnable();
		// Without both a material and a text asset, no atlas is built here, so the property can
		// return null.
		if (this.m_Material != null && this.m_TextAsset != null)
		{
			this.m_TextureAtlas = new TextureAtlas(this.m_TextAsset.text);
		}
	}

	protected override void OnDisable()
	{
		this.m_TextureAtlas = null;
		base.OnDisable();
	}

	protected override void OnDestroy()
	{
		base.OnDestroy();
	}

	protected TextureAtlas m_TextureAtlas;
}
