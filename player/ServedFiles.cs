// Prepares the folder the local data server serves: the files the game fetches from the hosts it names,
// at the paths it builds. The data version file and wad (DataDownload), gdpr.json (Common.GDPR),
// moregames.json and its icons (Common.MoreGames), the share icon (Twitter) and the solved-puzzle
// images (Grid): plain placeholder content in the formats the code parses.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using UnityEngine;

namespace PhonePlayer
{
	public static class ServedFiles
	{
		// Languages by the lower-case SystemLanguage names the GDPR and More Games code looks up.
		static readonly string[] Languages = { "english", "french", "german", "italian", "portuguese", "russian", "spanish" };

		// Pack folder/prefix and map size, as Grid names the solved-puzzle images.
		static readonly (string name, int size)[] Packs =
		{
			("WB", 20), ("Summer", 8), ("Winter", 8), ("AfterDark", 20), ("PetStore", 10), ("Restaurant", 10),
			("HomeSweetHome", 10), ("WildAnimals", 10), ("ThemePark", 10), ("OnTheBeach", 10), ("NewYork", 15), ("Paris", 15),
		};

		public static void Prepare(PlayerSettings settings, TextWriter log)
		{
			string root = settings.serverFolder;
			Directory.CreateDirectory(root);
			string version = WriteDataWad(settings, root, log);
			WriteText(Path.Combine(root, "gdpr.json"), GdprJson());
			WriteText(Path.Combine(root, "moregames.json"), MoreGamesJson());
			foreach (string id in new[] { "game1", "game2", "game3" })
				WriteIfMissing(Path.Combine(root, "icon_" + id + ".png"), Png);
			WriteText(Path.Combine(root, "track.php"), "ok\n");
			WriteIfMissing(Path.Combine(root, "images", "icon_1024x512.png"), Png);
			foreach (var (name, size) in Packs)
				for (int col = 1; col <= size; col++)
					for (int row = 0; row < size; row++)
						WriteIfMissing(Path.Combine(root, "images", name, name + (char)('A' + row) + col + "_1024x512.png"), Png);
			log?.WriteLine("player: data server folder " + root + " (data version " + version + ")");
		}

		// dv.txt and <wad>.txt under data/android/<wad>/{live,test}/ as DataDownload.BuildUrl asks for them.
		static string WriteDataWad(PlayerSettings settings, string root, TextWriter log)
		{
			var dic = new Dictionary<string, string>();
			DateTime newest = DateTime.MinValue;
			foreach (TextAsset text in Scenes.DataTexts())
			{
				// TextWad.ParseWad drops empty tokens, so an empty text would break the whole wad.
				if (string.IsNullOrEmpty(text.text)) { log?.WriteLine("player: wad: leaving out empty text " + text.name); continue; }
				dic[text.name] = text.text;
			}
			foreach (string file in DataFiles()) if (File.GetLastWriteTimeUtc(file) > newest) newest = File.GetLastWriteTimeUtc(file);
			Toolbox.TextWad.CreateWadOutput output = Toolbox.TextWad.CreateWad(dic);
			if (output == null) throw new InvalidOperationException("a data text holds the wad separator");
			// CreateWad's yyMMddHHmm version no longer fits the int that DataDownload parses (after 2021),
			// and it changes every run; the data files' age gives a stable version that fits.
			if (newest < new DateTime(2020, 1, 2)) newest = new DateTime(2020, 1, 2);
			string version = ((int)(newest - new DateTime(2020, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalMinutes).ToString();
			string wad = version + output.wad.Substring(output.version.Length);
			foreach (string bucket in new[] { "live", "test" })
			{
				string dir = Path.Combine(root, "data", "android", settings.wadName, bucket);
				Directory.CreateDirectory(dir);
				WriteText(Path.Combine(dir, "dv.txt"), version);
				WriteText(Path.Combine(dir, settings.wadName + ".txt"), wad);
			}
			return version;
		}

		static IEnumerable<string> DataFiles()
		{
			string res = UnityHost.resourcesPath;
			string data = Path.Combine(res, "Data");
			if (Directory.Exists(data)) foreach (string f in Directory.GetFiles(data, "*.txt")) yield return f;
			foreach (string f in new[] { "config.txt", "TGtext.txt" })
				if (File.Exists(Path.Combine(res, f))) yield return Path.Combine(res, f);
		}

		// {"localisations":{"<language>":{"strings":[title, message, privacy button, continue button]}}}
		public static string GdprJson()
		{
			var localisations = Languages.ToDictionary(l => l, l => new
			{
				strings = new[] { "Privacy", "We use your data to run the game and show ads.", "Privacy Policy", "Continue" },
			});
			return JsonConvert.SerializeObject(new { localisations }, Formatting.Indented);
		}

		// The More Games catalogue: this game's entry lists the games the panel shows.
		public static string MoreGamesJson()
		{
			var english = new[] { "english" };
			object Game(string id, string title)
			{
				return new
				{
					gameId = id,
					googleStoreUrl = "https://store.example/apps/" + id,
					googleBundleId = "com.example." + id,
					display = true,
					alert = false,
					supportedLanguages = Languages,
					icon = "icon_" + id + ".png",
					iconVersion = 1,
					displayedGameIds = new string[0],
					localisations = new Dictionary<string, object> { { "english", new { strings = new[] { title, "A placeholder game.", "" } } } },
					revision = 1,
				};
			}
			var games = new List<object>
			{
				new
				{
					gameId = "wbpc",
					display = false,
					alert = false,
					supportedLanguages = Languages,
					icon = "icon_game1.png",
					iconVersion = 1,
					displayedGameIds = new[] { "game1", "game2", "game3" },
					localisations = new Dictionary<string, object> { { "english", new { strings = new[] { "Placeholder Game", "", "" } } } },
					revision = 1,
				},
				Game("game1", "Placeholder Game One"),
				Game("game2", "Placeholder Game Two"),
				Game("game3", "Placeholder Game Three"),
			};
			var localisations = new Dictionary<string, object> { { "english", new { strings = new[] { "More Games" } } } };
			return JsonConvert.SerializeObject(new { localisations, games }, Formatting.Indented);
		}

		static void WriteText(string path, string text)
		{
			Directory.CreateDirectory(Path.GetDirectoryName(path));
			if (File.Exists(path) && File.ReadAllText(path) == text) return;
			File.WriteAllText(path, text);
		}

		static void WriteIfMissing(string path, byte[] bytes)
		{
			if (File.Exists(path)) return;
			Directory.CreateDirectory(Path.GetDirectoryName(path));
			File.WriteAllBytes(path, bytes);
		}

		// A blank 2x1 RGBA PNG: every served picture (the Texture2D stand-in reads only the size).
		static readonly byte[] Png =
		{
			0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A, 0x00, 0x00, 0x00, 0x0D, 0x49, 0x48, 0x44, 0x52, 0x00, 0x00, 0x00, 0x02,
			0x00, 0x00, 0x00, 0x01, 0x08, 0x06, 0x00, 0x00, 0x00, 0xF4, 0x22, 0x7F, 0x8A, 0x00, 0x00, 0x00, 0x0B, 0x49, 0x44, 0x41,
			0x54, 0x78, 0xDA, 0x63, 0xF8, 0x0F, 0x05, 0x00, 0x23, 0xE5, 0x07, 0xF9, 0x19, 0x90, 0x0F, 0x54, 0x00, 0x00, 0x00, 0x00,
			0x49, 0x45, 0x4E, 0x44, 0xAE, 0x42, 0x60, 0x82,
		};
	}
}
