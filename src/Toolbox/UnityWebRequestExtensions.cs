/*
 * Reads a finished UnityWebRequest: whether it failed (network or HTTP error) and its body as text.
 */
using UnityEngine.Networking;

namespace Toolbox
{
	public static class UnityWebRequestExtensions
	{
		public static bool IsAnyError(this UnityWebRequest www)
		{
			return www.isNetworkError || www.isHttpError;
		}

		public static string GetText(this UnityWebRequest www)
		{
			return www.downloadHandler.text;
		}
	}
}
