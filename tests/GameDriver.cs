// Drives the real game in-process for the tests: the start program's scenes (Boot, then Main), its
// touch screen, and optionally the local data server, with a fresh persistent data folder per game.
using System;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using DataServer;
using PhonePlayer;
using UnityEngine;

public sealed class GameDriver : IDisposable
{
	public readonly PlayerSettings settings = new PlayerSettings();
	public readonly StringWriter output = new StringWriter();
	public TouchScreen screen;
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
		settings.ApplyToHost();
		if (settings.serverEnabled)
		{
			ServedFiles.Prepare(settings, output);
			m_Server = new LocalFileServer(settings.serverFolder);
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
