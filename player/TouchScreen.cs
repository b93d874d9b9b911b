// Stand-in for the phone's touch screen and display: runs frames at 60 fps of game time, turns typed
// gestures into Unity touches (screen pixels, origin top-left as a person sees it, sent bottom-left as
// Unity reports them) or into clicks on a uGUI button under the finger, and prints what the screen shows:
// toasts, alerts, opened links, and on `show` the visible uGUI elements and NUI controls with their screen
// positions plus the game's state.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace PhonePlayer
{
	public class TouchScreen
	{
		public const float FrameTime = 1f / 60f;
		public const float SettleSeconds = 0.5f;

		readonly PlayerSettings m_Settings;
		readonly TextWriter m_Out;
		int m_Toasts, m_Alerts, m_Urls, m_Exceptions, m_Ads, m_Placements;
		bool m_Background;

		public TouchScreen(PlayerSettings settings, TextWriter output)
		{
			m_Settings = settings;
			m_Out = output;
		}

		int width { get { return m_Settings.screenWidth; } }
		int height { get { return m_Settings.screenHeight; } }

		// ---- Frames ----

		// One frame; web requests started in it are answered before the next (the server is local).
		public void Frame()
		{
			UnityHost.Step(FrameTime);
			UnityHost.WaitForRequests(5000);
			ReportDisplay();
		}

		public void Run(float seconds)
		{
			int frames = Math.Max(1, (int)Math.Ceiling(seconds / FrameTime - 1e-4));
			for (int i = 0; i < frames && !UnityHost.quitRequested && !m_Background; i++) Frame();
		}

		// ---- Gestures ----

		Vector2 ToUnity(float x, float y) { return new Vector2(x, height - y); }

		static Touch MakeTouch(int finger, Vector2 pos, Vector2 delta, TouchPhase phase)
		{
			return new Touch { fingerId = finger, position = pos, deltaPosition = delta, deltaTime = FrameTime, tapCount = 1, phase = phase };
		}

		public void Tap(float x, float y)
		{
			if (InBackground()) return;
			// A uGUI button under the finger takes the tap (the EventSystem clicks it on release); the panel
			// covers the game, so the game does not get the touch.
			UnityEngine.UI.Button button = UiButtonAt(x, y);
			if (button != null)
			{
				button.onClick.Invoke();
				Run(SettleSeconds);
				return;
			}
			Vector2 p = ToUnity(x, y);
			Touches(MakeTouch(0, p, Vector2.zero, TouchPhase.Began));
			Touches(MakeTouch(0, p, Vector2.zero, TouchPhase.Stationary));
			Touches(MakeTouch(0, p, Vector2.zero, TouchPhase.Stationary));
			Touches(MakeTouch(0, p, Vector2.zero, TouchPhase.Ended));
			Run(SettleSeconds);
		}

		public void Drag(float x1, float y1, float x2, float y2, float seconds)
		{
			if (InBackground()) return;
			Vector2 a = ToUnity(x1, y1), b = ToUnity(x2, y2);
			int steps = Math.Max(2, (int)Math.Round(seconds / FrameTime));
			Touches(MakeTouch(0, a, Vector2.zero, TouchPhase.Began));
			Vector2 prev = a;
			for (int i = 1; i <= steps; i++)
			{
				Vector2 p = Vector2.Lerp(a, b, (float)i / steps);
				Touches(MakeTouch(0, p, p - prev, TouchPhase.Moved));
				prev = p;
			}
			Touches(MakeTouch(0, b, Vector2.zero, TouchPhase.Ended));
			Run(SettleSeconds);
		}

		// Two fingers on a horizontal line through (x, y), from distance d1 to d2 apart.
		public void Pinch(float x, float y, float d1, float d2, float seconds)
		{
			if (InBackground()) return;
			Vector2 c = ToUnity(x, y);
			Vector2 Finger(int f, float d) { return c + new Vector2(f == 0 ? -d / 2f : d / 2f, 0f); }
			int steps = Math.Max(2, (int)Math.Round(seconds / FrameTime));
			Touches(MakeTouch(0, Finger(0, d1), Vector2.zero, TouchPhase.Began), MakeTouch(1, Finger(1, d1), Vector2.zero, TouchPhase.Began));
			float prev = d1;
			for (int i = 1; i <= steps; i++)
			{
				float d = d1 + (d2 - d1) * i / steps;
				Touches(MakeTouch(0, Finger(0, d), Finger(0, d) - Finger(0, prev), TouchPhase.Moved),
					MakeTouch(1, Finger(1, d), Finger(1, d) - Finger(1, prev), TouchPhase.Moved));
				prev = d;
			}
			Touches(MakeTouch(0, Finger(0, d2), Vector2.zero, TouchPhase.Ended), MakeTouch(1, Finger(1, d2), Vector2.zero, TouchPhase.Ended));
			Run(SettleSeconds);
		}

		public void Back()
		{
			if (InBackground()) return;
			UnityHost.PressKey(KeyCode.Escape);
			Frame();
			Run(SettleSeconds);
		}

		// ---- The app leaving the screen and coming back ----

		// The home key (or the activity's moveTaskToBack): Unity tells every active script, and the player
		// loop stops until the app comes back.
		public void Home()
		{
			if (m_Background) return;
			m_Background = true;
			m_Out.WriteLine("[background] the app moved to the background");
			UnityHost.SetFocus(false);
			UnityHost.SetPause(true);
		}

		public void Resume()
		{
			if (!m_Background) { m_Out.WriteLine("the app is not in the background"); return; }
			m_Background = false;
			UnityHost.movedToBackground = false;
			m_Out.WriteLine("[foreground] the app came back");
			UnityHost.SetPause(false);
			UnityHost.SetFocus(true);
			Run(SettleSeconds);
		}

		bool InBackground()
		{
			if (m_Background) m_Out.WriteLine("the app is in the background: no touch reaches the game (resume first)");
			return m_Background;
		}

		void Touches(params Touch[] touches)
		{
			UnityHost.SetTouches(touches);
			Frame();
		}

		// ---- Display ----

		// Prints what appeared on the device since the last frame: toasts, native alerts, links opened.
		void ReportDisplay()
		{
			var toasts = Prime31.EtceteraAndroid.toasts;
			for (; m_Toasts < toasts.Count; m_Toasts++) m_Out.WriteLine("[toast] " + toasts[m_Toasts]);
			var alerts = Prime31.EtceteraAndroid.alerts;
			for (; m_Alerts < alerts.Count; m_Alerts++) m_Out.WriteLine("[alert] " + string.Join(" | ", alerts[m_Alerts]));
			var urls = UnityHost.openedUrls;
			if (m_Urls > urls.Count) m_Urls = 0;
			for (; m_Urls < urls.Count; m_Urls++) m_Out.WriteLine("[open url] " + urls[m_Urls]);
			var ads = IronSource.Agent.shown;
			for (; m_Ads < ads.Count; m_Ads++) m_Out.WriteLine("[ad] " + ads[m_Ads]);
			var placements = TapjoyUnity.TJPlacement.shown;
			for (; m_Placements < placements.Count; m_Placements++) m_Out.WriteLine("[ad] tapjoy:" + placements[m_Placements]);
			if (UnityHost.movedToBackground && !m_Background) Home();
			var exceptions = UnityHost.exceptions;
			if (m_Exceptions > exceptions.Count) m_Exceptions = 0;
			for (; m_Exceptions < exceptions.Count; m_Exceptions++)
				m_Out.WriteLine("[exception] " + exceptions[m_Exceptions].GetType().Name + ": " + exceptions[m_Exceptions].Message + " at " + FirstFrame(exceptions[m_Exceptions]));
		}

		static string FirstFrame(Exception e)
		{
			string trace = e.StackTrace ?? "";
			string line = trace.Split('\n').Select(l => l.Trim()).FirstOrDefault(l => l.Length > 0) ?? "";
			return line.StartsWith("at ") ? line.Substring(3) : line;
		}

		// ---- uGUI (screen-space canvases) ----

		// The active uGUI components of type T on active canvases, in hierarchy order (the last drawn on top).
		static List<T> UiComponents<T>() where T : Component
		{
			return UnityEngine.Object.FindObjectsOfType<Canvas>().Where(c => c.isActiveAndEnabled)
				.SelectMany(c => c.GetComponentsInChildren<T>()).Where(t => !(t is Behaviour b) || b.isActiveAndEnabled).ToList();
		}

		// The topmost active, interactable button whose rect holds the point (screen pixels from top-left).
		public UnityEngine.UI.Button UiButtonAt(float x, float y)
		{
			return UiComponents<UnityEngine.UI.Button>().LastOrDefault(b =>
			{
				if (!b.interactable) return false;
				Vector2 c = ScreenPosition(Rt(b)), size = ScreenSize(Rt(b));
				return Math.Abs(x - c.x) <= size.x / 2f && Math.Abs(y - c.y) <= size.y / 2f;
			});
		}

		static RectTransform Rt(Component c) { return (RectTransform)c.transform; }

		// A uGUI rect's centre in screen pixels (origin top-left), and its size in pixels.
		public Vector2 ScreenPosition(RectTransform rt)
		{
			var corners = new Vector3[4];
			rt.GetWorldCorners(corners);
			return new Vector2((corners[0].x + corners[2].x) / 2f, height - (corners[0].y + corners[2].y) / 2f);
		}

		public static Vector2 ScreenSize(RectTransform rt)
		{
			var corners = new Vector3[4];
			rt.GetWorldCorners(corners);
			return new Vector2(corners[2].x - corners[0].x, corners[2].y - corners[0].y);
		}

		// The active uGUI buttons, texts and pictures: name (parent/name), type, centre, size, text.
		void ShowUi()
		{
			var items = UiComponents<Component>().Where(c => c is UnityEngine.UI.Button || c is UnityEngine.UI.Text || c is UnityEngine.UI.RawImage).ToList();
			if (items.Count == 0) return;
			m_Out.WriteLine("ui: " + items.Count + " (uGUI: parent/name, type, (x,y) centre in screen pixels from top-left, size)");
			foreach (Component c in items.OrderBy(c => Math.Round(ScreenPosition(Rt(c)).y)).ThenBy(c => ScreenPosition(Rt(c)).x))
			{
				Vector2 p = ScreenPosition(Rt(c)), size = ScreenSize(Rt(c));
				string text = c is UnityEngine.UI.Text t ? " \"" + t.text.Replace("\n", "\\n") + "\"" : "";
				m_Out.WriteLine(string.Format(CultureInfo.InvariantCulture, "  {0,-34} {1,-16} ({2,5:0},{3,5:0}) {4,4:0}x{5,-4:0}{6}",
					c.transform.parent.name + "/" + c.name, c.GetType().Name, p.x, p.y, size.x, size.y, text));
			}
		}

		// Game state, the visible uGUI elements and the visible NUI controls (on screen only, unless all).
		public void Show(bool all)
		{
			m_Out.WriteLine("state: " + State());
			ShowUi();
			Camera cam = ReferenceCamera();
			if (cam == null) { m_Out.WriteLine("no reference camera (Main scene not loaded)"); return; }
			float unitsToPixels = height / (2f * cam.orthographicSize);
			var rows = new List<(float y, float x, string line)>();
			foreach (NuiBaseControl c in UnityEngine.Object.FindObjectsOfType<NuiBaseControl>())
			{
				if (!c.gameObject.activeInHierarchy || c.hidden) continue;
				bool structural = c is NuiContainer || c is NuiRoot;
				if (structural && !all) continue;
				if (!structural && c.colour.a <= 0.01f && !all) continue;
				Vector2 centre = ScreenPosition(c);
				float x = centre.x, y = centre.y;
				Vector3 lossy = c.transform.lossyScale;
				float sw = Math.Abs(c.size.x * c.scale.x * lossy.x) * unitsToPixels;
				float sh = Math.Abs(c.size.y * c.scale.y * lossy.y) * unitsToPixels;
				bool onScreen = x + sw / 2f >= 0 && x - sw / 2f <= width && y + sh / 2f >= 0 && y - sh / 2f <= height;
				if (!onScreen && !all) continue;
				string text = TextOf(c);
				string line = string.Format(CultureInfo.InvariantCulture, "  {0,-34} {1,-16} ({2,5:0},{3,5:0}) {4,4:0}x{5,-4:0}{6}{7}",
					c.id, c.GetType().Name, x, y, sw, sh, onScreen ? "" : " off-screen",
					text == null ? "" : " \"" + text.Replace("\n", "\\n") + "\"");
				rows.Add((y, x, line));
			}
			m_Out.WriteLine("controls: " + rows.Count + " (id, type, (x,y) centre in screen pixels from top-left, size)");
			foreach (var r in rows.OrderBy(r => Math.Round(r.y)).ThenBy(r => r.x)) m_Out.WriteLine(r.line);
			ShowGrid();
		}

		// The puzzle cells and map pictures are sprites, not NUI controls: prints where a tap finds each
		// column and row by Grid's own touch test.
		void ShowGrid()
		{
			int n = GridSize();
			if (n == 0) return;
			bool map = Grid.comp.viewMode == 1f;
			var xs = new List<string>();
			var ys = new List<string>();
			for (int i = 0; i < n; i++)
			{
				Vector2 p = CellTapPoint(i, i);
				float gy = GridUnitsY(i);
				xs.Add(p.x >= 0 && p.x <= width ? ((int)p.x).ToString(CultureInfo.InvariantCulture) : "-");
				ys.Add(p.y >= 0 && p.y <= height && (!map || (gy >= -300 && gy <= 370)) ? ((int)p.y).ToString(CultureInfo.InvariantCulture) : "-");
			}
			m_Out.WriteLine(string.Format(CultureInfo.InvariantCulture, "{0} {1}x{1} (tap points, '-' = off screen): column x {2}; row y {3}",
				map ? "map" : "grid", n, string.Join(" ", xs), string.Join(" ", ys)));
			if (!map)
			{
				Vector2 row = RowClueTapPoint(0), column = ColumnClueTapPoint(0);
				m_Out.WriteLine(string.Format(CultureInfo.InvariantCulture, "clues: tap a row's clue at x {0:0}, a column's clue at y {1:0}", row.x, column.y));
			}
		}

		// Columns and rows of the puzzle grid (viewMode 0) or of the pack's map (viewMode 1); 0 when neither shows.
		public int GridSize()
		{
			Grid grid = Grid.comp;
			if (grid == null || grid.gridtouch == null || grid.gridtouch.hidden) return 0;
			if (grid.viewMode == 0f) return grid.puzzlegridsize;
			if (grid.viewMode != 1f) return 0;
			int pack = FrontEnd.comp.whichpuzzlepack;
			return pack == 0 || pack == 3 ? 20 : pack == 1 || pack == 2 ? 8 : pack >= 11 ? 15 : 10;
		}

		// Screen pixels of a puzzle cell or map picture as Grid's touch handlers find it: x within the
		// column sprite's width, y from the row sprite's position up to twice its half height, in the
		// touch's units after the GridBoxOffset shift.
		public Vector2 CellTapPoint(int column, int row)
		{
			return GridToScreen(FrontEnd.comp.puzzleMapIconSprites[column].transform.localPosition.x, GridUnitsY(row));
		}

		// A row's clue (left of the grid) and a column's clue (above it), where Grid's touch test takes them.
		public Vector2 RowClueTapPoint(int row)
		{
			SuSprite clue = FrontEnd.comp.puzzleMapIconSprites[225 + Grid.comp.puzzlegridsize];
			float d = clue.size.x / 2f * clue.transform.localScale.x;
			return GridToScreen(clue.transform.localPosition.x - d / 4f, GridUnitsY(row));
		}

		public Vector2 ColumnClueTapPoint(int column)
		{
			SuSprite clue = FrontEnd.comp.puzzleMapIconSprites[225];
			float d = clue.size.y / 2f * clue.transform.localScale.y;
			return GridToScreen(FrontEnd.comp.puzzleMapIconSprites[column].transform.localPosition.x, clue.transform.localPosition.y + d / 2f);
		}

		float GridUnitsY(int row)
		{
			SuSprite s = FrontEnd.comp.puzzleMapIconSprites[row * GridSize()];
			return s.transform.localPosition.y + s.size.y / 2f * s.transform.localScale.y;
		}

		Vector2 GridToScreen(float gx, float gy)
		{
			Camera cam = ReferenceCamera();
			float w2 = cam.orthographicSize, w1 = w2 * cam.aspect;
			if (Grid.comp.viewMode == 1f && Example.comp.realAspectRatio < 0.6666f) w2 = w2 * cam.aspect / Example.comp.realAspectRatio;
			return new Vector2((gx / w1 + 1f) / 2f * width, height - ((gy + w2 * 0.02f - Grid.comp.GridBoxOffset) / w2 + 1f) / 2f * height);
		}

		// A control's centre in screen pixels (origin top-left), through the reference camera.
		public Vector2 ScreenPosition(NuiBaseControl c)
		{
			Camera cam = ReferenceCamera();
			float unitsToPixels = height / (2f * cam.orthographicSize);
			Vector3 w = c.transform.position, camPos = cam.transform.position;
			return new Vector2(width / 2f + (w.x - camPos.x) * unitsToPixels, height / 2f - (w.y - camPos.y) * unitsToPixels);
		}

		static Camera ReferenceCamera()
		{
			if (Example.comp != null && Example.comp.referenceCamera != null) return Example.comp.referenceCamera;
			return null;
		}

		static string TextOf(NuiBaseControl c)
		{
			PropertyInfo p = c.GetType().GetProperty("text", BindingFlags.Instance | BindingFlags.Public, null, typeof(string), Type.EmptyTypes, null);
			if (p == null || !p.CanRead) return null;
			try { return p.GetValue(c) as string; }
			catch (TargetInvocationException) { return null; }
		}

		static string State()
		{
			var parts = new List<string>();
			parts.Add("scene=" + UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
			if (Example.comp != null)
			{
				parts.Add("newGameStatus=" + Example.newGameStatus);
				parts.Add("gameStatus=" + Example.gameStatus);
			}
			if (Popup.comp != null)
			{
				parts.Add("popupID=" + Popup.comp.popupID);
				parts.Add("doingPopup=" + Popup.comp.doingPopup);
			}
			if (FrontEnd.comp != null) parts.Add("pack=" + FrontEnd.comp.whichpuzzlepack);
			if (Grid.comp != null) parts.Add("viewMode=" + Grid.comp.viewMode);
			try
			{
				parts.Add("tokens=" + PlayerProgress.GetTokens());
				parts.Add("coins=" + PlayerProgress.GetCoins());
			}
			catch (Exception e) { parts.Add("progress unavailable (" + e.GetType().Name + ")"); }
			if (DataDownload.instance != null) parts.Add("dataVersion=" + (DataDownload.instance.GetVersion() ?? "bundled"));
			return string.Join(" ", parts);
		}
	}
}
