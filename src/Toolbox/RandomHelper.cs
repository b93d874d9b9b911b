/*
 * Picks random booleans and random elements from arrays and lists using Unity's random generator.
 * The overloads narrow down to a start and a count, so every pick draws an integer index in
 * [start, start + count).
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using Random = UnityEngine.Random;

namespace Toolbox
{
	public static class RandomHelper
	{
		// Returns a random bool value
		public static bool RandomBool()
		{
			// Random.value lies in [0, 1], so this gives true about half the time.
			return Random.value < 0.5f;
		}
		
		// Returns a random value from given params.
		public static T RandomValue<T>(params T[] p)
		{
			return RandomElement(p);
		}
		
		// Return a random element of the array given.
		public static T RandomElement<T>(T[] p)
		{
			return RandomElement(p, p.Length);
		}
		
		// Return a random element of the array given, but within the range of
		// [0, count)
		public static T RandomElement<T>(T[] p, int count)
		{
			return RandomElement(p, 0, count);
		}
		
		// Return a random element of the array within the range of
		// [start, start + count)
		public static T RandomElement<T>(T[] p, int start, int count)
		{
			// Random.Range with integer arguments excludes the upper bound, so start 2 and count 3
			// pick index 2, 3 or 4. Count must be positive and the range must lie inside the
			// collection, or indexing throws.
			int index = Random.Range(start, start + count);
			return p[index];
		}
		
		// Return a random element of the list given.
		public static T RandomElement<T>(List<T> list)
		{
			return RandomElement(list, list.Count);
		}
		
		
		// Return a random element of the list given, but within the range of
		// [0, count)
		public static T RandomElement<T>(List<T> list, int count)
		{
			return RandomElement(list, 0, count);
		}
		
		// Return a random element of the list within the range of
		// [start, start + count)
		public static T RandomElement<T>(List<T> list, int start, int count)
		{
			int index = Random.Range(start, start + count);
			return list[index];
		}
		
	}
}
