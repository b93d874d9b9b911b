// Stand-in for Unity's runtime: Time, Screen, Input (touches and keys fed by UnityHost), Application
// (an Android device as far as the game can tell) and RuntimeInitializeOnLoadMethodAttribute.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime { get; private set; }
		public static float unscaledDeltaTime { get; private set; }
		public static float time { get; private set; }
		public static float unscaledTime { get; private set; }
		public static float realtimeSinceStartup { get; private set; }	// the host's unscaled clock
		public static int frameCount { get; private set; }

		internal static void Advance(float dt)
		{
			frameCount++;
			unscaledDeltaTime = dt;
			// deltaTime always equals unscaledDeltaTime here, as there is no Time.timeScale to
			// scale it as Unity does.
			deltaTime = dt;
			time += deltaTime;
			unscaledTime += dt;
			// realtimeSinceStartup only adds the delta passed to UnityHost.Step, while Unity's
			// follows the real clock.
			realtimeSinceStartup += dt;
		}

		internal static void ResetState()
		{
			deltaTime = unscaledDeltaTime = time = unscaledTime = realtimeSinceStartup = 0f;
			frameCount = 0;
		}
	}

	public static class Screen
	{
		public static int width { get { return UnityHost.screenWidth; } }
		public static int height { get { return UnityHost.screenHeight; } }
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public Vector2 deltaPosition { get; set; }
		public float deltaTime { get; set; }
		public int tapCount { get; set; }
		public TouchPhase phase { get; set; }
	}

	public enum KeyCode
	{
		Escape = 27
	}

	// One frame's input: what UnityHost.SetTouches/PressKey gave before the frame began.
	public static class Input
	{
		internal static Touch[] s_PendingTouches = new Touch[0];
		internal static readonly HashSet<KeyCode> s_PendingKeys = new HashSet<KeyCode>();
		static Touch[] s_Touches = new Touch[0];
		static readonly HashSet<KeyCode> s_KeysDown = new HashSet<KeyCode>();

		public static int touchCount { get { return s_Touches.Length; } }
		public static Touch GetTouch(int index)
		{
			if (index < 0 || index >= s_Touches.Length) throw new ArgumentException("Index out of bounds.");
			return s_Touches[index];
		}
		public static bool GetKeyDown(KeyCode key) { return s_KeysDown.Contains(key); }

		internal static void BeginFrame()
		{
			s_Touches = s_PendingTouches;
			s_PendingTouches = new Touch[0];
			s_KeysDown.UnionWith(s_PendingKeys);
			s_PendingKeys.Clear();
		}
		internal static void EndFrame() { s_KeysDown.Clear(); }
		internal static void ResetState()
		{
			s_Touches = s_PendingTouches = new Touch[0];
			s_KeysDown.Clear();
			s_PendingKeys.Clear();
		}
	}

	public enum NetworkReachability { NotReachable, ReachableViaLocalAreaNetwork = 2 }

	public enum SystemLanguage
	{
		Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian,
		Faroese, Finnish, French, German, Greek, Hebrew, Hungarian, Icelandic, Indonesian, Italian, Japanese, Korean,
		Latvian, Lithuanian, Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian,
		Spanish, Swedish, Thai, Turkish, Ukrainian, Vietnamese, ChineseSimplified, ChineseTraditional, Unknown
	}

	public static class Application
	{
		public static string persistentDataPath
		{
			get
			{
				Directory.CreateDirectory(UnityHost.persistentDataPath);
				return UnityHost.persistentDataPath;
			}
		}
		public static SystemLanguage systemLanguage { get { return UnityHost.systemLanguage; } }
		public static NetworkReachability internetReachability { get { return UnityHost.internetReachability; } }
		/// <summary>
		/// Only stored: frames advance only when UnityHost.Step is called, so unlike Unity this
		/// sets no frame rate.
		/// </summary>
		public static int targetFrameRate { get; set; } = -1;
		public static bool isPlaying { get { return true; } }
		public static string identifier { get { return UnityHost.applicationIdentifier; } }

		public static void OpenURL(string url)
		{
			Debug.Log("Application.OpenURL: " + url);
			UnityHost.openedUrls.Add(url);
			UnityHost.onOpenURL?.Invoke(url);
		}

		/// <summary>
		/// Unlike Unity, the process keeps running: the call only sets quitRequested, sends
		/// OnApplicationQuit and saves PlayerPrefs, and later calls do nothing.
		/// </summary>
		public static void Quit()
		{
			if (UnityHost.quitRequested) return;
			UnityHost.quitRequested = true;
			UnityHost.BroadcastQuit();
			PlayerPrefs.Save();
		}

		public static void LoadLevel(string name) { SceneManager.LoadScene(name, LoadSceneMode.Single); }
		public static AsyncOperation LoadLevelAdditiveAsync(string levelName) { return SceneManager.LoadSceneAsync(levelName, LoadSceneMode.Additive); }
	}

	public enum RuntimeInitializeLoadType { AfterSceneLoad = 0, BeforeSceneLoad = 1 }

	[AttributeUsage(AttributeTargets.Method, AllowMultiple = false)]
	public class RuntimeInitializeOnLoadMethodAttribute : Attribute
	{
		public RuntimeInitializeLoadType loadType { get; private set; }
		public RuntimeInitializeOnLoadMethodAttribute(RuntimeInitializeLoadType loadType) { this.loadType = loadType; }
	}
}
