/*
 * Runs one HTTP GET at a time on a temporary GameObject and reports the result through a callback.
 * The static request field serves as both the busy flag and the progress source. It is cleared
 * when the download ends or times out.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;

namespace Toolbox
{
	public static class Download
	{
		private static UnityWebRequest _www;
		public static bool isDownloading { get { return _www != null; }}
		public static float progress { get { return _www == null ? 0 : _www.downloadProgress; }}
		
		private static IEnumerator DownloadCoroutine(string url, float timeOut, object context, System.Action<bool, UnityWebRequest, object> action, GameObject go)
		{
			_www = UnityWebRequest.Get(url);
			_www.SendWebRequest();
			var startTime = Time.realtimeSinceStartup;
			while (!_www.isDone)
			{
				// A timeOut of 0 or less means no limit, and the timer uses real time. When the
				// time expires, the request is disposed and the callback gets false with a null
				// request.
				if(timeOut > 0f && Time.realtimeSinceStartup - startTime > timeOut)
				{
					_www.Dispose();
					_www = null;
					break;
				}
				
				yield return null;
			}
			if(_www != null)
			{
				var www = _www;
				_www = null;
				var success = !www.IsAnyError();
				if(action != null)
				{
					action(success, www, context);
				}
				
				www.Dispose();
			}
			else if(action != null)
			{
				action(false, null, context);
			}

			Object.Destroy(go);
		}

		public static void BeginDownload(string url, float timeOut, object context = null, System.Action<bool, UnityWebRequest, object> action = null)
		{
			// A call made while a download is running is ignored, with no callback. StartCoroutine
			// runs the body up to its first yield, so isDownloading is already true when this
			// returns.
			if(_www == null)
			{
				var go = new GameObject("[Toolbox.Download.Proxy]");
				var sur = go.AddComponent<Surrogate>();
				sur.StartCoroutine(DownloadCoroutine(url, timeOut, context, action, go));
			}
		}

		public static IEnumerator WaitForDownloadToFinish()
		{
			while(_www != null) yield return null;
		}
	}
}
