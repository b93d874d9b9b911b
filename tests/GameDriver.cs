// Drives the real game in-process for the tests: the start program's scenes (Boot, then Main), its
// touch screen, and optionally the local data server, with a fresh persistent data folder per game.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using DataServer;
using PhonePlayer;
using UnityEngine;

public sealed class GameDriver : IDisposable
{
	public readonly PlayerSettings settings = new PlayerSettings();
	public readonly StringWriter output = new StringWriter();
	public TouchScreen screen;
	// Requests the local server answered ("GET /path?query 200"), oldest first.
	public readonly System.Collections.Concurrent.ConcurrentQueue<string> serverRequests = new System.Collections.Concurrent.ConcurrentQueue<string>();
	LocalFileServer m_Server;
	readonly bool m_OwnsData;

	// A first start (new player) unless dataFolder holds an earlier game's data.
	public GameDriver(bool withServer = false, string dataFolder = null, Action<PlayerSettings> setup = null)
	{
		m_OwnsData = dataFolder == null;
		settings.persistentDataPath = dataFolder ?? Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
		settings.serverFolder = settings.persistentDataPath + "-server";
		settings.serverEnabled = withServer;
		settings.skipDownload = !withServer;
		settings.resourcesPath = Path.Combine(Path.GetDirectoryName(SourceFile()), "..", "Resources");
		setup?.Invoke(settings);
		Boot();
	}

	static string SourceFile([CallerFilePath] string path = null) { return path; }

	void Boot()
	{
		UnityHost.Reset();
		UnityEngine.Purchasing.UnityPurchasing.answersPaid = false;
		ResetProcessStatics();
		settings.ApplyToHost();
		if (settings.serverEnabled)
		{
			ServedFiles.Prepare(settings, output);
			m_Server = new LocalFileServer(settings.serverFolder);
			m_Server.log = serverRequests.Enqueue;
			m_Server.Start(0);
			PlayerSettings.MapHosts(m_Server.baseUrl);
		}
		else
		{
			PlayerSettings.MapHosts(null);
		}
		screen = new TouchScreen(settings, output);
		Scenes.Register(settings);
		UnityHost.LoadFirstScene("Boot");
		for (int i = 0; i < 600 && Example.comp == null; i++) screen.Frame();
		Wait(2f);
	}

	// Game statics a new process starts with, that no scene sets again: the More Games panel's load state,
	// the handlers that each start adds to static events (the share reward, Tapjoy's balance), and the
	// coroutine surrogate Toolbox.Coroutines' static constructor made (UnityHost.Reset destroyed it;
	// kept over the Boot scene's load here, as the constructor runs only after it in a new process).
	static void ResetProcessStatics()
	{
		FacebookWBCW.postSuccessfulAction = delegate { };
		typeof(TJSystem).GetField("onCurrencyBalanceReceived", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
		foreach (string name in new[] { "isLoading", "isLoaded", "instance", "config" })
		{
			FieldInfo field = typeof(Common.MoreGames).GetField(name, BindingFlags.NonPublic | BindingFlags.Static);
			field.SetValue(null, field.FieldType == typeof(bool) ? (object)false : null);
		}
		if (Toolbox.Coroutines.surrogate == null)
		{
			var surrogate = new GameObject("[Toolbox.Coroutines.Surrogate]");
			UnityEngine.Object.DontDestroyOnLoad(surrogate);
			typeof(Toolbox.Coroutines).GetField("_surrogate", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, surrogate.AddComponent<Toolbox.Surrogate>());
		}
	}

	// Quits (the game saves) and starts again on the same data, as a player reopening the app.
	public void Restart()
	{
		Quit();
		Boot();
	}

	void Quit()
	{
		Application.Quit();
		screen.Frame();
		m_Server?.Stop();
		m_Server = null;
	}

	public void Wait(float seconds) { screen.Run(seconds); }
	public void Tap(float x, float y) { screen.Tap(x, y); }
	public void Drag(float x1, float y1, float x2, float y2, float seconds = 0.3f) { screen.Drag(x1, y1, x2, y2, seconds); }
	public void Back() { screen.Back(); }

	// Taps the centre of a control, where a player sees it.
	public void Tap(NuiBaseControl control)
	{
		Vector2 p = screen.ScreenPosition(control);
		screen.Tap(p.x, p.y);
	}

	// The visible control with that id (the last created one if several share it), or null.
	public T Find<T>(string id) where T : NuiBaseControl
	{
		return UnityEngine.Object.FindObjectsOfType<T>().LastOrDefault(c => c.id == id && c.gameObject.activeInHierarchy && !c.hidden);
	}

	// The exceptions the game's messages and coroutines threw so far.
	public string Exceptions()
	{
		return string.Join("\n", UnityHost.exceptions.Select(e => e.ToString()));
	}

	public void Dispose()
	{
		Quit();
		UnityHost.Reset();
		if (m_OwnsData)
		{
			try { Directory.Delete(settings.persistentDataPath, true); } catch (IOException) { }
			try { if (Directory.Exists(settings.serverFolder)) Directory.Delete(settings.serverFolder, true); } catch (IOException) { }
		}
	}
}
