// Settings of the start program: the phone it plays (screen, language, storage), the local data server,
// and the outside services' side at start (what their consoles hold, what the player did there).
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
		// Tapjoy currency earned on the offerwall since the last start, Helpshift replies unread, and
		// whether the player declines the Google Play Games sign-in at start.
		public int tapjoyBalance = 0;
		public int helpshiftUnread = 0;
		public bool declineSignIn = false;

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
			UnityHost.systemLanguage = language;
			Directory.CreateDirectory(persistentDataPath);
			UnityHost.persistentDataPath = persistentDataPath;
			if (resourcesPath != null) UnityHost.resourcesPath = Path.GetFullPath(resourcesPath);
			UnityHost.logEnabled = unityLog;
		}

		// The Play Console's side: every achievement the game maps (AddGoogleItems) and every product it
		// asks the store for (Exchange), with placeholder titles and prices.
		public const int Achievements = 10;
		public static readonly (string id, string title, decimal price)[] Products =
		{
			("wbpc.tokens1", "10 Tokens", 0.99m), ("wbpc.tokens2", "25 Tokens", 1.99m),
			("wbpc.tokens3", "60 Tokens", 3.99m), ("wbpc.tokens4", "150 Tokens", 7.99m),
			("wbpc.coins1", "500 Coins", 0.99m), ("wbpc.coins2", "1200 Coins", 1.99m), ("wbpc.coins3", "2500 Coins", 3.99m),
			("wbpc.coins4", "6000 Coins", 7.99m), ("wbpc.coins5", "15000 Coins", 14.99m),
			("wbpc.coindoubler", "Coin Doubler", 2.99m), ("wbpc.noadverts", "No Adverts", 2.99m), ("wbpc.unlockpack", "Unlock Pack", 1.99m),
		};

		// Sets the services' stand-ins as the start finds them; the store still answers unpaid.
		public void ApplyToServices()
		{
			TapjoyUnity.Tapjoy.currencyBalance = tapjoyBalance;
			Helpshift.HelpshiftSdk.unreadMessagesCount = helpshiftUnread;
			if (declineSignIn)
			{
				// only the start's sign-in dialog is cancelled; the sign-in button's goes through
				Prime31.PlayGameServices.declineSignIn = true;
				Prime31.GPGManager.authenticationFailedEvent += error => Prime31.PlayGameServices.declineSignIn = false;
			}
			for (int i = 0; i < Achievements; i++) Prime31.PlayGameServices.achievementSteps["YOUR_GOOGLE_ACHIEVEMENT_ID_" + i] = 0;
			foreach (var p in Products)
			{
				UnityEngine.Purchasing.UnityPurchasing.titles[p.id] = p.title;
				UnityEngine.Purchasing.UnityPurchasing.prices[p.id] = p.price;
			}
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
