/*
 * A single-sprite touch button whose look and hit area follow three states: up, down and locked.
 * The static Create overloads build a three-entry texture-name array (up, down, locked) and pass
 * it to Init. Init reads each name's atlas UVs and size into m_Frames, creates one sprite and one
 * touch box, and subscribes to camera moves. Touch handlers set or clear m_IsDown and request a
 * sync. Sync clears m_IsDown for hidden, disabled or locked buttons, then SyncSprites picks the
 * frame and corners and SyncTouchBoxes sizes the hit rect from that sprite.
 */
using System;
using UnityEngine;


[AddComponentMenu( "Nui/Controls/Button" )]
public class NuiButton : NuiBaseControl
{
	/// <summary>
	/// One state's atlas UV rectangle and its display size, read from the subtexture frame and
	/// halved for an x2 compound texture; the array is indexed 0 up, 1 down, 2 locked.
	/// </summary>
	[Serializable]
	protected struct Frame
	{
		public Vector2 m_MinUV;
		public Vector2 m_MaxUV;
		public Vector2 m_Size;
	}

	public static NuiButton Create( string id, NuiControlRenderer renderer, Vector2 localPosition, string[] textureNames, float depth )
	{
		NuiButton button = NuiButton.Create<NuiButton>( id, renderer, localPosition );
		button.Init( textureNames, depth );

		return button;
	}

	/// <summary>
	/// The same texture is used for all three states, so pressing or locking changes only the
	/// colour and touch offsets.
	/// </summary>
	public static NuiButton Create( string id, NuiControlRenderer renderer, Vector2 localPosition, string textureName, float depth )
	{	
		return NuiButton.Create( id, renderer, localPosition, new string[] { textureName, textureName, textureName }, depth );
	}

	/// <summary>
	/// The up texture doubles as the locked frame.
	/// </summary>
	public static NuiButton Create( string id, NuiControlRenderer renderer, Vector2 localPosition, string upTextureName, string downTextureName, float depth )
	{
		return NuiButton.Create( id, renderer, localPosition, new string[] { upTextureName, downTextureName, upTextureName }, depth );
	}

	public static NuiButton Create( string id, NuiControlRenderer renderer, Vector2 localPosition, string upTextureName, string downTextureName, string lockedTextureName, float depth )
	{
		return NuiButton.Create( id, renderer, localPosition, new string[] { upTextureName, downTextureName, lockedTextureName }, depth );
	}

	/// <summary>
	/// Set when a touch begins and cleared on end, drag-out, application pause, or any Sync while
	/// hidden, disabled or locked; it selects frame 1 and the down touch offset.
	/// </summary>
	protected bool m_IsDown = false;

	public delegate void TouchEventHandler( NuiButton sender, CustomTouch touch );
	public event TouchEventHandler onTouchBegan;
	public event TouchEventHandler onTouchEnded;
	public event TouchEventHandler onTouchAborted;
	public event TouchEventHandler onTouchActive;

	protected Color m_UpColour = Color.white;
	public Color upColour
	{
		get
		{
			return m_UpColour;
		}
		set
		{
			if ( m_UpColour != value )
			{
				m_UpColour = value;
				SyncRequired();
			}
		}
	}

	protected Color m_DownColour = Color.white;
	public Color downColour
	{
		get
		{
			return m_DownColour;
		}
		set
		{
			if ( m_DownColour != value )
			{
				m_DownColour = value;
				SyncRequired();
			}
		}
	}

	protected Color m_LockedColour = Color.white;
	public Color lockedColour
	{
		get
		{
			return m_LockedColour;
		}
		set
		{
			if ( m_LockedColour != value )
			{
				m_LockedColour = value;
				SyncRequired();
			}
		}
	}

	/// <summary>
	/// Margins added outward around the sprite rect while the button is up; negative values shrink
	/// the hit area instead.
	/// </summary>
	protected Nui.TouchOffset m_UpTouchOffset;
	public Nui.TouchOffset upTouchOffset
	{
		get
		{
			return m_UpTouchOffset;
		}
		set
		{
			if ( m_UpTouchOffset != value )
			{
				m_UpTouchOffset = value;
				SyncRequired();
			}
		}
	}

