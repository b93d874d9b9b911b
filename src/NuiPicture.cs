/*
 * Draws a single sprite from the renderer's sprite batch, textured with a named atlas sub-texture
 * and optionally cropped in UV space. Init creates the sprite, sets its UV range and takes m_Size
 * from the sub-texture frame. Sync then recomputes the quad's four world-space corners from the
 * transform, scale, size, anchors and anchor offset, and pushes them, along with colour and depth,
 * onto the sprite. NuiMultiPicture changes the UVs and m_Size and relies on this sync to place the
 * quad.
 */
using UnityEngine;
using Nui;

[AddComponentMenu("Nui/Controls/Picture")]
public class NuiPicture : NuiBaseControl 
{
	//============================================================================================================
	// Static Methods
	//============================================================================================================
	
	public static NuiPicture Create(string id, NuiControlRenderer renderer, Vector2 localPosition, string textureName, float depth, Vector2 uvMinShift, Vector2 uvMaxShift)
	{
		NuiPicture instance = NuiBaseControl.Create<NuiPicture>(id, renderer, localPosition);
		// The shift vectors are split per axis: x values crop horizontally and y values crop
		// vertically.
		instance.Init(textureName, depth, uvMinShift.x, uvMaxShift.x, uvMinShift.y, uvMaxShift.y);
		return instance;
	}
	
	public static NuiPicture Create(string id, NuiControlRenderer renderer, Vector2 localPosition, string textureName, float depth)
	{
		return NuiPicture.Create(id, renderer, localPosition, textureName, depth, Vector2.zero, Vector2.zero);	
	}
	
	//============================================================================================================
	// Private methods
	//============================================================================================================
	
	protected void CalculatePositions(Vector2[] positions)
	{
		// Corners are built in world space from the transform's position and its right and up
		// axes, so rotating the transform turns the quad.
		Vector2 origin = m_Transform.position;
		Vector2 localRight = m_Transform.right;
		Vector2 localUp = m_Transform.up;
		
		// Find half size
		Vector2 halfSize = Vector2.Scale(m_Scale, m_Size) * 0.5f;
		
		// Calculate horizontal scaling factors for the sprites
		Vector2[] hPositions = new Vector2[4];
		// Each corner's factor (0, 1 or 2) multiplies the half size. A factor of 0 puts that edge
		// on the origin, 2 puts it a full size away, and 1 centres the quad. With size 64x32 at
		// scale 1, a left anchor spans x from 0 to 64 and a centre anchor spans -32 to 32.
		if (m_HorizontalAnchor == Nui.HorizontalAnchor.Left)
		{
			hPositions[0].x = hPositions[1].x = 0.0f;
			hPositions[2].x = hPositions[3].x = 2.0f;
		}
		else if (m_HorizontalAnchor == Nui.HorizontalAnchor.Right)
		{
			hPositions[0].x = hPositions[1].x = 2.0f;
			hPositions[2].x = hPositions[3].x = 0.0f;
		}
		else
		{
			hPositions[0].x = hPositions[1].x = hPositions[2].x = hPositions[3].x = 1.0f;
		}

		// Calculate vertical scaling factors for the sprites
		if (m_VerticalAnchor == Nui.VerticalAnchor.Bottom)
		{
			hPositions[0].y = hPositions[3].y = 0.0f;
			hPositions[1].y = hPositions[2].y = 2.0f;
		}
		else if (m_VerticalAnchor == Nui.VerticalAnchor.Top)
		{
			hPositions[0].y = hPositions[3].y = 2.0f;
			hPositions[1].y = hPositions[2].y = 0.0f;
		}
		else
		{
			hPositions[0].y = hPositions[1].y = hPositions[2].y = hPositions[3].y = 1.0f;
		}
		
		// Get sprite positions
		positions[0] = origin - localRight * halfSize.x * hPositions[0].x - localUp * halfSize.y * hPositions[0].y;
		positions[1] = origin - localRight * halfSize.x * hPositions[1].x + localUp * halfSize.y * hPositions[1].y;
		positions[2] = origin + localRight * halfSize.x * hPositions[2].x + localUp * halfSize.y * hPositions[2].y;
		positions[3] = origin + localRight * halfSize.x * hPositions[3].x - localUp * halfSize.y * hPositions[3].y;

		// Take anchor offset into account
		for (int i = 0; i < 4; i++)
			positions[i] -= localRight * m_AnchorOffset.x + localUp * m_AnchorOffset.y;

	}
	
	protected void SyncSprites()
	{
		if(m_Hidden)
		{
			m_Sprites[0].hidden = true;	
		}
		else
		{
			Vector2[] positions = new Vector2[4];
			CalculatePositions(positions);
			
			m_Sprites[0].positions = positions;
			m_Sprites[0].colour = m_Colour;
			m_Sprites[0].depth = m_Depth;
			m_Sprites[0].hidden = false;
		}
		
		// Requested in both branches so the batch picks up either the hide or the new geometry.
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
	
	protected void Init(string textureName, float depth, float uMinShift, float uMaxShift, float vMinShift, float vMaxShift)
	{
		m_Depth = depth;
		
		// There is exactly one sprite, and NuiMultiPicture also reads it as m_Sprites[0].
		m_Sprites = new SPRITE[1];
		
		SpriteBatch spriteBatch = m_Renderer.spriteBatch;		
		
		Vector2 min = Vector2.zero;
		Vector2 max = Vector2.one;
		
		// With a null name the UVs stay 0..1 and m_Size is left unchanged.
		if (textureName != null)
		{
			TextureAtlas.SubTexture subTexture = m_Renderer.textureAtlas.GetSubTexture(textureName);
				
			min = subTexture.uvMin;
			max = subTexture.uvMax;
			m_Size = new Vector2(subTexture.frame.width, subTexture.frame.height);
			if (m_Renderer.compoundTexture != null && m_Renderer.compoundTexture.x2)
			{
				m_Size *= 0.5f;
			}
		}

		// The original min is kept because min is overwritten before max is lerped toward it.
		Vector2 baseMin = min;
		// Each shift is a fraction of the UV span. With u running from 0.2 to 0.6, a uMinShift of
		// 0.25 moves min to 0.3, and a uMaxShift of 0.5 moves max back toward the original min, to
		// 0.4. The crop does not reduce m_Size.
		min.x = Mathf.Lerp(min.x, max.x, uMinShift);
		min.y = Mathf.Lerp(min.y, max.y, vMinShift);
		
		max.x = Mathf.Lerp(max.x, baseMin.x, uMaxShift);
		max.y = Mathf.Lerp(max.y, baseMin.y, vMaxShift);
		
		int id = 0;
		Vector2[] uvs = new Vector2[] {Vector2.zero, Vector2.zero, Vector2.zero, Vector2.zero};
		// The sprite starts with four zero vectors. SyncSprites sets the real corners on the first
		// Sync.
		SPRITE sprite = spriteBatch.CreateSprite(uvs, min, max, m_Colour, m_Depth, id);
		
		m_Sprites[0] = sprite;

		SyncRequired();
	}
	
	protected void Init(string textureName, float depth)
	{
		Init(textureName, depth, 0.0f, 0.0f, 0.0f, 0.0f);
	}
}
