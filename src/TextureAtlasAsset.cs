/*
 * A CompoundTexture whose text asset is a TexturePacker atlas. The atlas is parsed from the text
 * asset on first use and dropped when the asset is disabled.
 */
using UnityEngine;

public class TextureAtlasAsset : CompoundTexture
{
	public TextureAtlas theTextureAtlas
	{
		get
		{
			if (this.m_TextureAtlas == null && this.textAsset != null)
			{
				this.m_TextureAtlas = new TextureAtlas(this.textAsset.text);
			}
			return this.m_TextureAtlas;
		}
	}

	protected override void OnDisable()
	{
		this.m_TextureAtlas = null;
		base.OnDisable();
	}

	protected TextureAtlas m_TextureAtlas;
}
