/*
 * Component that builds a FontSheet from its text asset in Awake, so m_TextAsset must already be
 * assigned by then.
 */
using UnityEngine;

[AddComponentMenu("Nui/Font Sheet")]
public class NuiFontSheet : NuiCompositeTexture
{
	public FontSheet fontSheet
	{
		get
		{
			return this.m_FontSheet;
		}
	}

	protected override void Awake()
	{
		base.Awake();
		this.m_FontSheet = new FontSheet(this.m_TextAsset.text);
	}

	protected FontSheet m_FontSheet;
}
