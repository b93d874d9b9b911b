// The start program: plays the Unity player (scenes Boot then Main, frames at 60 fps of game time) with
// a local data server standing in for the game's web hosts, and reads typed commands (one a line) for
// the phone's touch screen: tap, drag, pinch, back, home, resume, wait, show, quit.
using System;
using System.Globalization;
using System.IO;
using DataServer;
using UnityEngine;

namespace PhonePlayer
{
	public static class Program
	{
		const string Usage =
@"usage: dotnet run --project player -- [options] < commands
options (environment variable in brackets):
  --screen WxH         screen size in pixels, portrait 2:3 by default (PLAYER_SCREEN, default 640x960)
  --lang NAME          device language: English, French, German, Italian, Portuguese, Russian, Spanish (PLAYER_LANG)
  --data DIR           persistent data folder (PLAYER_DATA, default ./.playerdata)
  --clear-data         delete the persistent data folder first (a first start)
  --server-dir DIR     folder the local data server serves (PLAYER_SERVER_DIR, default ./.playerserver)
  --port N             data server port, 0 = a free one (PLAYER_PORT, default 0)
  --no-server          no data server: every web request fails (PLAYER_NO_SERVER=1)
  --skip-download      Boot's devSkipDownload: start from the cached or bundled data
  --resources DIR      the game's Resources folder (default: nearest ./Resources upwards)
  --log                show the game's Debug.Log output
  --server-log         show each request the data server answers
  --tapjoy-balance N   Tapjoy currency earned on the offerwall since the last start (default 0)
  --helpshift-unread N support replies waiting unread in Helpshift (default 0)
  --decline-sign-in    the player declines the Google Play Games sign-in at start
commands:
  tap X Y                      touch and release at screen pixel X,Y (origin top-left)
  drag X1 Y1 X2 Y2 [SECONDS]   press at X1,Y1, move to X2,Y2 (default 0.3 s), release
  pinch X Y D1 D2 [SECONDS]    two fingers around X,Y going from D1 to D2 pixels apart
  back                         the Android back key
  home                         leave the app (home key): it goes to the background
  resume                       come back to the app
  wait SECONDS                 run the game for SECONDS of game time
  show [all]                   game state and the visible NUI controls
  quit                         end (also at the end of the input)";

		public static int Main(string[] args)
		{
			PlayerSettings settings;
			bool clearData;
			try { settings = Parse(args, out clearData); }
			catch (ArgumentException e)
			{
				Console.Error.WriteLine("player: " + e.Message);
				Console.Error.WriteLine(Usage);
				return 2;
			}
			if (settings == null) { Console.WriteLine(Usage); return 0; }

			if (clearData && Directory.Exists(settings.persistentDataPath)) Directory.Delete(settings.persistentDataPath, true);
			settings.ApplyToHost();
			settings.ApplyToServices();
			TextWriter output = Console.Out;

			LocalFileServer server = null;
			if (settings.serverEnabled)
			{
				ServedFiles.Prepare(settings, output);
				server = new LocalFileServer(settings.serverFolder);
				if (settings.serverLog) server.log = line => Console.Error.WriteLine("[server] " + line);
				server.Start(settings.serverPort);
				PlayerSettings.MapHosts(server.baseUrl);
				output.WriteLine("player: data server at " + server.baseUrl);
			}
			else
			{
				PlayerSettings.MapHosts(null);
				output.WriteLine("player: no data server");
			}

			output.WriteLine(string.Format("player: screen {0}x{1}, language {2}, data {3}",
				settings.screenWidth, settings.screenHeight, settings.language, settings.persistentDataPath));
			var screen = new TouchScreen(settings, output);
			try
			{
				Scenes.Register(settings);
				UnityHost.LoadFirstScene("Boot");
				screen.Run(TouchScreen.SettleSeconds);
				string line;
				while (!UnityHost.quitRequested && (line = Console.In.ReadLine()) != null)
				{
					line = line.Trim();
					if (line.Length == 0 || line.StartsWith("#")) continue;
					output.WriteLine("> " + line);
					if (!Execute(screen, line)) break;
					output.Flush();
				}
			}
			finally
			{
				Application.Quit();
				if (server != null) server.Stop();
				output.Flush();
			}
			return 0;
		}

