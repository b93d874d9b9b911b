/*
 * Splits text into lines, optionally keeping only the lines that pass prefix filters.
 */
using System.Collections;
using System.IO;

namespace Supersonic
{
	public static class TextUtils
	{
		public class LineFilter
		{
			public class StartsWith
			{
				public string[] m_Require;
				public string[] m_Ignore;
			}
			
			public StartsWith m_StartsWith = new StartsWith();
		}

		public static string[] Lines(string text)
		{
			TextUtils.LineFilter filter = null;
			return Lines( text, filter );
		}
		
		/// <summary>
		/// Lines come from StringReader.ReadLine, so a trailing newline adds no empty line. A null
		/// filter keeps every line. A line that matches an ignore prefix is dropped. When a require
		/// list is set, it alone decides: a line is kept only if it starts with one of its
		/// prefixes, even if an ignore prefix matched.
		/// </summary>
		public static string[] Lines(string text, LineFilter filter)
		{
			ArrayList list = new ArrayList();
			StringReader sr = new StringReader(text);
			while (sr.Peek() != -1)
			{
				bool accept = true;
				string line = sr.ReadLine();
				
				if( filter != null )
				{
					if( filter.m_StartsWith.m_Ignore != null )
					{
						foreach(string s in filter.m_StartsWith.m_Ignore)
						{
							if( line.StartsWith( s ) )
							{
								accept = false;
								break;
							}
						}
					}
					
					if( filter.m_StartsWith.m_Require != null )
					{
						accept = false;
						
						foreach(string s in filter.m_StartsWith.m_Require)
						{
							if( line.StartsWith( s ) == true )
							{
								accept = true;
								break;
							}
						}
					}
				}
				
				if(accept == true)
					list.Add(line);
			}
			
			return list.ToArray(typeof(string)) as string[];
		}
	}
}
