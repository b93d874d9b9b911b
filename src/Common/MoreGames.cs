/*
 * Downloads a JSON catalogue of games, picks the ones this game should promote, reuses or
 * downloads their icons, and builds a panel with one featured game and a scrolling grid of the
 * rest. Callers use the static Load with a Config, which loads the panel's scene additively. The
 * scene's instance then reads that static config in Start and runs InitCR. On success the panel
 * stays hidden until Show is called, and onLoadSucceeded is raised. Any failure unloads the scene,
 * clears the static state and raises onLoadFailed. Icon versions and the last seen revision are
 * saved as JSON in a file, so an icon is downloaded again only when its catalogue version changes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityWebRequestExtensions = Toolbox.UnityWebRequestExtensions;

namespace Common
{
	public class MoreGames : MonoBehaviour
	{
		/// <summary>
		/// Set by the caller before Load. Start reads it for the language, the live or staging base
		/// URL, an optional background colour and whether to add an event system.
		/// </summary>
		public class Config
		{
			public bool live;
			public string gameId;
			/// <summary>
			/// Its lowercased name, such as "english" for English, is the key looked up in
			/// localisations and supportedLanguages.
			/// </summary>
			public SystemLanguage language = SystemLanguage.English;
			public Color? backgroundColor;
			public bool createEventSystemIfRequired = true;
		}

		#region Private Classes
		/// <summary>
		/// Texts for one language: GetString index 0 is used as the title, 1 as the info line and 2
		/// as the extra line.
		/// </summary>
		private class Localisation
		{
			public string[] strings;

			public string title;
			public string info;

			/// <summary>
			/// Returns null rather than throwing when there are no strings or the index is past the
			/// end, so callers fall back to empty text.
			/// </summary>
			public string GetString(int index)
			{
				if (strings == null)
				{
					return null;
				}

				if (index < strings.Length)
				{
					return strings[index];
				}

				return null;
			}
		}

		/// <summary>
		/// One catalogue entry read from JSON. InitCR overlays its google overrides, then fills
		/// iconTexture, isInstalled and isCurrentLanguageSupported at runtime.
		/// </summary>
		private class Game
		{
			public string gameId;

			public string iosScheme;
			public string iosStoreId;

			public string amazonStoreUrl;
			public string amazonBundleId;

			public string googleStoreUrl;
			public string googleBundleId;

			public bool display = true;
			public bool alert;
			
			public List<string> supportedLanguages;

			public string icon;
			public int iconVersion;

			/// <summary>
			/// Read only on this game's own entry, where it lists in order which other games the
			/// panel shows.
			/// </summary>
			public List<string> displayedGameIds; 
			public Dictionary<string, Localisation> localisations;

			public PlatformSpecific ios;
			public PlatformSpecific amazon;
			public PlatformSpecific google;

			/// <summary>
			/// On this game's entry, it is compared with the stored revision to give the
			/// notification count.
			/// </summary>
			public int revision;

			public Texture2D iconTexture;

			public bool isInstalled;
			public bool isCurrentLanguageSupported;
		}

		/// <summary>
		/// Per-store overrides: each non-null field replaces the matching Game field, and null
		/// keeps the base value.
		/// </summary>
		private class PlatformSpecific
		{
			public bool? display;
			public bool? alert;

			public List<string> supportedLanguages;

			public string icon;
			public int? iconVersion; 

			public List<string> displayedGameIds;
			public Dictionary<string, Localisation> localisations;

			public int? revision;
		}

		/// <summary>
		/// Root of the downloaded catalogue; its localisations hold the panel's title bar texts.
		/// </summary>
		private class JsonObject
		{
			public Dictionary<string, Localisation> localisations;
			public List<Game> games;
		}

		/// <summary>
		/// Saved locally as JSON: the icon version cached for each game and the last revision the
		/// player has seen.
		/// </summary>
		private class PersistentData {
			public Dictionary<string, GameData> games = new Dictionary<string, GameData>();
			public int revision;

			public class GameData {
				public int iconVersion;
			}

			public int GetIconVersion(string gameId)
			{
				return GetGameData(gameId).iconVersion;
			}

			public void SetIconVersion(string gameId, int iconVersion)
			{
				GetGameData(gameId).iconVersion = iconVersion;
			}

			/// <summary>
			/// On a miss it creates and adds an empty entry with version 0, so even a read adds the
			/// game to the saved data. An unknown game therefore reads as version 0, and its icon
			/// gets downloaded.
			/// </summary>
			private GameData GetGameData(string gameId)
			{
				GameData gameData = null;

				games.TryGetValue(gameId, out gameData);
				if (gameData == null)
				{
					gameData = new GameData();
					games.Add(gameId, gameData);
				}

				return gameData;
			}
		}
		#endregion

		#region Events
		/// <summary>
		/// Static so callers can subscribe before the scene exists. They are raised from InitCR,
		/// LoadFailedCR and the button handlers.
		/// </summary>
		public static event Action onLoadSucceeded;
		public static event Action onLoadFailed;
		public static event Action<string> onMainGameClick;
		public static event Action<string> onSubGameClick;
		public static event Action onClose;
		#endregion

		#region Variables
		[SerializeField]
		private TextAsset jsonAsset;
		[SerializeField]
		private Canvas canvas;
		[SerializeField]
		private Image background;
		[SerializeField]
		private GridLayoutGroup subGamesGridLayoutGroup;
		[SerializeField]
		private MoreGamesSubGameElement subGameElementToClone;
		[SerializeField]
		private RawImage mainRawImage;
		[SerializeField]
		private Text mainTitleText;
		[SerializeField]
		private Text mainInfoText;
		[SerializeField]
		private Text mainExtraText;
		[SerializeField]
		private ScrollRect scrollRect;
		[SerializeField]
		private GameObject mainPlayIcon;
		[SerializeField]
		private Text titleBarText;
		[SerializeField]
		private GameObject iPhoneX;

		/// <summary>
		/// Set in Awake of the scene's object and cleared on failure. The static queries
		/// dereference it only after IsLoaded is true.
		/// </summary>
		private static MoreGames instance;

		private static bool isLoading;
		private static bool isLoaded;

		private static Config config;

		private JsonObject jsonObject;
		private Dictionary<string, Game> gameDic;

		private Game thisGame;

		private List<Game> displayedGames;

		private PersistentData persistentData;

		private string language;

		private string bucket;

		private string jsonPath;
		private const string PlayerPrefsKey = "MoreGames.PersistentData";
		#endregion

		#region Scene Loading
		private const string ScenePath = "Assets/Common/MoreGames/MoreGames.unity";
		private const string SceneName = "MoreGames";

		/// <summary>
		/// Loads the panel scene on top of the current one; its MoreGames object then runs Awake
		/// and Start.
		/// </summary>
		private static IEnumerator LoadCR()
		{
			AsyncOperation op = SceneManager.LoadSceneAsync(SceneName, LoadSceneMode.Additive);
			yield return op;
		}
		#endregion
		#region MonoBehaviour
		/// <summary>
		/// Hides the canvas at once so nothing shows while the catalogue loads; Show turns it on
		/// later.
		/// </summary>
		private void Awake()
		{
			instance = this;
			canvas.gameObject.SetActive(false);
		}

		/// <summary>
		/// Needs the static config, so Load must have set it before the scene loads.
		/// </summary>
		private void Start()
		{
			language = config.language.ToString().ToLower();
			bucket = config.live ? "https://cdn.moregames.example/" : "https://staging.moregames.example/";
			jsonPath = Application.persistentDataPath + "/moregames.json";

			// When there is no saved data or its JSON does not deserialize, this starts fresh with
			// every icon version and the revision at zero and writes that out.
			if (!LoadPersistentData())
			{
				persistentData = new PersistentData();
				SavePersistentData();
			}

			// Adds an EventSystem and input module to this object only when none exists, since the
			// panel's buttons need one to receive clicks.
			if (config.createEventSystemIfRequired)
			{ 
				if(null == FindObjectOfType<UnityEngine.EventSystems.EventSystem>())
				{
					gameObject.AddComponent<UnityEngine.EventSystems.EventSystem>();
					gameObject.AddComponent<UnityEngine.EventSystems.StandaloneInputModule>();
				}
			}

			StartCoroutine(InitCR());
		}

		/// <summary>
		/// Moves data from the PlayerPrefs key into the file once: the key's value is copied to the
		/// file and the key deleted, so later runs read the file. Returns false when neither source
		/// yields an object.
		/// </summary>
		private bool LoadPersistentData()
		{
			// Legacy Player Prefs Saving

			if (PlayerPrefs.HasKey(PlayerPrefsKey))
			{
				string json = PlayerPrefs.GetString(PlayerPrefsKey);

				Toolbox.FileHelper.SaveText(jsonPath, json); // Move to new file saving system

				PlayerPrefs.DeleteKey(PlayerPrefsKey);

				persistentData = Toolbox.JsonHelper.DeserializeJson<PersistentData>(json);
				return persistentData != null;
			}
			else
			{
				string json = Toolbox.FileHelper.LoadText(jsonPath);

				if (null == json)
				{
					return false;
				}

				persistentData = Toolbox.JsonHelper.DeserializeJson<PersistentData>(json);
				return persistentData != null;
			}
		}

		private bool SavePersistentData()
		{
			string json = Toolbox.JsonHelper.SerializeObject(persistentData, false);
			if (json != null)
			{
				Toolbox.FileHelper.SaveText(jsonPath, json);
				return true;
			}
			return false;
		}

		private bool SaveIcon(string name, byte[] bytes)
		{
			bool success =
				Toolbox.FileHelper.SaveBytes(Toolbox.StringHelper.Concat(Application.persistentDataPath, "/", name), bytes);

			if (success)
			{
				return true;
			}

			return false;
		}

		/// <summary>
		/// Starts at 0x0 because LoadImage resizes the texture to the decoded image, and passing
		/// true releases its CPU-side copy. Returns null when the bytes don't decode.
		/// </summary>
		private Texture2D CreateIcon(byte[] bytes, string name)
		{
			Texture2D tex = new Texture2D(0, 0, TextureFormat.RGBA32, false);
			tex.name = name;
			if (tex.LoadImage(bytes, true))
			{
				return tex;
			}
			return null;
		}

		private Texture2D LoadIcon(string name)
		{
			byte[] bytes = Toolbox.FileHelper.LoadBytes(Toolbox.StringHelper.Concat(Application.persistentDataPath, "/", name));
			if (bytes != null)
			{
				return CreateIcon(bytes, name);
			}
			return null;
		}

		private Game GetGame(string gameId)
		{
			Game game = null;
			gameDic.TryGetValue(gameId, out game);
			return game;
		}

		private IEnumerator DownloadJson(string url, Action<string> action)
		{
			yield return StartCoroutine(Toolbox.DownloadHelper.DownloadText(url, action));
		}

		/// <summary>
		/// Runs the whole load in order: catalogue, merge, game selection, icons, filtering, texts
		/// and layout. Every early exit goes through LoadFailed, and only the end sets isLoaded.
		/// </summary>
		private IEnumerator InitCR()
		{
			// The tick count makes each URL unique so a cache does not return an older catalogue.
			string url = Toolbox.StringHelper.Concat(bucket, "moregames.json", "?ticks=", DateTime.Now.Ticks.ToString());
			bool error = false;
			yield return StartCoroutine(
				DownloadJson(url, (string json) =>
				{
					if (null == json)
					{
						error = true;
					}
					else
					{
						jsonObject = Toolbox.JsonHelper.DeserializeJson<JsonObject>(json);
						if (jsonObject == null)
						{
							error = true;
						}
					}
				}
			));

			// Covers both a failed download and JSON that does not deserialize.
			if (error)
			{
				LoadFailed();
				yield break;
			}

			// Only the google overrides are applied, and then all three platform blocks are
			// dropped. Add throws if two entries share a gameId.
			gameDic = new Dictionary<string, Game>(jsonObject.games.Count);

			for (int i = 0; i < jsonObject.games.Count; i++)
			{
				Game game = jsonObject.games[i];

				PlatformSpecific ps = game.google;
				if (null != ps)
				{
					if (ps.display != null)
					{
						game.display = ps.display.Value;
					}
					if (ps.alert != null)
					{
						game.alert = ps.alert.Value;
					}
					if (ps.supportedLanguages != null)
					{
						game.supportedLanguages = ps.supportedLanguages;
					}
					if (ps.icon != null)
					{
						game.icon = ps.icon;
					}
					if (ps.iconVersion != null)
					{
						game.iconVersion = ps.iconVersion.Value;
					}
					if (ps.displayedGameIds != null)
					{
						game.displayedGameIds = ps.displayedGameIds;
					}
					if (ps.localisations != null)
					{
						game.localisations = ps.localisations;
					}
					if (ps.revision != null)
					{
						game.revision = ps.revision.Value;
					}
				}

				game.ios = null;
				game.amazon = null;
				game.google = null;

				gameDic.Add(game.gameId, game);
			}

			// The current game must be in the catalogue, since its displayedGameIds decide what is
			// shown.
			thisGame = GetGame(config.gameId);

			if (null == thisGame)
			{
				LoadFailed();
				yield break;
			}

			// Keeps the listed order and skips ids with no catalogue entry or with display set to
			// false.
			displayedGames = new List<Game>(thisGame.displayedGameIds.Count);

			for (int i = 0; i < thisGame.displayedGameIds.Count; i++)
			{
				string gameId = thisGame.displayedGameIds[i];

				Game game = GetGame(gameId);

				if (null != game && game.display)
				{
					displayedGames.Add(game);
				}
			}

			if (displayedGames.Count == 0)
			{
				LoadFailed();
				yield break;
			}

			// Example: a stored version of 0 on first run against a remote version of 3 downloads
			// the icon. A stored 3 against a remote 3 loads the cached file, and if that file is
			// missing, the null texture forces a download.
			for (int i = 0; i < displayedGames.Count; i++)
			{
				Game game = displayedGames[i];

				string name = game.icon;
				int remoteVersion = game.iconVersion;
				int localVersion = persistentData.GetIconVersion(game.gameId);

				if (remoteVersion == localVersion)
				{
					game.iconTexture = LoadIcon(name);
					// Yields a frame after each disk load or decode to spread the work across
					// frames.
					yield return null;
				}

				if (remoteVersion > localVersion || game.iconTexture == null)
				{ 
					url = Toolbox.StringHelper.Concat(bucket, name, "?ticks=", DateTime.Now.Ticks.ToString());

					byte[] iconBytes = null;

					// Download Icon
					yield return StartCoroutine(
						Toolbox.DownloadHelper.DownloadBytes(url, (bytes) =>
						{
							iconBytes = bytes;
						}
					));

					// A failed download leaves iconTexture null, and the filter below then drops
					// the game.
					if (null != iconBytes)
					{
						// The version is recorded only once the file is saved, so after a failed
						// save the icon is fetched again next time.
						bool success = SaveIcon(name, iconBytes);
						if (success)
						{
							persistentData.SetIconVersion(game.gameId, remoteVersion);
						}

						yield return null;

						game.iconTexture = CreateIcon(iconBytes, name);

						yield return null;
					}
				}

				game.isInstalled = IsInstalled(game);

				game.isCurrentLanguageSupported = game.supportedLanguages.Contains(language);
			}

			// Games without an icon are left out; if none remain, the load fails.
			displayedGames = displayedGames.Where(g => g.iconTexture != null).ToList();

			if (displayedGames.Count == 0)
			{
				LoadFailed();
				yield break;
			}

			// The title bar text comes from the catalogue-level localisations, falling back to the
			// english entry. That entry must exist, since the dictionary indexer throws for a
			// missing key.
			Localisation localisation = null;
			jsonObject.localisations.TryGetValue(language, out localisation);
			if (localisation == null)
			{
				localisation = jsonObject.localisations["english"];
			}
			string localisedTitleBar = localisation.GetString(0);
			titleBarText.text = localisedTitleBar == null ? "" : localisedTitleBar;

			// sort the games so those with localised text are first
			displayedGames = displayedGames.OrderByDescending(g => g.isCurrentLanguageSupported).ToList();

			#region Populate Display Area
			// OrderByDescending is stable, so each group keeps its displayedGameIds order. The
			// first game becomes the featured one, which OnMainGameButton reads back as
			// displayedGames[0], and each remaining game gets a cloned grid element.
			for (int i = 0; i < displayedGames.Count; i++)
			{
				Game game = displayedGames[i];

				localisation = null;
				game.localisations.TryGetValue(language, out localisation);
				if (localisation == null)
				{
					localisation = game.localisations["english"];
				}

				string localisedTitle = localisation.GetString(0);

				localisedTitle = localisedTitle ?? "";

				if (i == 0)
				{
					mainRawImage.texture = game.iconTexture;
					mainTitleText.text = localisedTitle;
					// Titles under 40 characters get font size 70; longer ones keep the prefab's
					// size.
					if(mainTitleText.text.Length < 40)
					{
						mainTitleText.fontSize = 70;
					}
					string localisedInfo = localisation.GetString(1);
					mainInfoText.text = localisedInfo == null ? "" : localisedInfo;
					mainPlayIcon.SetActive(game.isInstalled);

					string localisedExtra = localisation.GetString(2);
					float offset = 0;
					// With extra text, the featured icon moves to x -200 to make room; without it,
					// the icon sits at x 0.
					if(string.IsNullOrEmpty(localisedExtra))
					{
						mainExtraText.gameObject.SetActive(false);
					}
					else
					{
						offset = -200;
						mainExtraText.gameObject.SetActive(true);
						mainExtraText.text = localisedExtra;
					}
					(mainRawImage.transform as RectTransform).SetAnchoredPositionX(offset);
				}
				else
				{
					MoreGamesSubGameElement e = Instantiate(subGameElementToClone);
					e.transform.SetParent(subGamesGridLayoutGroup.transform, false);
					e.Init(game.gameId, game.iconTexture, localisedTitle, game.isInstalled, game.alert);
				}
			}

			// Cells take the template's size, read here before the template is hidden below.
			subGamesGridLayoutGroup.cellSize = (subGameElementToClone.transform as RectTransform).sizeDelta;

			// Landscape gets 4 columns. Portrait taller than 1.8 times its width, such as 2340 by
			// 1080, gets 2, and other portrait screens get 3.
			if (canvas.pixelRect.width > canvas.pixelRect.height)
			{
				subGamesGridLayoutGroup.constraintCount = 4;
				subGamesGridLayoutGroup.spacing = new Vector2(100f, 0f);
			}
			else if (canvas.pixelRect.height / canvas.pixelRect.width > 1.8f)
			{
				subGamesGridLayoutGroup.constraintCount = 2;
				subGamesGridLayoutGroup.spacing = new Vector2(100f, 0f);
			}
			else
			{
				subGamesGridLayoutGroup.constraintCount = 3;
				subGamesGridLayoutGroup.spacing = Vector2.zero;
			}

			// Counts rows only for the grid games, which are all but the featured one. Example: 8
			// games leave 7 in the grid, and with 3 columns (8 - 2) / 3 + 1 gives 3 rows.
			int rows = ((displayedGames.Count - 2) / (subGamesGridLayoutGroup.constraintCount)) + 1;
			scrollRect.content.SetSizeWithCurrentAnchors(
				RectTransform.Axis.Vertical,
				rows * (subGamesGridLayoutGroup.cellSize.y + subGamesGridLayoutGroup.spacing.y)
			);

			// Two rows or fewer fit without scrolling, so vertical scrolling is turned off.
			if (rows <= 2)
			{
				scrollRect.vertical = false;
			}
			#endregion

			if (config.backgroundColor != null)
			{
				background.color = config.backgroundColor.Value;
			}

			subGameElementToClone.gameObject.SetActive(false);

			iPhoneX.SetActive(Toolbox.DeviceHelper.IsXFamily);

			// Writes out the icon versions recorded above, including entries created when a game's
			// stored version was first read.
			SavePersistentData();

			isLoading = false;
			isLoaded = true;

			if (onLoadSucceeded != null)
			{
				onLoadSucceeded();
			}

		}

		private void Launch(Game game)
		{

		}

		private void ViewInStore(Game game)
		{
			StartCoroutine(ViewInStoreCR(game));
		}

		/// <summary>
		/// Prepares a tracking request naming this game and the target, waits a frame, opens the
		/// target's store page, then sends the request.
		/// </summary>
		private IEnumerator ViewInStoreCR(Game game)
		{
			string PLATFORM = "google";
			string GAME_FROM = thisGame.gameId;
			string GAME_TO = game.gameId;
			string URL = $"https://tracking.moregames.example/track.php?platform={PLATFORM}&gamefrom={GAME_FROM}&gameto={GAME_TO}";
			UnityWebRequest www = UnityWebRequest.Get(URL);
			yield return null;
			Application.OpenURL(game.googleStoreUrl);
			yield return www.SendWebRequest();
			UnityWebRequestExtensions.IsAnyError(www);
			www.Dispose();
		}

		private bool IsInstalled(Game game)
		{
			return IsInstalled(game.googleBundleId);
		}

		/// <summary>
		/// Asks the Android package manager for the package's launch intent. A null intent or an
		/// exception counts as not installed.
		/// </summary>
		private bool IsInstalled(string bundleId)
		{
			AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject obj_Activity = cls_UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
			AndroidJavaObject pm = obj_Activity.Call<AndroidJavaObject>("getPackageManager");
			AndroidJavaObject launchIntent = null;
			try
			{
				launchIntent = pm.Call<AndroidJavaObject>("getLaunchIntentForPackage", bundleId);
			}
			catch (Exception ex)
			{
				Debug.LogException(ex);
			}
			return launchIntent != null;
		}
		#endregion

		#region Static Methods
		static MoreGames() { }

		/// <summary>
		/// Runs on the shared surrogate runner rather than this object, because unloading the scene
		/// destroys this object and would stop its coroutines.
		/// </summary>
		private static void LoadFailed()
		{
			Toolbox.Coroutines.surrogate.StartCoroutine(LoadFailedCR());
		}

		/// <summary>
		/// Unloads the scene and unused assets, then clears instance and config so Load can be
		/// called again, and finally raises onLoadFailed.
		/// </summary>
		private static IEnumerator LoadFailedCR()
		{
			AsyncOperation op = SceneManager.UnloadSceneAsync(SceneName);
			yield return op;

			yield return Toolbox.Coroutines.surrogate.StartCoroutine(Toolbox.Coroutines.UnloadUnusedAssets(null));

			instance = null;
			config = null;
			isLoading = false;

			if (onLoadFailed != null)
			{
				onLoadFailed();
			}
		}

		/// <summary>
		/// Returns false and does nothing while a load is running or after one has succeeded.
		/// Otherwise it stores the config and starts loading the scene.
		/// </summary>
		public static bool Load(Config cfg)
		{
			if (!IsLoading() && !IsLoaded())
			{
				isLoading = true;
				config = cfg;
				Toolbox.Coroutines.surrogate.StartCoroutine(LoadCR());

				return true;
			}

			return false;
		}

		public static bool IsLoading()
		{
			return isLoading;
		}

		public static bool IsLoaded()
		{
			return isLoaded;
		}

		public static bool IsVisible()
		{
			return IsLoaded() && instance.canvas.gameObject.activeSelf;
		}

		/// <summary>
		/// Returns false when the panel is not loaded or is already visible.
		/// </summary>
		public static bool Show()
		{
			if (IsLoaded() && !IsVisible())
			{
				instance.canvas.gameObject.SetActive(true);
				return true;
			}

			return false;
		}

		public static bool IsGameInstalled(string gameId)
		{
			if (!IsLoaded())
			{
				return false;
			}

			Game game = instance.GetGame(gameId);

			if (null == game)
			{
				return false;
			}

			return game.isInstalled;
		}

		/// <summary>
		/// Example: this game's revision 5 and a stored revision 3 give 2. A stored value above the
		/// remote one gives 0, not a negative count.
		/// </summary>
		public static int GetNotificationCount()
		{
			if (!IsLoaded())
			{
				return 0;
			}

			return Mathf.Max(
				0,
				instance.thisGame.revision - instance.persistentData.revision
			);
		}

		/// <summary>
		/// Stores the current revision so the count reads 0 until the catalogue's revision rises.
		/// </summary>
		public static void ResetNotificationCount()
		{
			if (IsLoaded() && GetNotificationCount() > 0)
			{
				instance.persistentData.revision = instance.thisGame.revision;
				instance.SavePersistentData();
			}
		}
		#endregion

		#region Public Methods
		/// <summary>
		/// Only hides the canvas; the scene and loaded data stay, so Show can reopen the panel
		/// without loading again.
		/// </summary>
		public void OnCloseButton()
		{
			instance.canvas.gameObject.SetActive(false);
			if (onClose != null)
			{
				onClose();
			}
		}

		/// <summary>
		/// Opens the featured game's store page with tracking, then raises onMainGameClick with its
		/// id.
		/// </summary>
		public void OnMainGameButton()
		{
			Game game = displayedGames[0];
			if (game.isInstalled)
			{
				ViewInStore(game);
			}
			else
			{
				ViewInStore(game);
			}

			if (onMainGameClick != null)
			{ 
				onMainGameClick(game.gameId);
			}
		}

		/// <summary>
		/// Finds the game by the GameId that Init stored on the element, opens its store page and
		/// raises onSubGameClick.
		/// </summary>
		public void OnSubGameButton(MoreGamesSubGameElement e)
		{
			Game game = GetGame(e.GameId);

			if (game.isInstalled)
			{
				ViewInStore(game);
			}
			else
			{
				ViewInStore(game);
			}

			if (onSubGameClick != null)
			{
				onSubGameClick(game.gameId);
			}
		}
		#endregion
	}
}
