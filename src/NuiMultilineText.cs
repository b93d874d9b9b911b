/*
 * Lays out multi-line text by splitting it on newlines and giving each line its own child NuiText
 * control, stacked downward from the local origin. Changing the text sets m_TextChanged. Sync then
 * runs UpdateTextControls, which grows the child array and assigns the lines, and only afterwards
 * SyncTextControls, which positions, styles and spaces the first m_NumLines children. The widest
 * line sets the block width, which together with the horizontal anchor and the alignment decides
 * each child's anchor and x position. Justified alignment widens character spacing on every line
 * but the last so each line fills the block width.
 */
using System;
using UnityEngine;
using Nui;

[AddComponentMenu("Nui/Controls/Multiline Text")]
public class NuiMultilineText : NuiBaseControl {
	
	//============================================================================================================
	// Private Members
	//============================================================================================================
	
	protected Nui.Alignment 	m_Alignment = Nui.Alignment.Centered;
	protected float 			m_LineSpacingScale = 1.0f;
	/// <summary>
	/// Grows to the largest line count seen so far and never shrinks. Surplus controls keep empty
	/// text.
	/// </summary>
	protected NuiText[]			m_TextControls = null;
	/// <summary>
	/// Number of leading entries in m_TextControls that hold lines of the current text.
	/// SyncTextControls lays out only these.
	/// </summary>
	protected int				m_NumLines = 0;
	/// <summary>
	/// Set by Init and by the text setter. It tells Sync to rebuild the line controls before laying
	/// them out.
	/// </summary>
	protected bool				m_TextChanged = false;
	protected float				m_CharacterSpacing = 0.0f;
	
	protected string 			m_Text;
	
	//============================================================================================================
	// Public methods
	//============================================================================================================
	
	public static NuiMultilineText Create(string id, NuiControlRenderer renderer, Vector2 localPosition, string text, Vector2 scale, Color colour, float depth)
	{
		NuiMultilineText instance = NuiBaseControl.Create<NuiMultilineText>(id, renderer, localPosition);
		instance.Init(text, scale, colour, depth);
		return instance;
	}
	
	public static NuiMultilineText Create(string id, NuiControlRenderer renderer, Vector2 localPosition, string text, float scale, Color colour, float depth)
	{
		return NuiMultilineText.Create(id, renderer, localPosition, text, new Vector2(scale, scale), colour, depth);
	}
	
	//============================================================================================================
	// Public interface
	//============================================================================================================
	
	public virtual Nui.Alignment alignment
	{
		get { return m_Alignment; }
		set 
		{
			if (value != m_Alignment)
			{
				m_Alignment = value;
				SyncRequired();
			}
		}
	}
	
	public float lineSpacingScale
	{
		get { return m_LineSpacingScale; }
		set 
		{
			if (m_LineSpacingScale != value)
			{
				m_LineSpacingScale = value;
				SyncRequired();
			}
		}
	}
	
	public float characterSpacing
	{
		get { return m_CharacterSpacing; }
		set 
		{
			if (m_CharacterSpacing != value)
			{
				m_CharacterSpacing = value;
				SyncRequired();
			}
		}
	}
	
	public virtual string text
	{
		get { return m_Text; }
		set
		{
			if (!m_Text.Equals(value))
			{
				m_Text = value;
				m_TextChanged = true;
				SyncRequired();
			}
		}
	}
	
	//============================================================================================================
	// Internal methods.
	//============================================================================================================
	
	protected float Width()
	{
		// The block width is the widest line, measured with the same scale and character spacing
		// the children draw with. Surplus controls with empty text measure 0 and do not affect it.
		float maxWidth = 0.0f;
		
		foreach (NuiText textControl in m_TextControls)
		{
			float width = NuiText.TextWidth(textControl.text, m_Renderer.fontSheet, m_Scale.x, m_CharacterSpacing);
			if (width > maxWidth)
				maxWidth = width;
		}
		
		return maxWidth;
	}
	
	protected NuiText CreateTextControl(int index)
	{
		// Child ids follow the parent's id, so a control with id "title" gets "title-Text-0",
		// "title-Text-1" and so on. Parenting makes the child positions local to this control.
		NuiText textControl = NuiText.Create(m_Id + "-Text-" + index, m_Renderer, Vector2.zero, "", m_Scale, m_Colour, m_Depth);
		textControl.parent = this;
		return textControl;
	}
	
	protected void UpdateTextControls()
	{
		// Empty entries are dropped, so "A\n\nB" yields two lines and no blank line is laid out.
		// This also keeps every line's Length above zero for the justified spacing division.
		string[] lines = m_Text.Split(new char[] {'\n'}, StringSplitOptions.RemoveEmptyEntries);
		int numLines = lines.Length;
		
		//--------------------------------------------------------------------------------------------------------
		// Ensure we have an array of n text controls, one for each line in the text
		//--------------------------------------------------------------------------------------------------------
		int currentNumLines;
		// On the first call the array is made exactly as long as the line count.
		if (m_TextControls == null)
		{
			m_TextControls = new NuiText[numLines];
			for (int lineIndex = 0; lineIndex < numLines; lineIndex++)
			{
				m_TextControls[lineIndex] = CreateTextControl(lineIndex);
			}
		}
		
		currentNumLines = m_TextControls.Length;
		
		// With 2 existing controls and 4 lines, controls 0 and 1 are kept and 2 and 3 are created.
		if (currentNumLines < numLines)
		{
			NuiText[] tmpTextControls = new NuiText[numLines];
			for (int i = 0; i < currentNumLines; i++)
				tmpTextControls[i] = m_TextControls[i];
			for (int i = currentNumLines; i < numLines; i++)
				tmpTextControls[i] = CreateTextControl(i);
			m_TextControls = tmpTextControls;
		}
		
		//--------------------------------------------------------------------------------------------------------
		// If the text is different, update the text controls
		//--------------------------------------------------------------------------------------------------------
		currentNumLines = m_TextControls.Length;
		for (int lineIndex = 0; lineIndex < numLines; lineIndex++)
		{
			string line = lines[lineIndex];
			m_TextControls[lineIndex].text = line;
		}
		
		// hide any NuiText controls that we don't need for this text.
		for (int lineIndex = numLines; lineIndex < currentNumLines; lineIndex++)
		{
			// Surplus controls keep their objects but get empty text, so they draw no glyphs.
			// SyncTextControls does not reposition them.
			m_TextControls[lineIndex].text = "";
		}
		
		m_NumLines = numLines;
	}
	