	protected Nui.TouchOffset m_DownTouchOffset;
	public Nui.TouchOffset downTouchOffset
	{
		get
		{
			return m_DownTouchOffset;
		}
		set
		{
			if ( m_DownTouchOffset != value )
			{
				m_DownTouchOffset = value;
				SyncRequired();
			}
		}
	}

	protected Frame[] m_Frames;

	/// <summary>
	/// Wires one touch box to the button's events. Began presses the button and ended releases it.
	/// Moving from inside to outside releases it through onTouchAborted instead of onTouchEnded, so
	/// listeners can tell a cancelled press from a completed one. Stationary or moving touches
	/// inside only raise onTouchActive.
	/// </summary>
	protected virtual void CreateTouchBoxes()
	{
		// Allocate an array for our single touch box.
		m_TouchBoxes = new TouchBox[ 1 ];

		// Create the touch box.
		m_TouchBoxes[ 0 ] = new TouchBox();

		// Our touch handling functions.
		TouchBox.EventHandler touchBeganHandler = delegate( TouchBox sender, CustomTouch touch )
		{
			m_IsDown = true;
			SyncRequired( false );

			if ( onTouchBegan != null )
			{
				onTouchBegan( this, touch );
			}
		};

		TouchBox.EventHandler touchEndedHandler = delegate( TouchBox sender, CustomTouch touch )
		{
			m_IsDown = false;
			SyncRequired( false );

			if ( onTouchEnded != null )
			{
				onTouchEnded( this, touch );
			}
		};

		TouchBox.EventHandler touchAbortedHandler = delegate( TouchBox sender, CustomTouch touch )
		{
			m_IsDown = false;
			SyncRequired( false );

			if ( onTouchAborted != null )
			{
				onTouchAborted( this, touch );
			}
		};

		TouchBox.EventHandler touchActiveHandler = delegate( TouchBox sender, CustomTouch touch )
		{
			if ( onTouchActive != null )
			{
				onTouchActive( this, touch );
			}
		};
		
		// Setup.
		m_TouchBoxes[ 0 ].onTouchBegan += touchBeganHandler;
		m_TouchBoxes[ 0 ].onTouchEnded += touchEndedHandler;
		m_TouchBoxes[ 0 ].onTouchMovedInsideToOutside += touchAbortedHandler;
		m_TouchBoxes[ 0 ].onTouchStationaryInside += touchActiveHandler;
		m_TouchBoxes[ 0 ].onTouchMovedInside += touchActiveHandler;
	}

