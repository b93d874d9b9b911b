/*
 * Reads and writes whole files as bytes or as text. Any exception is logged, and failure is
 * reported as null or false instead of being thrown.
 */
using System;
using System.IO;
using UnityEngine;

namespace Toolbox
{
	public static class FileHelper
	{
		public static byte[] LoadBytes(string path)
		{
			byte[] result = null;
			
			try
			{
				// A missing file returns null without logging, which is the same value a failed
				// read returns.
				if(File.Exists(path))
				{
					result = File.ReadAllBytes(path);
				}
			}
			catch(Exception e)
			{
				e.Log();
				
				result = null;
			}
			
			return result;
		}
		
		
		public static bool SaveBytes(string path, byte[] bytes)
		{
			bool success = true;
			
			try
			{
				// Creates the file, or replaces its whole content if it exists.
				File.WriteAllBytes(path, bytes);
			}
			catch(Exception e)
			{
				e.Log();

				success = false;
			}
			
			return success;
		}
		
		public static string LoadText(string path)
		{
			string result = null;
			
			try
			{
				if(File.Exists(path))
				{
					result = File.ReadAllText(path);
				}
			}
			catch(Exception e)
			{
				e.Log();
				
				result = null;
			}
			
			return result;
		}
		
		
		public static bool SaveText(string path, string text)
		{
			bool success = true;
			
			try
			{
				// Writes the text as UTF-8 and replaces any existing content.
				File.WriteAllText(path, text);
			}
			catch(Exception e)
			{
				e.Log();

				success = false;
			}
			
			return success;
		}
	}
}