		// Runs one command; false ends the session.
		static bool Execute(TouchScreen screen, string line)
		{
			string[] w = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
			try
			{
				switch (w[0].ToLowerInvariant())
				{
					case "tap": Need(w, 3); screen.Tap(F(w[1]), F(w[2])); break;
					case "drag": Need(w, 5); screen.Drag(F(w[1]), F(w[2]), F(w[3]), F(w[4]), w.Length > 5 ? F(w[5]) : 0.3f); break;
					case "pinch": Need(w, 5); screen.Pinch(F(w[1]), F(w[2]), F(w[3]), F(w[4]), w.Length > 5 ? F(w[5]) : 0.3f); break;
					case "back": screen.Back(); break;
					case "home": screen.Home(); break;
					case "resume": screen.Resume(); break;
					case "wait": Need(w, 2); screen.Run(F(w[1])); break;
					case "show": screen.Show(w.Length > 1 && w[1] == "all"); break;
					case "quit": case "exit": return false;
					default: Console.WriteLine("unknown command: " + w[0] + " (tap, drag, pinch, back, home, resume, wait, show, quit)"); break;
				}
			}
			catch (FormatException) { Console.WriteLine("bad number in: " + line); }
			catch (ArgumentException e) { Console.WriteLine(e.Message); }
			return true;
		}

		static void Need(string[] w, int count)
		{
			if (w.Length < count) throw new ArgumentException("too few arguments: " + string.Join(" ", w));
		}

		static float F(string s) { return float.Parse(s, NumberStyles.Float, CultureInfo.InvariantCulture); }

		// Options from the environment, then from the command line. Returns null for --help.
		public static PlayerSettings Parse(string[] args, out bool clearData)
		{
			var s = new PlayerSettings();
			clearData = false;
			string env;
			if ((env = Environment.GetEnvironmentVariable("PLAYER_SCREEN")) != null) SetScreen(s, env);
			if ((env = Environment.GetEnvironmentVariable("PLAYER_LANG")) != null) s.language = Language(env);
			if ((env = Environment.GetEnvironmentVariable("PLAYER_DATA")) != null) s.persistentDataPath = Path.GetFullPath(env);
			if ((env = Environment.GetEnvironmentVariable("PLAYER_SERVER_DIR")) != null) s.serverFolder = Path.GetFullPath(env);
			if ((env = Environment.GetEnvironmentVariable("PLAYER_PORT")) != null) s.serverPort = Port(env);
			if ((env = Environment.GetEnvironmentVariable("PLAYER_NO_SERVER")) != null) s.serverEnabled = env == "0" || env == "";
			for (int i = 0; i < args.Length; i++)
			{
				string Value()
				{
					if (i + 1 >= args.Length) throw new ArgumentException(args[i] + " needs a value");
					return args[++i];
				}
				switch (args[i])
				{
					case "--screen": SetScreen(s, Value()); break;
					case "--lang": s.language = Language(Value()); break;
					case "--data": s.persistentDataPath = Path.GetFullPath(Value()); break;
					case "--clear-data": clearData = true; break;
					case "--server-dir": s.serverFolder = Path.GetFullPath(Value()); break;
					case "--port": s.serverPort = Port(Value()); break;
					case "--no-server": s.serverEnabled = false; break;
					case "--skip-download": s.skipDownload = true; break;
					case "--resources": s.resourcesPath = Value(); break;
					case "--log": s.unityLog = true; break;
					case "--server-log": s.serverLog = true; break;
					case "--tapjoy-balance": s.tapjoyBalance = Count(args[i], Value()); break;
					case "--helpshift-unread": s.helpshiftUnread = Count(args[i], Value()); break;
					case "--decline-sign-in": s.declineSignIn = true; break;
					case "-h": case "--help": return null;
					default: throw new ArgumentException("unknown option " + args[i]);
				}
			}
			return s;
		}

		static void SetScreen(PlayerSettings s, string value)
		{
			string[] p = value.ToLowerInvariant().Split('x');
			if (p.Length != 2 || !int.TryParse(p[0], out int w) || !int.TryParse(p[1], out int h) || w <= 0 || h <= 0)
				throw new ArgumentException("screen size must be WxH, e.g. 640x960");
			s.screenWidth = w;
			s.screenHeight = h;
		}

		static SystemLanguage Language(string value)
		{
			if (Enum.TryParse(value, true, out SystemLanguage lang)) return lang;
			throw new ArgumentException("unknown language " + value);
		}

		static int Count(string option, string value)
		{
			if (int.TryParse(value, out int n) && n >= 0) return n;
			throw new ArgumentException(option + " needs a whole number, not " + value);
		}

		static int Port(string value)
		{
			if (int.TryParse(value, out int port) && port >= 0 && port < 65536) return port;
			throw new ArgumentException("bad port " + value);
		}
	}
}