	protected void SyncTextControls()
	{
		if (m_Hidden)
		{
			foreach (NuiText textControl in m_TextControls)
			{
				textControl.hidden = true;
			}
		}
		else
		{
			// Distance between lines: the font's line height scaled by the vertical scale, the
			// line spacing factor and NuiText.globalScale. The first line sits at y = 0 and each
			// later line is placed this far below the one before.
			float lineHeight = m_Renderer.fontSheet.common.lineHeight * m_Scale.y * m_LineSpacingScale * NuiText.globalScale;
			float width = Width();
			
			float baseX = 0.0f;
			float y = 0.0f;
			
			//--------------------------------------------------------------------------------------------------------
			// Calculate a base offset to account for our local horizontal neutral point
			//--------------------------------------------------------------------------------------------------------
			if (m_HorizontalAnchor == HorizontalAnchor.Left)
			{
				// Moves the block's centre so that its left edge sits on the local origin. For
				// example, a width of 120 gives baseX = 60.
				baseX = width * 0.5f;
			}
			else if (m_HorizontalAnchor == HorizontalAnchor.Right)
			{
				// Mirror case: the block's right edge sits on the origin.
				baseX = -width * 0.5f;
			}
			
			//--------------------------------------------------------------------------------------------------------
			// Determine the text controls' anchors and positions based on our alignment
			//--------------------------------------------------------------------------------------------------------
			HorizontalAnchor anchor = HorizontalAnchor.Centre;
			float x = baseX;
			float differentialWidth = 0.0f;
			if (m_Alignment == Nui.Alignment.FlushLeft)
			{
				anchor = HorizontalAnchor.Left;
				// Children anchor on their left edge at the block's left edge. With width 120 and
				// a centre anchor, this gives x = -60.
				x = baseX - (width * 0.5f);
			}
			else if (m_Alignment == Nui.Alignment.FlushRight)
			{
				anchor = HorizontalAnchor.Right;
				// Children anchor on their right edge at the block's right edge.
				x = baseX + (width * 0.5f);
			}
			else if (m_Alignment == Nui.Alignment.Justified)
			{
				anchor = HorizontalAnchor.Left;
				x = baseX - (width * 0.5f);
				// NuiText multiplies spacing by the x scale when it measures and draws. Dividing
				// the extra width by that scale here makes it come out in layout units.
				differentialWidth = 1.0f / m_Scale.x;
			}
			
			//--------------------------------------------------------------------------------------------------------
			// Move through each line and set the parameters;
			//--------------------------------------------------------------------------------------------------------
			for (int lineIndex = 0, num = m_NumLines; lineIndex < num; lineIndex++)
			{
				NuiText textControl = m_TextControls[lineIndex];
				
				textControl.horizontalAnchor = anchor;		
				textControl.localPosition = new Vector2(x, y);
				textControl.hidden = false;
				textControl.colour = m_Colour;
				textControl.scale = m_Scale;
				textControl.depth = m_Depth;
				
				// The last line keeps plain spacing, as in ordinary justified text.
				if (m_Alignment == Nui.Alignment.Justified && lineIndex + 1 < m_NumLines)
				{
					string line = textControl.text;
					float lineWidth = NuiText.TextWidth(line, m_Renderer.fontSheet, m_Scale.x, m_CharacterSpacing);
					float diff = (width - lineWidth);
					// Spreads the leftover width over the line's characters. For example, width
					// 100, line width 80, 10 characters and an x scale of 2 give 0.5 * 20 / 10 = 1
					// extra spacing per character.
					float spacingDiff = differentialWidth * diff / line.Length;
					textControl.spacing = m_CharacterSpacing + spacingDiff;
				}
				else
				{
					textControl.spacing = m_CharacterSpacing;
				}
				
				y -= lineHeight;
			}
		}
	}
	
	//============================================================================================================
	
	protected override void Sync()
	{
		// UpdateTextControls must run first because it creates the controls and sets m_NumLines,
		// which SyncTextControls reads in both its branches.
		if(m_TextChanged)
		{
			// Changes the number of child controls - make sure everything gets resynced now.
			UpdateTextControls();
			m_TextChanged = false;
		}
		
		SyncTextControls();
		
		base.Sync();
	}
	
	//============================================================================================================
	// Protected methods
	//============================================================================================================
	
	protected void Init(string text, Vector2 scale, Color colour, float depth)
	{
		// No children are made here. Init only flags a text change, so the first Sync builds them
		// with this scale, colour and depth.
		m_Text = text;
		m_Scale = scale;
		m_Colour = colour;
		m_Depth = depth;
		m_TextChanged = true;
		SyncRequired();
	}
}
