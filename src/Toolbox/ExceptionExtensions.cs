/*
 * Logs a caught exception to the Unity console; usable as e.Log() or ExceptionExtensions.Log(e).
 */
using System;
using UnityEngine;

namespace Toolbox
{
	public static class ExceptionExtensions
	{
		public static void Log(this Exception e)
		{
			Debug.LogException(e);
		}
	}
}
