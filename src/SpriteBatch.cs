/*
 * Collects quad sprites into one Unity mesh drawn by a single MeshRenderer on this GameObject.
 * CreateSprite and DestroySprite only change the sprite list and raise flags. The next Update
 * sorts the list with SpriteComparer if asked, then rebuilds or patches the vertex, UV, colour and
 * triangle arrays and hands them to the mesh. A sprite's slot in those arrays is its position in
 * the list, so adding or removing a sprite forces a full rebuild, and sorting only runs on the
 * Update after an add. Code that changes an existing sprite must call RefreshRequired so its dirty
 * parts are copied on the next Update.
 */
using UnityEngine;
using System.Collections.Generic;

[AddComponentMenu("Shared/Sprite Batch")]
public class SpriteBatch : MonoBehaviour 
{
	public Material	m_Material;

	protected MeshFilter m_MeshFilter;
	protected MeshRenderer m_MeshRenderer;
	protected Mesh 	m_Mesh;
	
	/// <summary>
	/// Only read inside CreateSprite, so changing it affects later additions and never reorders the
	/// current list.
	/// </summary>
	protected bool 	m_SortingEnabled 		= true;
	/// <summary>
	/// List order is the slot order: the sprite at index n owns vertices 4n to 4n+3 and triangle
	/// indices 6n to 6n+5.
	/// </summary>
	protected List<SPRITE> m_Sprites = new List<SPRITE>();
	
	/// <summary>
	/// Cached between frames and reallocated only on a rebuild, so frames without a rebuild patch
	/// them in place.
	/// </summary>
	protected Vector3[]	m_MeshVertices;
	protected Vector2[]	m_MeshUVs;
	protected Color[] 	m_MeshColors;
	protected int[] 	m_MeshTriangles;
	
	/// <summary>
	/// Work deferred to Update: sort the list, push the arrays to the mesh, recompute bounds after
	/// vertices move, and reallocate and rewrite every slot after the sprite count changed.
	/// </summary>
	protected bool 		m_SortRequired;
	protected bool 		m_RefreshRequired;
	protected bool 		m_RecalculateBounds;
	protected bool		m_RebuildMesh;
	
	public Material material
	{
		get { return m_Material; }
		// Only pushes to the renderer when the value changes; the renderer exists only after Awake
		// has run.
		set 
		{ 
			if(m_Material != value)
			{
				m_Material = value;
				m_MeshRenderer.material = m_Material;
			}
		}
	}
	
	public bool sortingEnabled
	{
		get { return m_SortingEnabled; }
		set { m_SortingEnabled = value; }
	}

	/// <summary>
	/// Writes one sprite into its slot. With spriteIndex 2, the vertices are 8 to 11 and the
	/// triangle indices 12 to 17. Outside a rebuild, only the parts whose dirty flags are set are
	/// rewritten.
	/// </summary>
	private void UpdateMesh(SPRITE sprite, int spriteIndex)
	{
		int baseIndex = 4 * spriteIndex;
		
		// Triangle indices depend only on the slot, so they are written only when the arrays were
		// just reallocated. The two triangles 0-1-2 and 0-2-3 share the diagonal from corner 0 to
		// corner 2.
		if (m_RebuildMesh)
		{
			int idx = 6 * spriteIndex;
			
			m_MeshTriangles[idx++] = baseIndex;
			m_MeshTriangles[idx++] = baseIndex + 1;
			m_MeshTriangles[idx++] = baseIndex + 2;
			
			m_MeshTriangles[idx++] = baseIndex;
			m_MeshTriangles[idx++] = baseIndex + 2;
			m_MeshTriangles[idx++] = baseIndex + 3;
		}
		
		if (sprite.dirtyPositions || 
			sprite.dirtyDepth     || 
			sprite.dirtyHidden    ||
			m_RebuildMesh)
		{
			// A hidden sprite keeps its slot, but all four corners collapse to the origin at depth
			// 0, so it draws nothing while the array layout stays unchanged.
			bool  hidden = sprite.hidden;
			float depth  = hidden ? 0.0f : sprite.depth;
			
			for (int i = 0; i < 4; i++)
			{
				m_MeshVertices[baseIndex + i].x = hidden ? 0.0f : sprite.positions[i].x;
				m_MeshVertices[baseIndex + i].y = hidden ? 0.0f : sprite.positions[i].y;
				m_MeshVertices[baseIndex + i].z = depth;
			}
			
			// Any moved vertex can change the mesh extent, so bounds are recomputed once after all
			// sprites are written.
			m_RecalculateBounds = true;
		}
		
		if (sprite.dirtyUVs ||
			m_RebuildMesh)
		{
			for (int i = 0; i < 4; i++)
			{
				m_MeshUVs[baseIndex + i].x = sprite.uvs[i].x;
				m_MeshUVs[baseIndex + i].y = sprite.uvs[i].y;
			}
		}
		
		if (sprite.dirtyColour ||
			m_RebuildMesh)
		{
			for (int i = 0; i < 4; i++)
			{
				m_MeshColors[baseIndex + i] = sprite.colour;
			}
		}
		
		// Clearing the flags makes the next patch skip this sprite unless it changes again.
		sprite.ClearDirtyFlags();
	}
	
