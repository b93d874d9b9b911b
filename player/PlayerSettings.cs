// Settings of the start program: the phone it plays (screen, language, storage) and the local data server.
using System;
using System.IO;
using UnityEngine;

namespace PhonePlayer
{
	public class PlayerSettings
	{
		// Portrait 2:3, the reference aspect the layout assumes.
		public int screenWidth = 640;
		public int screenHeight = 960;
		public float dpi = 320f;
		public SystemLanguage language = SystemLanguage.English;
		public string persistentDataPath = Path.GetFullPath(".playerdata");
		// Folder the local data server serves (prepared at start).
		public string serverFolder = Path.GetFullPath(".playerserver");
		// 0 = a free port.
		public int serverPort = 0;
		public bool serverEnabled = true;
		// Boot's devSkipDownload inspector value.
		public bool skipDownload = false;
		// Unity Debug.Log output on the console (stderr).
		public bool unityLog = false;
		// Log each request the data server answers.
		public bool serverLog = false;
		// null = the stand-in's default (nearest Resources folder).
		public string resourcesPath;

		// Inspector values: the data buckets (hosts mapped to the local server) and the wad's name.
		public string liveBucketUrl = "https://data.bucket.example";
		public string testBucketUrl = "https://test-data.bucket.example";
		public string wadName = "WBPCData";

		// Every host the game's code names; all are sent to the local server.
		public static readonly string[] Hosts =
		{
			"data.bucket.example", "test-data.bucket.example",
			"cdn.example", "cdn.moregames.example", "staging.moregames.example", "tracking.moregames.example",
			"images.example", "puzzle-images.example", "share-host.example", "www.publisher.example",
		};

		// Applies the phone settings to the Unity stand-in.
		public void ApplyToHost()
		{
			UnityHost.screenWidth = screenWidth;
			UnityHost.screenHeight = screenHeight;
			UnityHost.dpi = dpi;
			UnityHost.systemLanguage = language;
			Directory.CreateDirectory(persistentDataPath);
			UnityHost.persistentDataPath = persistentDataPath;
			if (resourcesPath != null) UnityHost.resourcesPath = Path.GetFullPath(resourcesPath);
			UnityHost.logEnabled = unityLog;
		}

		// Points every host the game names at baseUrl (the local server), or at nothing when the server is off.
		public static void MapHosts(string baseUrl)
		{
			foreach (string host in Hosts)
			{
				if (baseUrl == null) UnityHost.hostMap.Remove(host);
				else UnityHost.hostMap[host] = baseUrl;
			}
		}
	}
}
