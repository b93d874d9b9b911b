/*
 * Stands in for an ad-network plugin with the same call shapes. The init, caching and showing
 * calls do nothing, and both has-cached queries return false, so code that checks before showing
 * never shows an ad.
 */
using UnityEngine;
using System;


namespace CB
{
	public static class NoPlugin
	{
		public static event Action<string> didCacheInterstitialEvent;
		public static event Action<string,string> didFailToCacheInterstitialEvent;
		public static event Action<string,string> didFinishInterstitialEvent;
		
		public static event Action<string> didCacheMoreAppsEvent;
		public static event Action<string,string> didFailToCacheMoreAppsEvent;
		public static event Action<string,string> didFinishMoreAppsEvent;
		
		public static event Action<string> didCacheRewardedVideoEvent;
		public static event Action<string,string> didFailToLoadRewardedVideoEvent;
		public static event Action<string,string> didFinishRewardedVideoEvent;
		public static event Action<int> didCompleteRewardedVideoEvent;
		
		
		public static void init( string appId, string appSignature, bool shouldRequestInterstitialsInFirstSession = true )
		{}

		public static void cacheInterstitial( string location )
		{}
	
		/// <summary>
		/// Always false, whatever location is passed, so a cache-then-check loop never sees a ready
		/// interstitial.
		/// </summary>
		public static bool hasCachedInterstitial( string location )
		{
			return false;
		}
	
		public static void showInterstitial( string location )
		{}
	
	
		/// <summary>
		/// The location defaults to "None" for the three rewarded video calls, and the value is
		/// ignored in each.
		/// </summary>
		public static void cacheRewardedVideo( string location = "None" )
		{}
	
		public static bool hasCachedRewardedVideo( string location = "None" )
		{
			return false;
		}
	
		public static void showRewardedVideo( string location = "None" )
		{}
		
	}
}
