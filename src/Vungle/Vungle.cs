/*
 * Offers a video-ad API whose availability check always returns false and whose other methods do
 * nothing. Callers can subscribe to the events and call init, playAd, pause, resume and the sound
 * setting without any effect.
 */
using System;
using UnityEngine;
namespace Vungle 
{
	public class AdFinishedEventArgs {
		
		public bool IsCompletedView; // The user viewed the ad for long enough to be rewarded.
		
	}
	public static class Vungle {


		public static event Action<string> onAdStartedEvent;
		
		public static event Action<string, AdFinishedEventArgs> onAdFinishedEvent;
		
		public static event Action onInitializeEvent;

		public static event Action<string> onLogEvent;

		public static bool isAdvertAvailable(string s){
			return false;
		}
		public static void playAd(string s){

		}
		public static void onPause(){

			
		}
		public static void onResume(){

			
		}
		public static void init(string appId){

		}
		public static void setSoundEnabled (bool isEnabled){

		}


	}
}
