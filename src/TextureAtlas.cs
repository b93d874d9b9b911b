/*
 * Parses TexturePacker hash-format JSON into SubTexture entries keyed by frame name. The
 * constructor deserialises into TexturePackerAtlas, reads the atlas pixel size from meta, converts
 * each frame's integer pixel rects to Rects, and derives normalised UVs for the whole frame. The
 * results are stored as an array and looked up by name or by index.
 */
using System.Collections.Generic;
using System.Linq;
using System;

using UnityEngine;
using Newtonsoft.Json;

[Serializable]
public class TextureAtlas
{
	[Serializable]
	public class SubTexture
	{
		public string 	name;
		public bool   	rotated;
		public bool   	trimmed; 
		
		public Rect		frame;
		public Rect		spriteSourceSize;
		public Vector2	sourceSize;
		
		public Vector2	uvMin;
		public Vector2	uvMax;
		
		public override string ToString ()
		{
			return string.Format ("[TextureAtlas.SubTexture name={0}, rotated={1}, trimmed={2}, frame={3}, spriteSourceSize={4}, sourceSize={5}, uvMin={6}, uvMax={7}]", name, rotated, trimmed, frame, spriteSourceSize, sourceSize, uvMin, uvMax);
		}
	}

	/// <summary>
	/// Array order follows the dictionary's enumeration order, so an index from GetSubTexture(int)
	/// identifies an entry only within this atlas instance.
	/// </summary>
	protected SubTexture[] m_SubTextures;
	
	protected int 		   m_Width;
	protected int          m_Height;

	public SubTexture[] subTextures { get { return m_SubTextures; } }
	
	public int width  { get { return m_Width;  } }
	public int height { get { return m_Height; } }
	 

	public TextureAtlas(string jsonString)
	{
		Dictionary<string, SubTexture> subTextureDictionary = new Dictionary<string, SubTexture>();
		
		TexturePackerAtlas texturePackerAtlas = null;
		
		texturePackerAtlas = JsonConvert.DeserializeObject<TexturePackerAtlas> (jsonString);
		
		m_Width  = texturePackerAtlas.meta.size.w;
		m_Height = texturePackerAtlas.meta.size.h;

		Vector2 textureSize = new Vector2(m_Width, m_Height);
		
		//
		// Partially deserialise the JSON data.
		//
		
		foreach (KeyValuePair<string, TexturePackerAtlas.Frame> pair in texturePackerAtlas.frames)
		{
			SubTexture subTexture = new SubTexture();
			
			int x, y, w, h;
			
			TexturePackerAtlas.Frame frame = pair.Value;
			
			x = frame.frame.x;
			y = frame.frame.y;
			w = frame.frame.w;
			h = frame.frame.h;
			
			subTexture.frame 	= new Rect (x, y, w, h);
			subTexture.rotated	= frame.rotated;
			subTexture.trimmed 	= frame.trimmed;
			
			x = frame.spriteSourceSize.x;
			y = frame.spriteSourceSize.y;
			w = frame.spriteSourceSize.w;
			h = frame.spriteSourceSize.h;
			
			subTexture.spriteSourceSize = new Rect (x, y, w, h);
			
			w = frame.sourceSize.w;
			h = frame.sourceSize.h;
			
			subTexture.sourceSize = new Vector2(w, h);
			
			subTexture.uvMin.x = subTexture.frame.xMin / textureSize.x;
			// Atlas pixel rows count down from the top while Unity UVs count up, so v is flipped.
			// With a 256-pixel-high atlas, a frame at y 0 with height 64 gets uvMin.y 0.75 and
			// uvMax.y 1.
			subTexture.uvMin.y = 1.0f - ( ( subTexture.frame.yMin + subTexture.frame.height ) / textureSize.y );

			// With a 256-pixel-wide atlas, a frame at x 32 with width 32 gets uvMin.x 0.125 and
			// uvMax.x 0.25. UVs come from frame alone, whatever rotated or trimmed hold.
			subTexture.uvMax.x = ( subTexture.frame.xMin + subTexture.frame.width ) / textureSize.x;
			subTexture.uvMax.y = 1.0f - ( subTexture.frame.yMin / textureSize.y );
			
			string pairKey = pair.Key;
			
			subTexture.name = pairKey;
			
			// Keys come from the JSON frames dictionary, so each name is added once.
			subTextureDictionary.Add(pairKey, subTexture);
		}
		
		//
		// Create an array which contains the data from the dictionary.
		//
		
		m_SubTextures = subTextureDictionary.Select(pair => pair.Value).ToArray();
	}
	
	public SubTexture GetSubTexture(string name)
	{
		// Linear search that returns the first match, or null if no name matches.
		return m_SubTextures.Where(st => st.name == name).FirstOrDefault();
	}
	
	public SubTexture GetSubTexture(int index)
	{
		// Returns null for an index outside the array rather than throwing.
		return m_SubTextures.Where( (st, i) => i == index ).FirstOrDefault();
	} 
	
	public int GetNumSubTextures()
	{
		if (m_SubTextures == null) 
		{
			return 0;
		}
		
		return m_SubTextures.Length;
	}
	
	public override string ToString ()
	{
		string str = "[TextureAtlas ";
		
		foreach (SubTexture subTexture in m_SubTextures)
		{
			str += " " + subTexture.ToString();
		}
		
		str += "]";
		
		return str;
	}
}
