// The scenes of the game as the Unity player would load them: each builder creates the GameObjects and
// components that the scene file holds, with the inspector values the code expects (no real keys).
// Boot: Boot + DataDownload. Main: cameras, the 16 NUI renderers, the game's singletons, the service
// managers and Example. MoreGames: the cross-promotion panel that Common.MoreGames.Load adds.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Common;
using UnityEditor.Events;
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
			SceneKit.Add<FlurryManager>(Go("FlurryManager"), c => c.google.key = "test-analytics-key");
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

		// The panel is laid out for a 1080-unit-wide canvas scaled to the screen's width (as a CanvasScaler would),
		// the featured game at the top, the grid of the others at the bottom; the buttons call the panel's
		// handlers as the prefab's persistent onClick calls do.
		public const float MoreGamesReferenceWidth = 1080f;

		static void BuildMoreGames(PlayerSettings settings)
		{
			var kit = new SceneKit();
			GameObject root = kit.Root("MoreGames");
			MoreGames moreGames = SceneKit.Add<MoreGames>(root);
			GameObject canvasGo = SceneKit.Child(root.transform, "Canvas");
			canvasGo.AddComponent<RectTransform>();
			Canvas canvas = SceneKit.Add<Canvas>(canvasGo, c => c.scaleFactor = Screen.width / MoreGamesReferenceWidth);

			GameObject UiChild(Transform parent, string name, Vector2 anchorMin, Vector2 anchorMax, Vector2 pivot, Vector2 position, Vector2 size)
			{
				GameObject go = SceneKit.Child(parent, name);
				RectTransform rt = go.AddComponent<RectTransform>();
				rt.anchorMin = anchorMin;
				rt.anchorMax = anchorMax;
				rt.pivot = pivot;
				rt.anchoredPosition = position;
				rt.sizeDelta = size;
				return go;
			}
			Vector2 top = new Vector2(0.5f, 1f), centre = new Vector2(0.5f, 0.5f);
			GameObject Top(Transform parent, string name, float x, float y, float w, float h)
			{
				return UiChild(parent, name, top, top, centre, new Vector2(x, y), new Vector2(w, h));
			}
			Transform c0 = canvasGo.transform;
			Image background = SceneKit.Add<Image>(UiChild(c0, "Background", Vector2.zero, Vector2.one, centre, Vector2.zero, Vector2.zero));
			Text titleBar = SceneKit.Add<Text>(UiChild(c0, "TitleBar", new Vector2(0f, 1f), Vector2.one, top, Vector2.zero, new Vector2(0f, 150f)));
			GameObject mainIconGo = Top(c0, "MainIcon", 0f, -400f, 400f, 400f);
			RawImage mainIcon = SceneKit.Add<RawImage>(mainIconGo);
			Button mainButton = SceneKit.Add<Button>(mainIconGo);
			GameObject mainPlay = UiChild(mainIconGo.transform, "MainPlayIcon", Vector2.one, Vector2.one, Vector2.one, Vector2.zero, new Vector2(100f, 100f));
			Text mainExtra = SceneKit.Add<Text>(Top(c0, "MainExtra", 250f, -400f, 500f, 400f));
			Text mainTitle = SceneKit.Add<Text>(Top(c0, "MainTitle", 0f, -670f, 1000f, 100f));
			Text mainInfo = SceneKit.Add<Text>(Top(c0, "MainInfo", 0f, -770f, 1000f, 80f));
			GameObject iPhoneX = UiChild(c0, "iPhoneX", new Vector2(0f, 1f), Vector2.one, top, Vector2.zero, new Vector2(0f, 60f));
			GameObject scrollGo = UiChild(c0, "Scroll", Vector2.zero, new Vector2(1f, 0f), new Vector2(0.5f, 0f), Vector2.zero, new Vector2(0f, 780f));
			GameObject content = UiChild(scrollGo.transform, "Content", top, top, top, Vector2.zero, new Vector2(900f, 0f));
			ScrollRect scroll = SceneKit.Add<ScrollRect>(scrollGo, s => { s.content = content.GetComponent<RectTransform>(); s.vertical = true; });
			GridLayoutGroup grid = SceneKit.Add<GridLayoutGroup>(content, g => g.constraint = GridLayoutGroup.Constraint.FixedColumnCount);
			Button closeButton = SceneKit.Add<Button>(UiChild(c0, "CloseButton", Vector2.one, Vector2.one, Vector2.one, Vector2.zero, new Vector2(150f, 150f)));

			// The template element: its button covers the cell and hands the element to the panel.
			GameObject element = Top(content.transform, "SubGame", 0f, 0f, 300f, 360f);
			CanvasGroup group = SceneKit.Add<CanvasGroup>(element);
			RawImage elementIcon = SceneKit.Add<RawImage>(UiChild(element.transform, "Icon", top, top, top, new Vector2(0f, -10f), new Vector2(260f, 260f)));
			Button elementButton = SceneKit.Add<Button>(UiChild(element.transform, "Button", Vector2.zero, Vector2.one, centre, Vector2.zero, Vector2.zero));
			Text elementText = SceneKit.Add<Text>(UiChild(element.transform, "Title", new Vector2(0.5f, 0f), new Vector2(0.5f, 0f), centre, new Vector2(0f, 45f), new Vector2(300f, 80f)));
			GameObject elementPlay = UiChild(element.transform, "PlayIcon", Vector2.one, Vector2.one, Vector2.one, Vector2.zero, new Vector2(80f, 80f));
			GameObject elementAlert = UiChild(element.transform, "AlertIcon", new Vector2(0f, 1f), new Vector2(0f, 1f), new Vector2(0f, 1f), Vector2.zero, new Vector2(80f, 80f));
			MoreGamesSubGameElement template = SceneKit.Add<MoreGamesSubGameElement>(element, e =>
			{
				SceneKit.Set(e, "canvasGroup", group);
				SceneKit.Set(e, "rawImage", elementIcon);
				SceneKit.Set(e, "button", elementButton);
				SceneKit.Set(e, "text", elementText);
				SceneKit.Set(e, "playIcon", elementPlay);
				SceneKit.Set(e, "alertIcon", elementAlert);
			});

			UnityEventTools.AddObjectPersistentListener<MoreGamesSubGameElement>(elementButton.onClick, moreGames.OnSubGameButton, template);
			UnityEventTools.AddPersistentListener(mainButton.onClick, moreGames.OnMainGameButton);
			UnityEventTools.AddPersistentListener(closeButton.onClick, moreGames.OnCloseButton);
			SceneKit.Set(moreGames, "canvas", canvas);
			SceneKit.Set(moreGames, "background", background);
			SceneKit.Set(moreGames, "subGamesGridLayoutGroup", grid);
			SceneKit.Set(moreGames, "subGameElementToClone", template);
			SceneKit.Set(moreGames, "mainRawImage", mainIcon);
			SceneKit.Set(moreGames, "mainTitleText", mainTitle);
			SceneKit.Set(moreGames, "mainInfoText", mainInfo);
			SceneKit.Set(moreGames, "mainExtraText", mainExtra);
			SceneKit.Set(moreGames, "scrollRect", scroll);
			SceneKit.Set(moreGames, "mainPlayIcon", mainPlay);
			SceneKit.Set(moreGames, "titleBarText", titleBar);
			SceneKit.Set(moreGames, "iPhoneX", iPhoneX);
			kit.Activate();
		}
	}
}
