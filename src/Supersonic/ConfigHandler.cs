/*
 * Loads a tab-separated config table into a static map from lower-cased keys to their value
 * columns, then answers typed lookups from it. Init, from a TextAsset or from raw text, must run
 * before any getter, because the getters dereference the map. WaitUntilReady lets a coroutine wait
 * until that has happened.
 */
using System.Collections.Generic;
using UnityEngine;
using System;


namespace Supersonic
{
	public static class ConfigHandler
	{
		static Dictionary<string, string[]> m_Dictionary;
		public static bool isReady { get { return m_Dictionary != null; } }
		/// <summary>
		/// A null asset falls back to the "config" text asset under Resources. Lines starting with
		/// "//" and lines with fewer than two non-empty cells are skipped. Empty cells are dropped
		/// before the columns are counted, so a blank cell shifts later values left. A repeated key
		/// makes Dictionary.Add throw.
		/// </summary>
		public static void Init( TextAsset file  )
		{
			m_Dictionary = new Dictionary<string, string[]>();
			if (file == null) {
				file = Resources.Load("config", typeof(TextAsset)) as TextAsset;
			}
			foreach (string line in TextUtils.Lines(file.text)) 
			{
				if( line.StartsWith("//") == true )
					continue;
				string [] wordArray = line.Split( new char[1] {'\t'}, StringSplitOptions.RemoveEmptyEntries );
				int length = wordArray.Length;
				if( length > 1 )
				{
					string trimmmedString = wordArray[0].ToLower();
					
					string [] returnArray = new string[(length-1)];
					for( int i=1; i < length;i++)
					{
						returnArray[i-1] = wordArray[i];
					}
					m_Dictionary.Add(trimmmedString, returnArray);

				}
			}
		}

		/// <summary>
		/// Parses the same way as the TextAsset overload, but from text already in memory.
		/// </summary>
		public static void Init( string filetext  )
		{
			m_Dictionary = new Dictionary<string, string[]>();

			foreach (string line in TextUtils.Lines(filetext)) 
			{
				if( line.StartsWith("//") == true )
					continue;
				string [] wordArray = line.Split( new char[1] {'\t'}, StringSplitOptions.RemoveEmptyEntries );
				int length = wordArray.Length;
				if( length > 1 )
				{
					string trimmmedString = wordArray[0].ToLower();
					
					string [] returnArray = new string[(length-1)];
					for( int i=1; i < length;i++)
					{
						returnArray[i-1] = wordArray[i];
					}
					m_Dictionary.Add(trimmmedString, returnArray);
					
				}
			}
		}
		
		public static bool KeyExists(string key)
		{	
			key = key.ToLower();
			return m_Dictionary.ContainsKey(key);
		}
		
		public static string GetString(string key)
		{
			return GetString(key,0);
		}
		
		/// <summary>
		/// Keys match case-insensitively, and index counts value columns from 0; it must be below
		/// the number of values. A missing key gives an empty string, which GetInt and GetFloat
		/// turn into 0. Example: the row "Speed\t5\t7.5" gives GetInt("speed") = 5 and
		/// GetString("SPEED", 1) = "7.5".
		/// </summary>
		public static string GetString(string key,int index)
		{
			if(KeyExists(key))
			{
				key = key.ToLower();
				return m_Dictionary[key][index];
			}
			return "";
		}
		
		public static int GetInt(string key)
		{
			return GetInt(key,0);
		}
		
		public static int GetInt(string key,int index)
		{
			string val = GetString(key,index);
			int done = 0;
			int.TryParse(val,out done);
			return done;
		}


		public static float GetFloat(string key)
		{
			return GetFloat(key,0);
		}
		
		public static float GetFloat(string key,int index)
		{
			string val = GetString(key,index);
			float done = 0.0f;
			float.TryParse(val,out done);
			return done;
		}
		
		public static System.Collections.IEnumerator WaitUntilReady()
		{
			while(!isReady)
			{
				yield return null;
			}
		}
		
	}
}
