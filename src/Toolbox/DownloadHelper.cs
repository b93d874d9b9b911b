/*
 * Coroutines that GET a URL and hand its body to a callback, as text or bytes; the callback gets
 * null when the request fails.
 */
using System;
using System.Collections;
using UnityEngine.Networking;

namespace Toolbox
{
	public static class DownloadHelper
	{
		public static IEnumerator DownloadText(string url, Action<string> action)
		{
			using (var www = UnityWebRequest.Get(url))
			{
				yield return www.SendWebRequest();
				action(www.IsAnyError() ? null : www.GetText());
			}
		}

		public static IEnumerator DownloadBytes(string url, Action<byte[]> action)
		{
			using (var www = UnityWebRequest.Get(url))
			{
				yield return www.SendWebRequest();
				action(www.IsAnyError() ? null : www.downloadHandler.data);
			}
		}
	}
}
