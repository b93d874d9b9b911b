/*
 * Writes development-build log lines to the Unity console, each prefixed with the frame count and
 * the clock time.
 */
using System.Diagnostics;
using UnityEngine;

namespace Toolbox
{
	public static class Log
	{
		/// <summary>
		/// Because of the Conditional attribute, the compiler removes calls, along with their
		/// argument evaluation, unless DEVELOPMENT_BUILD is defined. When extra parameters are
		/// given, a string message is formatted with them. A last parameter that is a Unity Object
		/// also becomes the console context.
		/// </summary>
		[Conditional("DEVELOPMENT_BUILD")]
		public static void Info(object s, params object[] p)
		{
			if(p.Length == 0)
			{
				UnityEngine.Debug.Log(AddPrefix(s));
				return;
			}

			if(s is string)
			{
				s = string.Format(s as string, p);
			}
			
			 UnityEngine.Debug.Log(AddPrefix(s), ObjectFromLastParam(p));
		}
		
		[Conditional("DEVELOPMENT_BUILD")]
		public static void Warning(object s, params object[] p)
		{
			if(p.Length == 0)
			{
				UnityEngine.Debug.LogWarning(AddPrefix(s));
				return;
			}
			
			if(s is string)
			{
				s = string.Format(s as string, p);
			}

			 UnityEngine.Debug.LogWarning(AddPrefix(s), ObjectFromLastParam(p));
		}

		[Conditional("DEVELOPMENT_BUILD")]
		public static void Error(object s, params object[] p)
		{
			if(p.Length == 0)
			{
				UnityEngine.Debug.LogError(AddPrefix(s));
				return;
			}
			
			if(s is string)
			{
				s = string.Format(s as string, p);
			}

			UnityEngine.Debug.LogError(AddPrefix(s), ObjectFromLastParam(p));
		}

		private static string AddPrefix(object s)
		{
			var now = System.DateTime.Now;
			var time = string.Format("{0}.{1:000}", now.ToLongTimeString(), now.Millisecond);
			// Example: frame 120 at 7 milliseconds gives "[120--<long time>.007] message", where
			// the long time follows the current culture.
			return string.Format("[{0}--{1}] {2}", Time.frameCount, time, s);
		}
		
		/// <summary>
		/// Object here is UnityEngine.Object, so a plain value as the last parameter yields a null
		/// context.
		/// </summary>
		private static Object ObjectFromLastParam(params object[] p)
		{
			Object o = null;
			if(p.Length > 0)
			{
				o = p[p.Length - 1] as Object;
			}

			return o;
		}
	}
}