	/// <summary>
	/// Fills the four corners in the order bottom-left, top-left, top-right, bottom-right along the
	/// transform's world axes. Each anchor factor multiplies a half size: 0 puts that side on the
	/// position and 2 puts it a full size away. For example, size 100x40 at scale 1 gives halfSize
	/// (50, 20); with Left and Bottom, corner 0 is the position itself and corner 2 is position +
	/// right*100 + up*40. The centred case uses 1 everywhere, giving ±50 and ±20.
	/// </summary>
	protected virtual void CalculatePositions( Vector2[] positions )
	{
		// Get fundamental values, we need them in world space.
		Vector2 position = m_Transform.position;
		Vector2 right = m_Transform.right;
		Vector2 up = m_Transform.up;
		Vector2 halfSize = Vector2.Scale( m_Scale, m_Size ) / 2.0f;
				
		Vector2[] anchors = new Vector2[ 4 ];

		if ( m_HorizontalAnchor == Nui.HorizontalAnchor.Left )
		{
			anchors[ 0 ].x = anchors[ 1 ].x = 0.0f;
			anchors[ 2 ].x = anchors[ 3 ].x = 2.0f;			
		}
		else if ( m_HorizontalAnchor == Nui.HorizontalAnchor.Right )
		{
			anchors[ 0 ].x = anchors[ 1 ].x = 2.0f;
			anchors[ 2 ].x = anchors[ 3 ].x = 0.0f;
		}
		else
		{
			anchors[ 0 ].x = anchors[ 1 ].x = anchors[ 2 ].x = anchors[ 3 ].x = 1.0f;
		}
		
		if ( m_VerticalAnchor == Nui.VerticalAnchor.Bottom )
		{
			anchors[ 0 ].y = anchors[ 3 ].y = 0.0f;
			anchors[ 1 ].y = anchors[ 2 ].y = 2.0f;
		}
		else if ( m_VerticalAnchor == Nui.VerticalAnchor.Top )
		{
			anchors[ 0 ].y = anchors[ 3 ].y = 2.0f;
			anchors[ 1 ].y = anchors[ 2 ].y = 0.0f;
		}
		else
		{
			anchors[ 0 ].y = anchors[ 1 ].y = anchors[ 2 ].y = anchors[ 3 ].y = 1.0f;
		}

		positions[ 0 ] = position - right * halfSize.x * anchors[ 0 ].x - up * halfSize.y * anchors[ 0 ].y;
		positions[ 1 ] = position - right * halfSize.x * anchors[ 1 ].x + up * halfSize.y * anchors[ 1 ].y;
		positions[ 2 ] = position + right * halfSize.x * anchors[ 2 ].x + up * halfSize.y * anchors[ 2 ].y;
		positions[ 3 ] = position + right * halfSize.x * anchors[ 3 ].x - up * halfSize.y * anchors[ 3 ].y;

		for ( int i = 0; i < 4; i++ )
		{
			// Shifts the whole quad against the anchor offset along the rotated axes, after
			// anchoring.
			positions[ i ] -= right * m_AnchorOffset.x + up * m_AnchorOffset.y;
		}
	}

	/// <summary>
	/// Reads the sprite's current rect, so it must run after SyncSprites, as Sync orders them. A
	/// hidden button always disables its box.
	/// </summary>
	protected virtual void SyncTouchBoxes()
	{
		if ( m_Hidden )
		{
			m_TouchBoxes[ 0 ].disabled = true;
		}
		else
		{
			m_TouchBoxes[ 0 ].disabled = m_Locked || m_Disabled;

			if ( !m_TouchBoxes[ 0 ].disabled )
			{
				// Get sprite rect.
				Rect rect = m_Sprites[ 0 ].GetRect();

				// Modify touch area.
				if ( m_IsDown )
				{
					// Example: a rect spanning x 0..100 with a left offset of 10 and a right
					// offset of 5 becomes -10..105.
					rect.xMin -= m_DownTouchOffset.m_Left;
					rect.yMin -= m_DownTouchOffset.m_Bottom;
					rect.xMax += m_DownTouchOffset.m_Right;
					rect.yMax += m_DownTouchOffset.m_Top;
				}
				else
				{
					rect.xMin -= m_UpTouchOffset.m_Left;
					rect.yMin -= m_UpTouchOffset.m_Bottom;
					rect.xMax += m_UpTouchOffset.m_Right;
					rect.yMax += m_UpTouchOffset.m_Top;
				}
			
				// The rect is converted through the renderer before it is stored, which is why
				// camera moves re-run only this method.
				m_TouchBoxes[ 0 ].rect = NuiHelper.TransformTouchBoxRect( rect, m_Renderer );
			}
		}
	}

	protected virtual void SyncSprites()
	{
		if ( m_Hidden )
		{
			m_Sprites[ 0 ].hidden = true;
		}
		else
		{
			// Set sprite values.
			m_Sprites[ 0 ].hidden = false;

			// Locked takes priority over down, and the colour chosen below follows the same index.
			int frameIndex = m_Locked ? 2 : ( m_IsDown ? 1 : 0 );
			m_Sprites[ 0 ].colour = ( frameIndex == 1 ) ? m_DownColour : ( ( frameIndex == 2 ) ? m_LockedColour : m_UpColour );

			Frame frame = m_Frames[ frameIndex ];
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

			// The size is taken from the chosen frame before the corners are computed, so states
			// with different texture sizes lay out at their own size.
			m_Size = frame.m_Size;
			
			Vector2[] positions = new Vector2[ 4 ];
			CalculatePositions( positions );

			m_Sprites[ 0 ].positions = positions;			
			m_Sprites[ 0 ].depth = m_Depth;
		}

		// The batch is told to refresh even when the sprite was only hidden.
		m_Renderer.spriteBatch.RefreshRequired();
	}