	/// <summary>
	/// Runs from Update when a refresh was requested. It reallocates the arrays on a rebuild,
	/// writes each sprite through the per-sprite overload and assigns the arrays to the mesh.
	/// </summary>
	private void UpdateMesh()
	{
		if (m_RebuildMesh)
		{
			// Clearing first drops the old triangle list, so a shorter vertex array can be
			// assigned without old triangles indexing past its end.
			m_Mesh.Clear();
		}
		
		int numSprites        = m_Sprites.Count;
		int numHiddenSprites  = 0;
		
		// Count hidden sprites.
		foreach (SPRITE sprite in m_Sprites)
		{
			if (sprite.hidden)
			{
				numHiddenSprites++;
			}
		}
		
		bool meshRendererEnabled = false;
		
		// With no sprites, the arrays are dropped and nothing is assigned to the mesh; the
		// renderer is switched off below.
		if (numSprites == 0)
		{
			m_MeshVertices	= null;
			m_MeshUVs		= null;
			m_MeshColors	= null;
			m_MeshTriangles	= null;
		}
		else if (numSprites > 0)
		{
			// The renderer is enabled only if at least one sprite is visible. For example, 3
			// sprites with 3 hidden leave it off.
			meshRendererEnabled = numSprites > numHiddenSprites;
			
			if (m_RebuildMesh)
			{
				int numVertices = 4 * numSprites;
				
				m_MeshVertices	= new Vector3[numVertices];
				m_MeshUVs		= new Vector2[numVertices];
				m_MeshColors	= new Color[numVertices];
				
				// This holds the triangle count, not the index count. For 3 sprites, that is 12
				// vertices, 6 triangles and 18 indices.
				int numTriangleIndices = 2 * numSprites;
				
				m_MeshTriangles	= new int[3 * numTriangleIndices];
			}

			int spriteIndex = 0;
			
			foreach (SPRITE sprite in m_Sprites)
			{
				UpdateMesh(sprite, spriteIndex);
				spriteIndex++;
			}
		
			// Edits to the cached arrays only reach the mesh through these assignments, so they
			// happen on every refresh.
			m_Mesh.vertices  		= m_MeshVertices;
			m_Mesh.uv        		= m_MeshUVs;
			m_Mesh.colors    		= m_MeshColors;
			m_Mesh.triangles 		= m_MeshTriangles;
			
			if (m_RecalculateBounds)
			{
				m_Mesh.RecalculateBounds();
				m_RecalculateBounds = false;
			}
		}
	
		//set the renderer to be enabled if there are any sprites that aren't hidden
		m_MeshRenderer.enabled = meshRendererEnabled;
		
		// Reset only after every slot has been rewritten, so later refreshes patch only dirty
		// sprites.
		m_RebuildMesh = false;
	}

