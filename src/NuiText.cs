/*
 * Draws one line of text as one sprite per character slot, using glyphs from the renderer's font
 * sheet. Sync lays the glyphs out from a start point set by the horizontal anchor, advancing by
 * each glyph's advance plus spacing, and reuses, creates or hides sprites as the text changes. The
 * sprite array only ever grows. TextWidth and IndexPositionX measure text with the same advance
 * and spacing rules as the layout, which lets NuiMultilineText place and justify its lines. A
 * static globalScale multiplies every instance's scale.
 */
using System;
using UnityEngine;
using Nui;

[AddComponentMenu("Nui/Controls/Text")]
public class NuiText : NuiBaseControl 
{
	//============================================================================================================
	// Private Members
	//============================================================================================================
	
	protected bool 		m_TextChanged = true;
	protected float 	m_Spacing;
	protected string 	m_Text = "";
	
	//============================================================================================================
	// Static Methods
	//============================================================================================================
	
	public static NuiText Create(string id, NuiControlRenderer renderer, Vector2 localPosition, string text, Vector2 scale, Color colour, float depth)
	{
		NuiText instance = NuiBaseControl.Create<NuiText>(id, renderer, localPosition);
		instance.Init(text, scale, colour, depth);
		return instance;
	}
	
	public static NuiText Create(string id, NuiControlRenderer renderer, Vector2 localPosition, string text, float scale, Color colour, float depth)
	{
		return NuiText.Create(id, renderer, localPosition, text, new Vector2(scale, scale), colour, depth);
	}
	
	//============================================================================================================
	// Static properties
	//============================================================================================================
	
	static float m_GlobalScale = 1.0f;
	/// <summary>
	/// Shared by every NuiText. The setter does not request a sync, so existing controls pick up a
	/// new value on their next Sync.
	/// </summary>
	public static float globalScale
	{
		get
		{
			return m_GlobalScale;
		}
		set
		{
			m_GlobalScale = value;
		}
	}

	private Vector2 SCALE
	{
		get
		{
			// The scale used for glyph layout, including the global factor.
			return m_Scale * m_GlobalScale;
		}
	}

	//============================================================================================================
	// Public methods
	//============================================================================================================
	
	public float spacing
	{
		get { return m_Spacing; }
		set 
		{
			if (m_Spacing != value)
			{
				m_Spacing = value;
				SyncRequired();
			}
		}
	}
	
	public string text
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
	// Internal methods
	//============================================================================================================
	
	protected float Width()
	{
		// Width in layout units. TextWidth applies globalScale itself, so m_Scale.x is passed
		// without it.
		return TextWidth(m_Text, m_Renderer.fontSheet, m_Scale.x, m_Spacing);
	}
	