	/// <summary>
	/// Releasing a button that cannot be touched keeps it from showing the down colour or using the
	/// down hit margins when it is shown, enabled or unlocked again.
	/// </summary>
	protected override void Sync()
	{
		// Take any preconditions into account.
		if ( m_Hidden || m_Disabled || m_Locked )
		{
			if ( m_IsDown )
			{
				m_IsDown = false;
			}
		}

		// Base sync.
		SyncSprites();
		SyncTouchBoxes();

		base.Sync();
	}

	protected override void Update()
	{
		// Base update.
		base.Update();

		// Update our touch boxes.
		if ( m_Hidden == false && m_Disabled == false && m_Locked == false && CustomInput.touchCount > 0 )
		{
			// In single-touch mode only the first touch is tested.
			if ( m_MultiTouch )
			{
				m_TouchBoxes[ 0 ].Update( CustomInput.touches );
			}
			else
			{
				m_TouchBoxes[ 0 ].Update( CustomInput.GetTouch( 0 ) );
			}
		}
	}

	/// <summary>
	/// A Unity message: on pause the button is released without raising any event, so a press held
	/// when the app was suspended is not stuck down on resume.
	/// </summary>
	void OnApplicationPause( bool isPaused )
	{
		if ( isPaused )
		{
			m_IsDown = false;
			SyncRequired( false );
		}
	}

	/// <summary>
	/// Uses m_Renderer, so the control must already be created with a renderer. Only the first
	/// three texture names are read. The sprite starts with zero corners and UVs; the real ones are
	/// set at the first sync.
	/// </summary>
	protected void Init( string[] textureNames, float depth )
	{
		// Store depth.
		m_Depth = depth;

		// Get sprite batch.
		SpriteBatch spriteBatch = m_Renderer.spriteBatch;

		// Get texture atlas.
		TextureAtlas textureAtlas = m_Renderer.textureAtlas;

		// Calculate UVs.
		m_Frames = new Frame[ 3 ];

		for ( int frameIndex = 0; frameIndex < 3; frameIndex++ )
		{
			// Get the info for this texture name.
			string textureName = textureNames[ frameIndex ];

			// Get the subtexture.
			TextureAtlas.SubTexture subTexture = textureAtlas.GetSubTexture( textureName );

			// Get the min and max UVs.
			Vector2 minUV = subTexture.uvMin;
			Vector2 maxUV = subTexture.uvMax;

			// Store.
			m_Frames[ frameIndex ].m_MinUV = minUV;
			m_Frames[ frameIndex ].m_MaxUV = maxUV;
			m_Frames[ frameIndex ].m_Size = new Vector2( subTexture.frame.width, subTexture.frame.height );

			// Do thiss correctly if we are using a x2 texture.
			if ( ( m_Renderer.compoundTexture != null ) && m_Renderer.compoundTexture.x2 )
			{
				// Example: a 128x64 atlas frame is shown as 64x32.
				m_Frames[ frameIndex ].m_Size *= 0.5f;
			}
		}

		// The up frame sets the initial size before any sync has run.
		m_Size = m_Frames[ 0 ].m_Size;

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

	/// <summary>
	/// Unity reports a destroyed component as equal to null, so after destruction the handler
	/// removes itself from the camera instead of touching freed sprites.
	/// </summary>
	protected void OnCameraPositionChanged( NuiCamera sender )
	{
		if ( this == null )
		{
			sender.onPositionChanged -= OnCameraPositionChanged;
			return;
		}

		SyncTouchBoxes();
	}
}