	virtual protected void Awake()
	{
		// The batch creates its own MeshFilter and MeshRenderer. The renderer starts off until a
		// refresh finds a visible sprite.
		m_Mesh = new Mesh();
		
		m_MeshFilter    			= gameObject.AddComponent<MeshFilter>();
		m_MeshFilter.mesh           = m_Mesh;

		m_MeshRenderer 				= gameObject.AddComponent<MeshRenderer>();
		m_MeshRenderer.shadowCastingMode 	= UnityEngine.Rendering.ShadowCastingMode.Off;
		m_MeshRenderer.receiveShadows 		= false;
		m_MeshRenderer.enabled              = false;
	}
	
	virtual protected void Start()
	{
		// Applies the inspector material once the renderer exists.
		m_MeshRenderer.material = m_Material;
	}
	
	virtual protected void Update()
	{
		if (m_SortRequired)
		{
			// Sorting runs before the mesh update so that slots follow the sorted order. It only
			// runs when an add also requested a rebuild.
			m_Sprites.Sort(new SpriteComparer());
			m_SortRequired = false;
		}

		if (m_RefreshRequired)
		{
			UpdateMesh();
			m_RefreshRequired = false;
		}
	}
	
	virtual protected void OnEnable()
	{
		// Re-enables drawing after OnDisable turned the renderer off, because UpdateMesh sets the
		// renderer state again.
		RefreshRequired();
	}
	
	virtual protected void OnDisable()
	{
		m_MeshRenderer.enabled = false;
	}
	
	virtual protected void OnBecameVisible()
	{
	}
	
	virtual protected void OnBecameInvisible()
	{
	}
	
	virtual public SPRITE CreateSprite(Vector2[] positions, Vector2[] uvs, Color color, float depth, int priority, bool hidden)
	{
		// The new sprite goes at the end of the list. The list is only reordered if sorting is
		// enabled.
		SPRITE sprite = new SPRITE(priority, positions, uvs, color, depth, hidden);
		
		m_Sprites.Add(sprite);

		m_SortRequired    = m_SortingEnabled;
		m_RebuildMesh     = true;
		m_RefreshRequired = true;
		
		return sprite;
	}

	virtual public void DestroySprite(SPRITE sprite)
	{
		int id = sprite.id;
		// Matches by id rather than by reference. A sprite not in the list gives index -1, and
		// RemoveAt then throws.
		var index = m_Sprites.FindIndex(s => s.id == id);
		
		m_Sprites.RemoveAt(index);
		
		m_RebuildMesh     = true;
		m_RefreshRequired = true;
	}

	virtual public void RefreshRequired()
	{
		// Must be called after changing an existing sprite; otherwise its dirty flags wait until
		// some other change triggers a refresh.
		m_RefreshRequired = true;
	}
}

/// <summary>
/// Overloads that fill in defaults and then call the instance CreateSprite. Colour defaults to
/// white, UVs to the whole texture, and hidden to false.
/// </summary>
public static class SpriteBatchExtensions
{
	static public SPRITE CreateSprite(this SpriteBatch batch, Vector2[] positions, Vector2[] uvs, Color color, float depth, int priority)
	{
		return batch.CreateSprite(positions, uvs, color, depth, priority, false);
	}
	
