/*
 * Root component for a group of Nui controls. On Awake it resets its local transform and adds a
 * SpriteBatch with sorting off. The batch gets either the custom material or the compound
 * texture's material. Awake then caches the camera's orthographic size and half size. The
 * textureAtlas and fontSheet properties return null only when no compoundTexture is set.
 */
using UnityEngine;

[AddComponentMenu("Nui/Control Renderer")]
public class NuiControlRenderer : NuiMonoBehaviour
{
	public SpriteBatch spriteBatch
	{
		get
		{
			return this.m_SpriteBatch;
		}
	}

	public TextureAtlas textureAtlas
	{
		get
		{
			if (this.compoundTexture != null)
			{
				// Returns the atlas only when compoundTexture is a TextureAtlasAsset instance.
				return ((object)this.compoundTexture as TextureAtlasAsset).theTextureAtlas;
			}
			return null;
		}
	}

	public FontSheet fontSheet
	{
		get
		{
			if (this.compoundTexture != null)
			{
				return ((object)this.compoundTexture as FontSheetAsset).theFontSheet;
			}
			return null;
		}
	}

	public Material material
	{
		get
		{
			return this.m_SpriteBatch.material;
		}
		set
		{
			this.m_SpriteBatch.material = value;
		}
	}

	public NuiCamera renderingCamera
	{
		get
		{
			return this.m_RenderingCamera;
		}
	}

	public Camera primaryCamera
	{
		get
		{
			return this.m_PrimaryCamera;
		}
	}

	public Vector2 orthoSize
	{
		get
		{
			return this.m_OrthoSize;
		}
	}

	public Vector2 halfOrthoSize
	{
		get
		{
			return this.m_HalfOrthoSize;
		}
	}

	protected override void Awake()
	{
		base.Awake();
		base.transform.localPosition = Vector3.zero;
		base.transform.localEulerAngles = Vector3.zero;
		base.transform.localScale = Vector3.one;
		SpriteBatch spriteBatch = base.gameObject.AddComponent(typeof(SpriteBatch)) as SpriteBatch;
		// A custom material takes precedence over the compound texture's material. With neither
		// set, the batch keeps the material it started with.
		if (this.m_CustomMaterial != null)
		{
			spriteBatch.material = this.m_CustomMaterial;
		}
		else if (this.compoundTexture != null)
		{
			spriteBatch.material = this.compoundTexture.material;
		}
		spriteBatch.sortingEnabled = false;
		this.m_SpriteBatch = spriteBatch;
		// m_PrimaryCamera or m_RenderingCamera must be assigned before Awake, because
		// NuiHelper.OrthoSize reads one of them.
		this.CalculateOrthoSizes();
	}

	private void CalculateOrthoSizes()
	{
		this.m_OrthoSize = NuiHelper.OrthoSize(this);
		// Example: orthographicSize 5 on a 16:9 camera gives orthoSize (17.78, 10) and
		// halfOrthoSize (8.89, 5).
		this.m_HalfOrthoSize = this.m_OrthoSize * 0.5f;
	}

	protected SpriteBatch m_SpriteBatch;

	public CompoundTexture compoundTexture;

	public Material m_CustomMaterial;

	public NuiCamera m_RenderingCamera;

	public Camera m_PrimaryCamera;

	protected Vector2 m_OrthoSize;

	protected Vector2 m_HalfOrthoSize;
}
