/*
 * Supplies device identifiers: the Android android_id, read once when the class is first used, and
 * SHA-1 digests of the network interfaces' hardware addresses. GetActiveMACAddresses rebuilds the
 * digest list and returns the first digest. GetNextMacAddress then walks through the rest using a
 * shared cursor.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Text;
using System.Security.Cryptography;
using System.Net.NetworkInformation;

using System;

namespace Toolbox
{
	public static class DeviceID
	{
		private static string _id = null;
		public static List<System.Object> MacAddresses = new List<System.Object>();
		public static int m_currentMacAddress;
		static DeviceID()
		{

			FindID();
		}

		public static string GetID()
		{
			return _id;
		}



		/// <summary>
		/// Reaches the Android Settings.Secure table through the current activity's content
		/// resolver via JNI; GetID returns whatever this call stored.
		/// </summary>
		private static void FindID()
		{

			// Get the devices unique android_id
			{
				// Grab native activity and retrieve the content resolver (the interface into the local database).
				 AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                 AndroidJavaObject activity = jc.GetStatic<AndroidJavaObject>("currentActivity");
                 AndroidJavaObject contentResolver = activity.Call<AndroidJavaObject>("getContentResolver");

				// Grab the global android_id setting.
	            AndroidJavaClass secure = new AndroidJavaClass("android.provider.Settings$Secure");
	         _id= secure.CallStatic<string>("getString", contentResolver, "android_id");
			}
		}

		public static string GetActiveMACAddresses()
		{
			MacAddresses.Clear ();
			foreach (NetworkInterface nic in NetworkInterface.GetAllNetworkInterfaces()) {
				byte[] address = nic.GetPhysicalAddress ().GetAddressBytes ();
				
				string mac = null;
				// Each byte becomes two upper-case hex digits, joined by colons; for example,
				// bytes 0A, 1B and 2C give "0A:1B:2C". An interface with no address bytes is
				// skipped.
				for (int x=0; x<address.Length; x++) {
					mac += string.Format ("{0}", address [x].ToString ("X2"));
					if (x != address.Length - 1)
						mac += ":";
				}
				
				if (address.Length > 0) {
					
					string hostName;
					var sha1 = new SHA1CryptoServiceProvider ();
					// The digest is written as upper-case hex, which is 40 characters for SHA-1's
					// 20 bytes.
					var computedHash = sha1.ComputeHash (Encoding.UTF8.GetBytes (mac.ToUpper ()));
					string ourResult = "";
					for (int i = 0; i < computedHash.Length; i++) {
						ourResult += computedHash [i].ToString ("X2");
					}
					hostName = ourResult;
					MacAddresses.Add (hostName);
				
				}
			}

			m_currentMacAddress = 0;
			if (MacAddresses.Count == 0) {
				return "";
			}
			return MacAddresses [0].ToString ();
		}

		public static string GetNextMacAddress()
		{
			// The cursor keeps counting past the end, so once this returns an empty string, every
			// later call does too until GetActiveMACAddresses resets it.
			m_currentMacAddress ++;
			if (m_currentMacAddress < MacAddresses.Count) {
				return MacAddresses [m_currentMacAddress].ToString ();
			} else {
				return "";		
			}
		}
	}
}
