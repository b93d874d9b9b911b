// Prepares the folder the local data server serves: the files the game fetches from the hosts it names,
// at the paths it builds. The data version file and wad (DataDownload), gdpr.json (Common.GDPR),
// moregames.json and its icons (Common.MoreGames), the share icon (Twitter) and the solved-puzzle
// images (Grid): plain placeholder content in the formats the code parses.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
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
				WriteIfMissing(Path.Combine(root, "icon_" + id + ".png"), () => Png(128, 128, 0x40, 0x90, 0xE0));
			WriteText(Path.Combine(root, "track.php"), "ok\n");
			WriteIfMissing(Path.Combine(root, "images", "icon_1024x512.png"), () => Png(64, 32, 0xF0, 0xC0, 0x30));
			byte[] picture = Png(64, 32, 0xFF, 0xFF, 0xFF);
			foreach (var (name, size) in Packs)
				for (int col = 1; col <= size; col++)
					for (int row = 0; row < size; row++)
						WriteIfMissing(Path.Combine(root, "images", name, name + (char)('A' + row) + col + "_1024x512.png"), () => picture);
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
					localisations = new Dictionary<string, object> { { "english", new { strings = new[] { "Picture Cross", "", "" } } } },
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

		static void WriteIfMissing(string path, Func<byte[]> bytes)
		{
			if (File.Exists(path)) return;
			Directory.CreateDirectory(Path.GetDirectoryName(path));
			File.WriteAllBytes(path, bytes());
		}

		// ---- A solid-colour PNG (8-bit RGBA) ----

		public static byte[] Png(int width, int height, byte r, byte g, byte b)
		{
			var raw = new byte[height * (1 + width * 4)];
			for (int y = 0, i = 0; y < height; y++)
			{
				raw[i++] = 0;	// filter: none
				for (int x = 0; x < width; x++) { raw[i++] = r; raw[i++] = g; raw[i++] = b; raw[i++] = 0xFF; }
			}
			byte[] idat;
			using (var ms = new MemoryStream())
			{
				using (var z = new ZLibStream(ms, CompressionLevel.Optimal, true)) z.Write(raw, 0, raw.Length);
				idat = ms.ToArray();
			}
			using (var png = new MemoryStream())
			{
				png.Write(new byte[] { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A }, 0, 8);
				var ihdr = new byte[13];
				WriteBE(ihdr, 0, width);
				WriteBE(ihdr, 4, height);
				ihdr[8] = 8;	// bit depth
				ihdr[9] = 6;	// RGBA
				Chunk(png, "IHDR", ihdr);
				Chunk(png, "IDAT", idat);
				Chunk(png, "IEND", new byte[0]);
				return png.ToArray();
			}
		}

		static void Chunk(Stream s, string type, byte[] data)
		{
			var head = new byte[8];
			WriteBE(head, 0, data.Length);
			for (int i = 0; i < 4; i++) head[4 + i] = (byte)type[i];
			s.Write(head, 0, 8);
			s.Write(data, 0, data.Length);
			uint crc = Crc32(head, 4, 4, 0xFFFFFFFFu);
			crc = Crc32(data, 0, data.Length, crc) ^ 0xFFFFFFFFu;
			var tail = new byte[4];
			WriteBE(tail, 0, (int)crc);
			s.Write(tail, 0, 4);
		}

		static void WriteBE(byte[] buffer, int offset, int value)
		{
			buffer[offset] = (byte)(value >> 24);
			buffer[offset + 1] = (byte)(value >> 16);
			buffer[offset + 2] = (byte)(value >> 8);
			buffer[offset + 3] = (byte)value;
		}

		static uint[] s_CrcTable;

		static uint Crc32(byte[] data, int offset, int count, uint crc)
		{
			if (s_CrcTable == null)
			{
				s_CrcTable = new uint[256];
				for (uint n = 0; n < 256; n++)
				{
					uint c = n;
					for (int k = 0; k < 8; k++) c = (c & 1) != 0 ? 0xEDB88320u ^ (c >> 1) : c >> 1;
					s_CrcTable[n] = c;
				}
			}
			for (int i = offset; i < offset + count; i++) crc = s_CrcTable[(crc ^ data[i]) & 0xFF] ^ (crc >> 8);
			return crc;
		}
	}
}
