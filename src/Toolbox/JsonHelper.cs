/*
 * Wraps Newtonsoft.Json serialization so that errors are logged and returned as null instead of
 * being thrown.
 */
using System;
using Newtonsoft.Json;

namespace Toolbox
{
	public static class JsonHelper
	{
		public static string SerializeObject(object obj, bool indented = false)
		{
			string result = null;
			
			try
			{
				// Indented output adds line breaks and indentation; the default gives compact
				// output.
				var formatting = indented ? Formatting.Indented : Formatting.None;
				result = JsonConvert.SerializeObject(obj, formatting);
			}
			catch(Exception e)
			{
				e.Log();

				result = null;
			}
			
			return result;
		}
		
		public static T DeserializeJson<T>(string json) where T : class
		{
			// The class constraint makes default(T) null, so a failure and a JSON literal null
			// give the same result.
			T result = default(T);
			
			try
			{
				result = JsonConvert.DeserializeObject<T>(json);
			}
			catch(Exception e)
			{
				e.Log();

				result = default(T);
			}
			
			return result;
		}

		public static object DeserializeJson(string json, Type type)
		{
			object result = null;

			try
			{
				result = JsonConvert.DeserializeObject(json, type);
			}
			catch(Exception e)
			{
				e.Log();
				
				result = null;
			}
			
			return result;
		}
	}
}
