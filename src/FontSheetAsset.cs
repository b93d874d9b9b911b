/*
 * A CompoundTexture whose text asset is a BMFont sheet. The font sheet is parsed from the text
 * asset on first use and dropped when the asset is disabled.
 */
using UnityEngine;

public class FontSheetAsset : CompoundTexture
{
	public FontSheet theFontSheet
	{
		get
		{
			if (this.m_FontSheet == null && this.textAsset != null)
			{
				this.m_FontSheet = new FontSheet(this.textAsset.text);
			}
			return this.m_FontSheet;
		}
	}

	protected override void OnDisable()
	{
		this.m_FontSheet = null;
		base.OnDisable();
	}

	protected FontSheet m_FontSheet;
}
