// Stand-in for the phone's touch screen and display: runs frames at 60 fps of game time, turns typed
// gestures into Unity touches (screen pixels, origin top-left as a person sees it, sent bottom-left as
// Unity reports them), and prints what the screen shows: toasts, alerts, opened links, and on `show`
// the visible NUI controls with their screen positions plus the game's state.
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
		int m_Toasts, m_Alerts, m_Urls, m_Exceptions;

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
			for (int i = 0; i < frames && !UnityHost.quitRequested; i++) Frame();
		}

		// ---- Gestures ----

		Vector2 ToUnity(float x, float y) { return new Vector2(x, height - y); }

		static Touch MakeTouch(int finger, Vector2 pos, Vector2 delta, TouchPhase phase)
		{
			return new Touch { fingerId = finger, position = pos, deltaPosition = delta, deltaTime = FrameTime, tapCount = 1, phase = phase };
		}

		public void Tap(float x, float y)
		{
			Vector2 p = ToUnity(x, y);
			Touches(MakeTouch(0, p, Vector2.zero, TouchPhase.Began));
			Touches(MakeTouch(0, p, Vector2.zero, TouchPhase.Stationary));
			Touches(MakeTouch(0, p, Vector2.zero, TouchPhase.Stationary));
			Touches(MakeTouch(0, p, Vector2.zero, TouchPhase.Ended));
			Run(SettleSeconds);
		}

		public void Drag(float x1, float y1, float x2, float y2, float seconds)
		{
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
			UnityHost.PressKey(KeyCode.Escape);
			Frame();
			Run(SettleSeconds);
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

		// Game state and the visible NUI controls (on screen only, unless all).
		public void Show(bool all)
		{
			m_Out.WriteLine("state: " + State());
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
