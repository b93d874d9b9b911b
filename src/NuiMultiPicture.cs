/*
 * Shows one of several atlas sub-textures on the single sprite it inherits from NuiPicture,
 * switching frames by index. Init lets the base build its sprite with no texture, then reads each
 * named sub-texture's UV rectangle and pixel size into a frame table. Setting textureIndex
 * requests a sync. Sync copies the chosen frame's UVs onto the sprite and its size into m_Size
 * before the base sync lays out the quad, so the quad always takes the size of the frame being
 * shown.
 */
using UnityEngine;
using Nui;

[AddComponentMenu("Nui/Controls/Multi Picture")]
public class NuiMultiPicture : NuiPicture 
{
	//============================================================================================================
	// Private datastructures
	//============================================================================================================
	
	[System.Serializable]
	protected struct Frame
	{
		/// <summary>
		/// UV corners and layout size of one frame, filled from the atlas in Init.
		/// </summary>
		public Vector2 m_MinUV;
		public Vector2 m_MaxUV;
		public Vector2 m_Size;
	}
	
	//============================================================================================================
	// Private Members
	//============================================================================================================
	
	protected int m_TextureIndex;
	/// <summary>
	/// One entry per name passed to Init, in the same order. Sync indexes it directly with
	/// m_TextureIndex, so textureIndex must stay between 0 and Length - 1.
	/// </summary>
	protected Frame[] m_Frames;
	
	//============================================================================================================
	// Static Methods
	//============================================================================================================
	
	public static NuiMultiPicture Create(string id, NuiControlRenderer renderer, Vector2 localPosition, string[] textureNames, float depth)
	{
		NuiMultiPicture instance = NuiBaseControl.Create<NuiMultiPicture>(id, renderer, localPosition);
		instance.Init(textureNames, depth);
		return instance;
	}
	
	//============================================================================================================
	// Public methods
	//============================================================================================================

	public virtual int textureIndex
	{
		get { return m_TextureIndex; }
		set 
		{
			if (value != m_TextureIndex)
			{
				m_TextureIndex = value;
				SyncRequired();
			}
		}
	}
	
	//============================================================================================================
	
	protected override void Sync()
	{
		if (!m_Hidden)
		{
			Frame frame = m_Frames[m_TextureIndex];
			
			Vector2 min = frame.m_MinUV;
			Vector2 max = frame.m_MaxUV;

			Vector2[] positions = new Vector2[4];
			// Corner order matches NuiPicture.CalculatePositions: bottom-left, top-left,
			// top-right, bottom-right.
			positions[0].x = min.x; positions[0].y = min.y;
			positions[1].x = min.x; positions[1].y = max.y;
			positions[2].x = max.x; positions[2].y = max.y;
			positions[3].x = max.x; positions[3].y = min.y;

			m_Sprites[0].uvs = positions;
			// Set before base.Sync because NuiPicture.CalculatePositions sizes the quad from
			// m_Size.
			m_Size = frame.m_Size;
		}
		
		base.Sync();
	}

	//============================================================================================================
	// Internal methods
	//============================================================================================================	
	
	protected void Init(string[] textureNames, float depth)
	{
		// Passing null gives the base sprite full 0..1 UVs and leaves m_Size unset. Both are
		// replaced by frame data on the first visible Sync.
		base.Init(null, depth);
		
		int numTextures = textureNames.Length;
		m_Frames = new Frame[numTextures];
		
		TextureAtlas atlas = m_Renderer.textureAtlas;
		for (int i = 0; i < numTextures; i++)
		{
			string textureName = textureNames[i];
			TextureAtlas.SubTexture subTexture = atlas.GetSubTexture(textureName);
		
			Vector2 min = subTexture.uvMin;
			Vector2 max = subTexture.uvMax;
			
			m_Frames[i].m_MinUV = min;
			m_Frames[i].m_MaxUV = max;
			m_Frames[i].m_Size = new Vector2(subTexture.frame.width, subTexture.frame.height);
			// When compoundTexture.x2 is set, the frame size is halved, so a 64x32 frame becomes a
			// 32x16 layout size.
			if (m_Renderer.compoundTexture != null && m_Renderer.compoundTexture.x2)
			{
				m_Frames[i].m_Size *= 0.5f;
			}
		}
		
		SyncRequired();
	}
}
