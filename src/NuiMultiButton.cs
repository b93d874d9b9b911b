/*
 * A button with several texture sets, each holding up, down and locked frames, where index selects
 * the set shown. Its own Init fills a two-dimensional m_Frames, and the overridden SyncSprites
 * reads it by [index, state]. Touch handling, positions and touch-box sizing come unchanged from
 * NuiButton. Unlike NuiButton.Init, frame sizes here are not halved for an x2 compound texture.
 */
using UnityEngine;


[AddComponentMenu( "Nui/Controls/Multi Button" )]
public class NuiMultiButton : NuiButton
{
	/// <summary>
	/// textureNames is laid out as [slot, state], with three state columns per slot.
	/// </summary>
	public static NuiMultiButton Create( string id, NuiControlRenderer renderer, Vector2 localPosition, string[,] textureNames, float depth )
	{
		NuiMultiButton button = NuiMultiButton.Create<NuiMultiButton>( id, renderer, localPosition );
		button.Init( textureNames, depth );

		return button;
	}

	/// <summary>
	/// Must stay below the slot count, because SyncSprites uses it directly as the first index into
	/// m_Frames.
	/// </summary>
	protected int m_Index = 0;
	public virtual int index
	{
		get
		{
			return m_Index;
		}
		set
		{
			if ( value != m_Index )
			{
				m_Index = value;
				SyncRequired();
			}
		}
	}

	/// <summary>
	/// Hides NuiButton.m_Frames. The base Init, which fills that field, is not called by this
	/// class's Create, and the base SyncSprites that reads it is overridden.
	/// </summary>
	protected Frame[ , ] m_Frames;

	protected override void SyncSprites()
	{
		if ( m_Hidden )
		{
			m_Sprites[ 0 ].hidden = true;
		}
		else
		{
			// Set sprite values.
			m_Sprites[ 0 ].hidden = false;

			int frameIndex = m_Locked ? 2 : ( m_IsDown ? 1 : 0 );
			m_Sprites[ 0 ].colour = ( frameIndex == 1 ) ? m_DownColour : ( ( frameIndex == 2 ) ? m_LockedColour : m_UpColour );

			Frame frame = m_Frames[ m_Index, frameIndex ];
			Vector2 minUV = frame.m_MinUV;
			Vector2 maxUV = frame.m_MaxUV;
			
			Vector2[] uvs = new Vector2[ 4 ];
			uvs[ 0 ].x = minUV.x;
			uvs[ 0 ].y = minUV.y;
			uvs[ 1 ].x = minUV.x;
			uvs[ 1 ].y = maxUV.y;
			uvs[ 2 ].x = maxUV.x;
			uvs[ 2 ].y = maxUV.y;
			uvs[ 3 ].x = maxUV.x;
			uvs[ 3 ].y = minUV.y;
			
			m_Sprites[ 0 ].uvs = uvs;

			m_Size = frame.m_Size;
			
			Vector2[] positions = new Vector2[ 4 ];
			CalculatePositions( positions );
			
			m_Sprites[ 0 ].positions = positions;			
			m_Sprites[ 0 ].depth = m_Depth;
		}

		m_Renderer.spriteBatch.RefreshRequired();
	}

	protected void Init( string[,] textureNames, float depth )
	{
		// Store depth.
		m_Depth = depth;

		// Get sprite batch.
		SpriteBatch spriteBatch = m_Renderer.spriteBatch;

		// Get texture atlas.
		TextureAtlas textureAtlas = m_Renderer.textureAtlas;

		// Calculate UVs.
		int indexSlots = textureNames.Length / 3;
		// The slot count is the total element count divided by three; for example, a 2x3 array has
		// Length 6, giving 2 slots.
		m_Frames = new Frame[ indexSlots, 3 ];

		for ( int indexSlot = 0; indexSlot < indexSlots; indexSlot++ )
		{
			for ( int frameIndex = 0; frameIndex < 3; frameIndex++ )
			{
				// Get the info for this texture name.
				string textureName = textureNames[ indexSlot, frameIndex ];

				// Get the subtexture.
				TextureAtlas.SubTexture subTexture = textureAtlas.GetSubTexture( textureName );

				// Get the min and max UVs.
				Vector2 minUV = subTexture.uvMin;
				Vector2 maxUV = subTexture.uvMax;

				// Store.
				m_Frames[ indexSlot, frameIndex ].m_MinUV = minUV;
				m_Frames[ indexSlot, frameIndex ].m_MaxUV = maxUV;
				m_Frames[ indexSlot, frameIndex ].m_Size = new Vector2( subTexture.frame.width, subTexture.frame.height );
			}
		}

		// Slot 0's up frame gives the initial size, whatever index is later set.
		m_Size = m_Frames[ 0, 0 ].m_Size;

		// Allocate array for sprite.
		m_Sprites = new SPRITE[ 1 ];

		// Create the single sprite.
		int spriteDepth = 0;
		Vector2[] positions = new Vector2[] { Vector2.zero, Vector2.zero, Vector2.zero, Vector2.zero };
		SPRITE sprite = spriteBatch.CreateSprite( positions, Vector2.zero, Vector2.zero, Color.white, m_Depth, spriteDepth );
		m_Sprites[ 0 ] = sprite;

		// Touch.
		CreateTouchBoxes();

		// Register for camera moved event.
		m_Renderer.renderingCamera.onPositionChanged += OnCameraPositionChanged;
		
		// Sync.
		SyncRequired( false );
	}
}
