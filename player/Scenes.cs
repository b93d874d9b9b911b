// The scenes of the game as the Unity player would load them: each builder creates the GameObjects and
// components that the scene file holds, with the inspector values the code expects (no real keys).
// Boot: Boot + DataDownload. Main: cameras, the 16 NUI renderers, the game's singletons, the service
// managers and Example. MoreGames: the cross-promotion panel that Common.MoreGames.Load adds.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Common;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace PhonePlayer
{
	public static class Scenes
	{
		// Example's renderers: field name, and whether it draws text (font sheet) or pictures (atlas).
		public static readonly (string field, bool font)[] Renderers =
		{
			("fontRenderer", true), ("gridFontRenderer", true), ("popupFontRenderer", true), ("trophyFontRenderer", true),
			("mainBlendRenderer", false), ("mainSolidRenderer", false), ("alternateBlendRenderer", false),
			("backgroundSolidRenderer", false), ("gridBlendRenderer", false), ("lisamosaicBlendRenderer", false),
			("belvedorBlendRenderer", false), ("frontendBlendRenderer", false), ("frontendPackPicsBlendRenderer", false),
			("popupBlendRenderer", false), ("popupTrophyRenderer", false), ("fadeBlendRenderer", false),
		};

		public const string AtlasResource = "Atlases/placeholder";
		public const string FontResource = "Fonts/placeholder";
		public const float ReferenceOrthoSize = 512f;

		// Sound effects the code plays by name; every other clip in Resources/Audio is music.
		static readonly HashSet<string> SfxNames = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
		{
			"select", "selectletter", "xbutton", "backbutton", "zoom", "whoosh", "quack", "questprogress",
			"notification", "fanfare1", "fanfare2", "fanfare3", "PuzzleComplete",
		};

		public static void Register(PlayerSettings settings)
		{
			UnityHost.RegisterScene("Boot", () => BuildBoot(settings));
			UnityHost.RegisterScene("Main", () => BuildMain(settings));
			UnityHost.RegisterScene("MoreGames", () => BuildMoreGames(settings));
		}

		// ---- Data ----

		// The texts the game reads by name (Resources/Data/*.txt, config, TGtext), as bundled TextAssets.
		public static List<TextAsset> DataTexts()
		{
			var texts = new List<TextAsset>();
			string dir = Path.Combine(UnityHost.resourcesPath, "Data");
			if (Directory.Exists(dir))
				foreach (string file in Directory.GetFiles(dir, "*.txt").OrderBy(f => f, StringComparer.Ordinal))
				{
					TextAsset t = SceneKit.Text("Data/" + Path.GetFileNameWithoutExtension(file));
					if (t != null) texts.Add(t);
				}
			foreach (string name in new[] { "config", "TGtext" })
			{
				TextAsset t = SceneKit.Text(name);
				if (t != null) texts.Add(t);
				else Console.Error.WriteLine("player: missing Resources/" + name + ".txt");
			}
			return texts;
		}

		public static DataAsset MakeDataAsset(PlayerSettings settings)
		{
			TextAsset[] texts = DataTexts().ToArray();
			DataListAsset list = UnityHost.CreateAsset<DataListAsset>(a => { a.name = settings.wadName; a.textAssets = texts; });
			return UnityHost.CreateAsset<DataAsset>(a => { a.name = "DataAsset"; a.android = list; });
		}

		// ---- Boot ----

		static void BuildBoot(PlayerSettings settings)
		{
			var kit = new SceneKit();
			DataAsset dataAsset = MakeDataAsset(settings);

			GameObject dd = kit.Root("DataDownload");
			SceneKit.Add<DataDownload>(dd, c =>
			{
				c.liveBucketUrl = settings.liveBucketUrl;
				c.testBucketUrl = settings.testBucketUrl;
				c.dataAsset = dataAsset;
			});

			GameObject boot = kit.Root("Boot");
			SceneKit.Add<Boot>(boot, c => c.devSkipDownload = settings.skipDownload);

			kit.Activate();
		}

		// ---- Main ----

		static void BuildMain(PlayerSettings settings)
		{
			var kit = new SceneKit();

			// Cameras: the reference camera draws every renderer but the clue text, which has its own
			// camera whose viewport Grid sets to Example.BaseGridRect.
			GameObject camGo = kit.Root("Main Camera");
			camGo.transform.position = new Vector3(0f, 0f, -10f);
			Camera referenceCamera = SceneKit.Add<Camera>(camGo, c =>
			{
				c.orthographic = true;
				c.orthographicSize = ReferenceOrthoSize;
				c.clearFlags = CameraClearFlags.SolidColor;
				c.backgroundColor = Color.black;
				c.depth = 0f;
			});
			NuiCamera mainNuiCamera = SceneKit.Add<NuiCamera>(camGo);

			GameObject clueCamGo = kit.Root("Clue Camera");
			clueCamGo.transform.position = new Vector3(0f, 0f, -10f);
			SceneKit.Add<Camera>(clueCamGo, c =>
			{
				c.orthographic = true;
				c.orthographicSize = ReferenceOrthoSize;
				c.clearFlags = CameraClearFlags.Depth;
				c.depth = 1f;
			});
			NuiCamera clueNuiCamera = SceneKit.Add<NuiCamera>(clueCamGo);

			// The 16 renderers, one atlas or font sheet each (all from the placeholder art).
			GameObject renderersGo = kit.Root("Renderers");
			var renderers = new Dictionary<string, NuiControlRenderer>();
			foreach (var (field, font) in Renderers)
			{
				GameObject go = SceneKit.Child(renderersGo.transform, field);
				CompoundTexture texture = font
					? (CompoundTexture)SceneKit.Compound<FontSheetAsset>(field, FontResource)
					: SceneKit.Compound<TextureAtlasAsset>(field, AtlasResource);
				bool clue = field == "gridFontRenderer";
				renderers[field] = SceneKit.Add<NuiControlRenderer>(go, r =>
				{
					r.compoundTexture = texture;
					r.m_RenderingCamera = clue ? clueNuiCamera : mainNuiCamera;
					r.m_PrimaryCamera = clue ? referenceCamera : null;
				});
			}

			// Bundled data (fallback when DataDownload has no valid wad).
			GameObject dataGo = kit.Root("Data");
			DataAsset dataAsset = DataDownload.instance != null && DataDownload.instance.dataAsset != null
				? DataDownload.instance.dataAsset : MakeDataAsset(settings);
			SceneKit.Add<Data>(dataGo, c => c.dataAsset = dataAsset);

			AddServices(kit);

			// Audio.
			List<AudioClip> clips = SceneKit.Clips("Audio");
			var music = clips.Where(c => !SfxNames.Contains(c.name)).ToList();
			// Music.PlayRandom leaves out the last two entries; the title track is one of them.
			music = music.Where(c => c.name != "TitleTrack").Concat(music.Where(c => c.name == "TitleTrack")).ToList();
			GameObject musicGo = kit.Root("Music");
			SceneKit.Add<AudioSource>(musicGo, a => a.loop = false);
			SceneKit.Add<Music>(musicGo, c => c.clips = SceneKit.ObjectList("MusicClips", music.Cast<Object>()));
			GameObject sfxGo = kit.Root("Sfx");
			SceneKit.Add<AudioSource>(sfxGo);
			SceneKit.Add<Sfx>(sfxGo, c => c.clips = SceneKit.ObjectList("SfxClips", clips.Where(x => SfxNames.Contains(x.name)).Cast<Object>()));

			// Sprite templates cloned for the map, the clue colours, the title picture and the gacha cards;
			// their parent is the map container that Grid.ScrollAroundGrid moves and scales.
			GameObject spriteGo = kit.Root("SpriteExample");
			GameObject mapContainer = SceneKit.Child(spriteGo.transform, "MapSprites");
			SuSprite Template(string name, string rendererField)
			{
				GameObject go = SceneKit.Child(mapContainer.transform, name);
				go.transform.localPosition = new Vector3(0f, 100000f, 0f);
				SuSprite s = SceneKit.Add<SuSprite>(go, x =>
				{
					x.origin = Vector2.zero;
					x.size = Vector2.one;
					x.minUV = Vector2.zero;
					x.maxUV = Vector2.one;
					x.color = Color.white;
				});
				go.GetComponent<MeshRenderer>().sharedMaterial = renderers[rendererField].compoundTexture.material;
				return s;
			}
			SceneKit.Add<SpriteExample>(spriteGo, c =>
			{
				c.fontSheetAsset = (FontSheetAsset)renderers["fontRenderer"].compoundTexture;
				c.spriteToClone = Template("SpriteToClone", "mainBlendRenderer");
				c.MainAtlasSpriteToClone = Template("MainAtlasSpriteToClone", "gridBlendRenderer");
				c.FullPictureSpriteToClone = Template("FullPictureSpriteToClone", "lisamosaicBlendRenderer");
				c.TitleSpriteToClone = Template("TitleSpriteToClone", "lisamosaicBlendRenderer");
				c.GachaSpriteToClone = Template("GachaSpriteToClone", "lisamosaicBlendRenderer");
			});

			// The game's own singletons.
			foreach (Type type in new[]
			{
				typeof(CustomInput), typeof(FrontEnd), typeof(Grid), typeof(Popup), typeof(Popup2), typeof(Info),
				typeof(Titles), typeof(Tutorials), typeof(Quests), typeof(TextDataCreator), typeof(AndroidQuit),
				typeof(Exchange), typeof(Achievements), typeof(Touch_gestures), typeof(Main),
			})
			{
				GameObject go = kit.Root(type.Name);
				SceneKit.Add(go, type);
			}

			// Example last: its Awake builds the NUI from everything above.
			GameObject exampleGo = kit.Root("Example");
			SceneKit.Add<Example>(exampleGo, e =>
			{
				foreach (var (field, _) in Renderers) SceneKit.Set(e, field, renderers[field]);
				SceneKit.Set(e, "referenceCamera", referenceCamera);
			});

			kit.Activate();
		}

		// The platform service managers and SDK wrappers that the Main scene holds (placeholder keys).
		static void AddServices(SceneKit kit)
		{
			GameObject Go(string name) { return kit.Root(name); }

			SceneKit.Add<Ads>(Go("Ads"));
			SceneKit.Add<AdWaterfall>(Go("AdWaterfall"));
			SceneKit.Add<IS>(Go("IronSource"), c => c.google.appKey = "test-ironsource-app-key");
			SceneKit.Add<AMAManager>(Go("AMAManager"), c => c.google.key = "test-amazon-ads-key");
			SceneKit.Add<CBManager>(Go("CBManager"), c =>
			{
				c.android_google.appId = "test-chartboost-app-id";
				c.android_google.appSignature = "test-chartboost-signature";
			});
			SceneKit.Add<GARMETIXManager>(Go("GARMETIXManager"), c => c.google.key = "test-analytics-key");
			SceneKit.Add<TJManager>(Go("TJManager"), c => c.android.appId = "test-tapjoy-app-id");
			// keeps the tokens store's offerwall placement requested
			SceneKit.Add<TapjoyAssistant>(Go("TapjoyAssistant"), c =>
			{
				c.placements = new List<TapjoyAssistant.Placement>();
				c.AddPlacement("offerwall");
			});
			SceneKit.Add<IAPManager>(Go("IAPManager"));
			SceneKit.Add<SocialGamingManager>(Go("SocialGamingManager"));
			SceneKit.Add<AF>(Go("AF"), c =>
			{
				object google = SceneKit.Get(c, "google");
				SceneKit.Set(google, "key", "test-appsflyer-dev-key");
				SceneKit.Set(google, "id", AndroidUtils.bundleid);
			});
			SceneKit.Add<GDPR>(Go("GDPR"), c => SceneKit.Set(c, "jsonAsset", new TextAsset(ServedFiles.GdprJson()) { name = "gdpr" }));
			SceneKit.Add<HS>(Go("[HS (Helpshift)]"), c =>
			{
				SceneKit.Set(c, "apiKey", "test-helpshift-api-key");
				SceneKit.Set(SceneKit.Get(c, "android"), "appId", "test-helpshift-app-id");
			});
			SceneKit.Add<Tweeter>(Go("Tweeter"), c =>
			{
				SceneKit.Set(c, "key", "test-twitter-key");
				SceneKit.Set(c, "secret", "test-twitter-secret");
			});
			SceneKit.Add<Twitter>(Go("Twitter"), c =>
			{
				c.twitterConfig.key = "test-twitter-key";
				c.twitterConfig.secret = "test-twitter-secret";
			});
			SceneKit.Add<FacebookWBCW>(Go("FacebookWBCW"));
			SceneKit.Add<RateThisApp>(Go("RateThisApp"));
			SceneKit.Add<LocalNotifications>(Go("LocalNotifications"));
			SceneKit.Add<NativeMessageHandler>(Go("NativeMessageHandler"));
			SceneKit.Add<AddGoogleItems>(Go("AddGoogleItems"));
		}

		// ---- MoreGames (loaded additively by Common.MoreGames.Load) ----

		static void BuildMoreGames(PlayerSettings settings)
		{
			var kit = new SceneKit();
			GameObject root = kit.Root("MoreGames");
			GameObject canvasGo = SceneKit.Child(root.transform, "Canvas");
			canvasGo.AddComponent<RectTransform>();
			Canvas canvas = SceneKit.Add<Canvas>(canvasGo);

			GameObject UiChild(Transform parent, string name)
			{
				GameObject go = SceneKit.Child(parent, name);
				go.AddComponent<RectTransform>();
				return go;
			}
			Image background = SceneKit.Add<Image>(UiChild(canvasGo.transform, "Background"));
			Text titleBar = SceneKit.Add<Text>(UiChild(canvasGo.transform, "TitleBar"));
			RawImage mainIcon = SceneKit.Add<RawImage>(UiChild(canvasGo.transform, "MainIcon"));
			Text mainTitle = SceneKit.Add<Text>(UiChild(canvasGo.transform, "MainTitle"));
			Text mainInfo = SceneKit.Add<Text>(UiChild(canvasGo.transform, "MainInfo"));
			Text mainExtra = SceneKit.Add<Text>(UiChild(canvasGo.transform, "MainExtra"));
			GameObject mainPlay = UiChild(canvasGo.transform, "MainPlayIcon");
			GameObject iPhoneX = UiChild(canvasGo.transform, "iPhoneX");
			GameObject scrollGo = UiChild(canvasGo.transform, "Scroll");
			GameObject content = UiChild(scrollGo.transform, "Content");
			ScrollRect scroll = SceneKit.Add<ScrollRect>(scrollGo, s => { s.content = content.GetComponent<RectTransform>(); s.vertical = true; });
			GridLayoutGroup grid = SceneKit.Add<GridLayoutGroup>(content);

			GameObject element = UiChild(content.transform, "SubGame");
			element.GetComponent<RectTransform>().sizeDelta = new Vector2(300f, 360f);
			CanvasGroup group = SceneKit.Add<CanvasGroup>(element);
			RawImage elementIcon = SceneKit.Add<RawImage>(UiChild(element.transform, "Icon"));
			Button elementButton = SceneKit.Add<Button>(UiChild(element.transform, "Button"));
			Text elementText = SceneKit.Add<Text>(UiChild(element.transform, "Title"));
			GameObject elementPlay = UiChild(element.transform, "PlayIcon");
			GameObject elementAlert = UiChild(element.transform, "AlertIcon");
			MoreGamesSubGameElement template = SceneKit.Add<MoreGamesSubGameElement>(element, e =>
			{
				SceneKit.Set(e, "canvasGroup", group);
				SceneKit.Set(e, "rawImage", elementIcon);
				SceneKit.Set(e, "button", elementButton);
				SceneKit.Set(e, "text", elementText);
				SceneKit.Set(e, "playIcon", elementPlay);
				SceneKit.Set(e, "alertIcon", elementAlert);
			});

			SceneKit.Add<MoreGames>(root, m =>
			{
				SceneKit.Set(m, "canvas", canvas);
				SceneKit.Set(m, "background", background);
				SceneKit.Set(m, "subGamesGridLayoutGroup", grid);
				SceneKit.Set(m, "subGameElementToClone", template);
				SceneKit.Set(m, "mainRawImage", mainIcon);
				SceneKit.Set(m, "mainTitleText", mainTitle);
				SceneKit.Set(m, "mainInfoText", mainInfo);
				SceneKit.Set(m, "mainExtraText", mainExtra);
				SceneKit.Set(m, "scrollRect", scroll);
				SceneKit.Set(m, "mainPlayIcon", mainPlay);
				SceneKit.Set(m, "titleBarText", titleBar);
				SceneKit.Set(m, "iPhoneX", iPhoneX);
			});
			kit.Activate();
		}
	}
}