	static public SPRITE CreateSprite(this SpriteBatch batch, Vector2[] positions, Rect uvRect, Color color, float depth, int priority)
	{
		// The UV corners follow the order the Rect overload uses for positions, (xMin,yMin),
		// (xMin,yMax), (xMax,yMax), (xMax,yMin), so each corner gets its matching texture corner.
		Vector2[] uvs = new Vector2[4];
		
		uvs[0].x = uvRect.xMin;
		uvs[0].y = uvRect.yMin;
		
		uvs[1].x = uvRect.xMin;
		uvs[1].y = uvRect.yMax;
		
		uvs[2].x = uvRect.xMax;
		uvs[2].y = uvRect.yMax;
		
		uvs[3].x = uvRect.xMax;
		uvs[3].y = uvRect.yMin;
		
		return batch.CreateSprite(positions, uvs, color, depth, priority);
	}
	
	
	static public SPRITE CreateSprite(this SpriteBatch batch, Rect rect, Rect uvRect, Color color, float depth, int priority)
	{
		Vector2[] positions = new Vector2[4];
		
		positions[0].x = rect.xMin;
		positions[0].y = rect.yMin;
		
		positions[1].x = rect.xMin;
		positions[1].y = rect.yMax;
		
		positions[2].x = rect.xMax;
		positions[2].y = rect.yMax;

		positions[3].x = rect.xMax;
		positions[3].y = rect.yMin;
		
		return batch.CreateSprite(positions, uvRect, color, depth, priority);
	}
	
	
	static public SPRITE CreateSprite(this SpriteBatch batch, Vector2[] positions, Vector2 minUV, Vector2 maxUV, Color color, float depth, int priority)
	{
		// Turns corners into a Rect. minUV (0.25,0.5) and maxUV (0.5,1) give x 0.25, y 0.5, width
		// 0.25 and height 0.5.
		Rect uvRect = new Rect(minUV.x, minUV.y, maxUV.x - minUV.x, maxUV.y - minUV.y);

		return batch.CreateSprite(positions, uvRect, color, depth, priority);
	}
	
	static public SPRITE CreateSprite(this SpriteBatch batch, Rect rect, Rect uvRect, float depth, int priority)
	{
		return batch.CreateSprite(rect, uvRect, Color.white, depth, priority);
	}
	
	static public SPRITE CreateSprite(this SpriteBatch batch, Rect rect, Vector2 minUV, Vector2 maxUV, float depth, int priority)
	{
		Rect uvRect = new Rect(minUV.x, minUV.y, maxUV.x - minUV.x, maxUV.y - minUV.y);
		
		return batch.CreateSprite(rect, uvRect, Color.white, depth, priority);
	}
	
	static public SPRITE CreateSprite(this SpriteBatch batch, Vector2 position, Vector2 size, Rect uvRect, float depth, int priority)
	{
		// The position is the centre. Position (10,4) with size (2,2) gives a rect spanning x 9 to
		// 11 and y 3 to 5.
		Rect rect = new Rect(position.x - size.x / 2.0f, position.y - size.y / 2.0f, size.x, size.y);
		
		return batch.CreateSprite(rect, uvRect, Color.white, depth, priority);
	}
	
	static public SPRITE CreateSprite(this SpriteBatch batch, Vector2 position, Vector2 size, Vector2 minUV, Vector2 maxUV, float depth, int priority)
	{
		Rect rect   = new Rect (position.x - size.x / 2.0f, position.y - size.y / 2.0f, size.x, size.y);
		Rect uvRect = new Rect(minUV.x, minUV.y, maxUV.x - minUV.x, maxUV.y - minUV.y);
		
		return batch.CreateSprite(rect, uvRect, depth, priority);
	}

	static public SPRITE CreateSprite(this SpriteBatch batch, Rect rect, float depth, int priority)
	{
		// Maps the whole texture onto the quad.
		Rect uvRect = new Rect(0.0f, 0.0f, 1.0f, 1.0f);
		
		return batch.CreateSprite(rect, uvRect, Color.white, depth, priority);
	}

	static public SPRITE CreateSprite(this SpriteBatch batch, Vector2 position, Vector2 size, float depth, int priority)
	{
		Vector2 uvMin = new Vector2(0.0f, 0.0f);
		Vector2 uvMax = new Vector2(1.0f, 1.0f);
		
		return CreateSprite(batch, position, size, uvMin, uvMax, depth, priority);
	}
}
