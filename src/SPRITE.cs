/*
 * Render data for one quad: four positions, four UVs, colour, depth, a hidden flag and a draw
 * priority. Each constructed sprite takes the next value of a static counter as its id, which
 * SpriteComparer uses to break priority ties. Setters record changed fields in a bitmask, and the
 * dirty properties report those fields until ClearDirtyFlags resets them.
 */
using System;
using UnityEngine;

[Serializable]
public class SPRITE
{
	public SPRITE(int priority, Vector2[] positions, Vector2[] uvs, Color colour, float depth, bool hidden)
	{
		// Ids increase in construction order, and the constructor sets no dirty flags.
		this.m_Id = SPRITE.nextSpriteId;
		this.m_Priority = priority;
		this.m_Positions = positions;
		this.m_UVs = uvs;
		this.m_Colour = colour;
		this.m_Depth = depth;
		this.m_Hidden = hidden;
	}

	private static int nextSpriteId
	{
		get
		{
			// Post-increment returns the current value, so the first sprite gets 1 and the counter
			// becomes 2.
			return SPRITE.m_NextSpriteId++;
		}
	}

	protected bool IsDirtyFlagSet(SPRITE.DirtyFlags flag)
	{
		// Every bit in flag must be set, so a single-bit flag simply tests that bit.
		return (this.m_DirtyFlags & flag) == flag;
	}

	public bool dirtyPositions
	{
		get
		{
			return this.IsDirtyFlagSet(SPRITE.DirtyFlags.Positions);
		}
	}

	public bool dirtyUVs
	{
		get
		{
			return this.IsDirtyFlagSet(SPRITE.DirtyFlags.UVs);
		}
	}

	public bool dirtyColour
	{
		get
		{
			return this.IsDirtyFlagSet(SPRITE.DirtyFlags.Colour);
		}
	}

	public bool dirtyDepth
	{
		get
		{
			return this.IsDirtyFlagSet(SPRITE.DirtyFlags.Depth);
		}
	}

	public bool dirtyHidden
	{
		get
		{
			return this.IsDirtyFlagSet(SPRITE.DirtyFlags.Hidden);
		}
	}

	public void ClearDirtyFlags()
	{
		this.m_DirtyFlags = SPRITE.DirtyFlags.None;
	}

	public int id
	{
		get
		{
			return this.m_Id;
		}
	}

	public int priority
	{
		get
		{
			return this.m_Priority;
		}
	}

	public Vector2[] positions
	{
		get
		{
			return this.m_Positions;
		}
		set
		{
			// Passing the same array always marks the positions dirty, because its contents may
			// have been edited in place. A different array is compared on its first four entries,
			// and only a change marks dirty. Both arrays need at least four entries.
			if (object.ReferenceEquals(this.m_Positions, value) || this.m_Positions[0] != value[0] || this.m_Positions[1] != value[1] || this.m_Positions[2] != value[2] || this.m_Positions[3] != value[3])
			{
				this.m_Positions = value;
				this.m_DirtyFlags |= SPRITE.DirtyFlags.Positions;
			}
		}
	}

	public Vector2[] uvs
	{
		get
		{
			return this.m_UVs;
		}
		set
		{
			// Follows the same rule as positions: the same reference, or any change in the first
			// four entries, marks the UVs dirty.
			if (object.ReferenceEquals(this.m_UVs, value) || this.m_UVs[0] != value[0] || this.m_UVs[1] != value[1] || this.m_UVs[2] != value[2] || this.m_UVs[3] != value[3])
			{
				this.m_UVs = value;
				this.m_DirtyFlags |= SPRITE.DirtyFlags.UVs;
			}
		}
	}

	public Color colour
	{
		get
		{
			return this.m_Colour;
		}
		set
		{
			// Equals compares the components exactly, so any change marks the colour dirty.
			if (!this.m_Colour.Equals(value))
			{
				this.m_Colour = value;
				this.m_DirtyFlags |= SPRITE.DirtyFlags.Colour;
			}
		}
	}

	public float depth
	{
		get
		{
			return this.m_Depth;
		}
		set
		{
			if (!this.m_Depth.Equals(value))
			{
				this.m_Depth = value;
				this.m_DirtyFlags |= SPRITE.DirtyFlags.Depth;
			}
		}
	}

	public bool hidden
	{
		get
		{
			return this.m_Hidden;
		}
		set
		{
			if (!this.m_Hidden.Equals(value))
			{
				this.m_Hidden = value;
				this.m_DirtyFlags |= SPRITE.DirtyFlags.Hidden;
			}
		}
	}

	public override string ToString()
	{
		// Positions use default Vector2 formatting, and UVs use two decimals, for example (0.50,
		// 1.00).
		string positionsText = "";
		foreach (Vector2 position in this.m_Positions)
		{
			positionsText += position.ToString();
		}
		string uvsText = "";
		foreach (Vector2 uv in this.m_UVs)
		{
			uvsText += uv.ToString("F2");
		}
		return string.Format("[SPRITE] m_Id={0}, m_Priority={1}, m_Positions={2}, m_UVs={3}, m_Colour={4}, m_Depth={5}, m_Hidden={6}", new object[]
		{
			this.m_Id,
			this.m_Priority,
			positionsText,
			uvsText,
			this.m_Colour,
			this.m_Depth,
			this.m_Hidden
		});
	}

	/// <summary>
	/// Static counter shared by every sprite.
	/// </summary>
	private static int m_NextSpriteId = 1;

	public static readonly int DefaultPriority = 0;

	public static readonly Color DefaultColour = Color.white;

	public static readonly float DefaultDepth = 0f;

	protected int m_Id;

	protected int m_Priority = SPRITE.DefaultPriority;

	protected Vector2[] m_Positions;

	protected Vector2[] m_UVs;

	protected Color m_Colour = SPRITE.DefaultColour;

	protected float m_Depth = SPRITE.DefaultDepth;

	protected bool m_Hidden;

	protected SPRITE.DirtyFlags m_DirtyFlags;

	/// <summary>
	/// Bit values 1 to 16 stand for one settable field each, and All sets the low eight bits.
	/// </summary>
	[Flags]
	protected enum DirtyFlags
	{
		None = 0,
		Positions = 1,
		UVs = 2,
		Colour = 4,
		Depth = 8,
		Hidden = 16,
		All = 255
	}
}