	protected void SyncSprites()
	{
		if(m_Hidden)
		{
			foreach(SPRITE sprite in m_Sprites)
			{
				if (sprite != null)
					sprite.hidden = true;
			}
		}
		else
		{
			float width = Width();
			
			bool resizeRequired = false;
			if (m_TextChanged)
			{
				// The array grows only when the text is longer than it. Shorter text keeps the
				// extra sprites and hides them further down.
				if (m_Sprites == null && m_Text.Length > 0)
				{
					resizeRequired = true;
				}
				else if (m_Sprites != null && m_Sprites.Length < m_Text.Length)
				{
					resizeRequired = true;
				}
				m_TextChanged = false;
			}

			if (resizeRequired)
			{
				// Resize m_Sprites
				SPRITE[] sprites = new SPRITE[m_Text.Length];
				if (m_Sprites != null)
				{
					// Old sprites move into the same slots of the larger array, so slot k still
					// serves character k.
					for (int i = 0; i < m_Sprites.Length; i++)
					{
						sprites[i] = m_Sprites[i];
						m_Sprites[i] = null;
					}
				}
				m_Sprites = sprites;
			}

			// Calculate origin, etc
			Vector2 pos = gameObject.transform.position;
			Vector2 right = gameObject.transform.right;
			Vector2 up = gameObject.transform.up;
			// A left anchor starts at the position, a centre anchor starts half the width to the
			// left, and a right anchor starts a full width to the left. For example, a width of 60
			// centred starts 30 units back along right.
			Vector2 hOffset = m_HorizontalAnchor == Nui.HorizontalAnchor.Left ? Vector2.zero : (m_HorizontalAnchor == Nui.HorizontalAnchor.Centre ? -0.5f * width * right : -1.0f * width * right);
			Vector2 origin = pos + hOffset;

			int id = 0;
			int k = 0;
			
			SpriteBatch spriteBatch = m_Renderer.spriteBatch;
			FontSheet fontSheet = m_Renderer.fontSheet;
			
			foreach (char c in m_Text)
			{
				// A character without a glyph hides its slot and does not advance the origin,
				// matching TextWidth, which skips it too.
				FontSheet.Char charObj = fontSheet.GetChar(c);
				
				if (charObj == null)
				{
					if (m_Sprites[k] != null)
						m_Sprites[k].hidden = true;
				}
				else
				{
					// Create a set of points to pass in to the sprite's mesh
					Vector2 charDimensions = new Vector2(charObj.width*SCALE.x, charObj.height*SCALE.y);
					Vector2 charUvMin = charObj.uvMin;
					Vector2 charUvMax = charObj.uvMax;
					// Glyph offsets move right and down from the origin, so the origin marks the
					// top of the line.
					Vector2 charOffset = charObj.xoffset*SCALE.x*right - charObj.yoffset*SCALE.y*up;
					Vector2 charPosition = origin + charOffset;
					Vector2[] points = new Vector2[4];
					// Corners run bottom-left, top-left, top-right, bottom-right, the same order
					// as the UVs below.
					points[0] = charPosition - up*charDimensions.y;
					points[1] = charPosition;
					points[2] = charPosition + right*charDimensions.x;
					points[3] = points[2] - up*charDimensions.y;
					
					// Create a set of UV coords to map the sprite onto the text sheet
					Vector2[] uvs = new Vector2[4];
					uvs[0] = new Vector2(charUvMin.x, charUvMin.y);
					uvs[1] = new Vector2(charUvMin.x, charUvMax.y);
					uvs[2] = new Vector2(charUvMax.x, charUvMax.y);
					uvs[3] = new Vector2(charUvMax.x, charUvMin.y);
					
					// Get a sprite object
					if (m_Sprites[k] == null)
					{
						SPRITE sprite = spriteBatch.CreateSprite(points, uvs, m_Colour, m_Depth, id);
						m_Sprites[k] = sprite;
					}
					else
					{
						m_Sprites[k].positions = points;
						m_Sprites[k].uvs = uvs;
						m_Sprites[k].colour = m_Colour;
						m_Sprites[k].depth = m_Depth;
					}
					m_Sprites[k].hidden = false;
					
					// Push the origin along
					origin += (charObj.xadvance + m_Spacing) * right * SCALE.x;
				}
				
				k++;
			}
			
			// Hide any remaining chars
			for (int j = k; j < m_Sprites.Length; j++)
			{
				// Slots past the text length, left over from longer text, are hidden rather than
				// freed.
				if (m_Sprites[j] != null)
					m_Sprites[j].hidden = true;
			}
		}
		
		m_Renderer.spriteBatch.RefreshRequired();
	}

	//============================================================================================================

	protected override void Sync()
	{
		SyncSprites();
		base.Sync();
	}
	
	//============================================================================================================
	// Protected methods
	//============================================================================================================
	
	protected void Init(string text, Vector2 scale, Color colour, float depth)
	{
		// Starts empty. The first Sync grows it to the text length.
		m_Sprites = new SPRITE[0];
		m_Text = text;
		m_Scale = scale;
		m_Colour = colour;
		m_Depth = depth;
		SyncRequired();
	}
	
	//============================================================================================================
	// Helper functions
	//============================================================================================================
	
	public static float TextWidth(string text, FontSheet fontSheet, float xScale, float spacing)
	{
		float width = 0.0f;
		
		if (text.Length > 0)
		{
			xScale *= globalScale;
			foreach (char c in text)
			{
				FontSheet.Char charObj = fontSheet.GetChar(c);
				if (charObj != null)
				{
					width += (charObj.xadvance * xScale) + (spacing * xScale);
				}
			}
			// Spacing falls only between characters. Three glyphs of advance 10 with spacing 2 at
			// scale 1 measure 36 - 2 = 34.
			width -= (spacing * xScale);
		}
		
		return width;
	}
	
	public static float IndexPositionX(string text, int index, FontSheet fontSheet, float xScale, float spacing)
	{
		float x = 0.0f;
		
		// Returns 0 for empty text or an index outside it. Index 0 also gives 0.
		if (text.Length > 0 && index >= 0 && index < text.Length)
		{
			xScale *= globalScale;
			// Sums advance plus spacing for the characters before index, so for the same glyphs
			// index 2 gives 24.
			for (int i = 0; i < index; i++)
			{
				char c = text[i];
				FontSheet.Char charObj = fontSheet.GetChar(c);
				if (charObj != null)
				{
					x += (charObj.xadvance * xScale) + (spacing * xScale);
				}
			}
		}
		
		return x;
	}
}
