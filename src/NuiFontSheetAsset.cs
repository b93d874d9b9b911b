/*
 * Asset variant that builds its FontSheet after the base class loads the material and text. It
 * builds only when both are present and drops the sheet on disable.
 */
using UnityEngine;

public class NuiFontSheetAsset : NuiCompositeTextureAsset
{
	public FontSheet fontSheet
	{
		get
		{
			return this.m_FontSheet;
		}
	}

	protected override void OnEnable()
	{
		base.OnEnable();
		if (this.m_Material != null && this.m_TextAsset != null)
		{
			this.m_FontSheet = new FontSheet(this.m_TextAsset.text);
		}
	}

	protected override void OnDisable()
	{
		this.m_FontSheet = null;
		base.OnDisable();
	}

	protected override void OnDestroy()
	{
		base.OnDestroy();
	}

	protected FontSheet m_FontSheet;
}
