/*
 * Mirrors the TexturePacker JSON layout so Newtonsoft.Json can fill it by field name: frames maps
 * each sprite name to its pixel rects, and meta holds the atlas image details.
 */
using System;
using System.Collections.Generic;

using Newtonsoft.Json;

public class TexturePackerAtlas
{
	public class Frame
	{
		/// <summary>
		/// The sprite's rect in atlas pixels; spriteSourceSize and sourceSize give its trimmed
		/// placement and its untrimmed size.
		/// </summary>
		public XYWH frame;
		
		public bool rotated;
		public bool trimmed;
		
		public XYWH spriteSourceSize;
		public WH   sourceSize;
	}
	
	public class Meta
	{
		public String app;
		public String version;
		public String image;
		public String format;
		
		public WH     size;
		
		public float  scale;
		public String smartupdate;
	}
	
	public Dictionary<String, Frame> frames;
	public Meta                      meta;

	public struct WH
	{
		public int w;
		public int h;
	}
	
	public struct XYWH
	{
		public int x;
		public int y;
		public int w;
		public int h;
	}
} 
