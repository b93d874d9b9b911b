/*
 * Exposes a device model value, plus a flag that is set when that model is one of the listed
 * iPhone X variants. The static constructor fills both once, before first use.
 */
using UnityEngine;
using System.Net.NetworkInformation;
using System.Security.Cryptography;

namespace Toolbox
{
	public static class DeviceHelper
	{
		public enum DeviceId
		{
			Unknown,
			iPhoneX,
			iPhoneXR,
			iPhoneXS,
			iPhoneXSMax,
		}
		
		public static DeviceId Device { get; private set; }

		public static bool IsXFamily { get; private set; }

		static DeviceHelper()
		{
			Device = DeviceId.Unknown;

			if(Device == DeviceId.iPhoneX)
				IsXFamily = true;

			if(Device == DeviceId.iPhoneXR)
				IsXFamily = true;

			if(Device == DeviceId.iPhoneXS)
				IsXFamily = true;

			if(Device == DeviceId.iPhoneXSMax)
				IsXFamily = true;
		}
	}
}
