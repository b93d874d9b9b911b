// Stand-in for the game's web hosts (the data bucket that serves dv.txt and the data wad, the More Games
// and GDPR CDN, the puzzle-image and icon hosts): a small HTTP/1.1 server on 127.0.0.1 that answers GET
// and HEAD with the files of one folder by path (query strings ignored) and 404 for anything else.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace DataServer
{
	public sealed class LocalFileServer : IDisposable
	{
		readonly string m_Root;
		TcpListener m_Listener;
		Thread m_Thread;
		volatile bool m_Running;

		// Called (on the server thread) with one line per request, e.g. "GET /gdpr.json 200".
		public Action<string> log;

		public LocalFileServer(string rootFolder)
		{
			m_Root = Path.GetFullPath(rootFolder);
		}

		public string rootFolder { get { return m_Root; } }
		public int port { get; private set; }
		public string baseUrl { get { return "http://127.0.0.1:" + port; } }
		public bool isRunning { get { return m_Running; } }

		// Listens on 127.0.0.1:port; port 0 picks a free one (read it back from port).
		public void Start(int listenPort = 0)
		{
			m_Listener = new TcpListener(IPAddress.Loopback, listenPort);
			m_Listener.Start();
			port = ((IPEndPoint)m_Listener.LocalEndpoint).Port;
			m_Running = true;
			m_Thread = new Thread(AcceptLoop) { IsBackground = true, Name = "LocalFileServer" };
			m_Thread.Start();
		}

		public void Stop()
		{
			if (!m_Running) return;
			m_Running = false;
			try { m_Listener.Stop(); } catch (SocketException) { }
			m_Thread.Join(2000);
		}

		public void Dispose() { Stop(); }

		void AcceptLoop()
		{
			while (m_Running)
			{
				TcpClient client;
				try { client = m_Listener.AcceptTcpClient(); }
				catch (SocketException) { break; }
				catch (ObjectDisposedException) { break; }
				ThreadPool.QueueUserWorkItem(_ => Serve(client));
			}
		}

		void Serve(TcpClient client)
		{
			using (client)
			{
				try
				{
					client.ReceiveTimeout = 10000;
					NetworkStream stream = client.GetStream();
					string requestLine = ReadHeaders(stream);
					if (requestLine == null) return;
					string[] parts = requestLine.Split(' ');
					if (parts.Length < 2) { Respond(stream, 400, "Bad Request", null, false); return; }
					string method = parts[0].ToUpperInvariant();
					string target = parts[1];
					bool head = method == "HEAD";
					if (method != "GET" && !head) { Respond(stream, 405, "Method Not Allowed", null, false); Log(method, target, 405); return; }
					string file = MapPath(target);
					if (file == null || !File.Exists(file)) { Respond(stream, 404, "Not Found", null, head); Log(method, target, 404); return; }
					Respond(stream, 200, "OK", File.ReadAllBytes(file), head, ContentType(file));
					Log(method, target, 200);
				}
				catch (IOException) { }
				catch (SocketException) { }
			}
		}

		void Log(string method, string target, int status)
		{
			if (log != null) log(method + " " + target + " " + status);
		}

		// Reads up to the empty line; returns the request line.
		static string ReadHeaders(Stream stream)
		{
			var line = new StringBuilder();
			var lines = new List<string>();
			int b;
			while ((b = stream.ReadByte()) >= 0)
			{
				if (b == '\n')
				{
					string l = line.ToString().TrimEnd('\r');
					line.Clear();
					if (l.Length == 0) break;
					lines.Add(l);
				}
				else line.Append((char)b);
				if (line.Length > 16384) return null;
			}
			return lines.Count > 0 ? lines[0] : null;
		}

		// "/data/x.txt?dummy=1" -> <root>/data/x.txt; null for paths that leave the root.
		string MapPath(string target)
		{
			int q = target.IndexOfAny(new[] { '?', '#' });
			if (q >= 0) target = target.Substring(0, q);
			if (target.StartsWith("http://") || target.StartsWith("https://"))
			{
				int slash = target.IndexOf('/', target.IndexOf("//") + 2);
				target = slash < 0 ? "/" : target.Substring(slash);
			}
			string relative = Uri.UnescapeDataString(target).TrimStart('/');
			if (relative.Length == 0) return null;
			string full = Path.GetFullPath(Path.Combine(m_Root, relative));
			if (!full.StartsWith(m_Root + Path.DirectorySeparatorChar)) return null;
			return full;
		}

		static string ContentType(string file)
		{
			switch (Path.GetExtension(file).ToLowerInvariant())
			{
				case ".png": return "image/png";
				case ".json": return "application/json";
				case ".txt": return "text/plain; charset=utf-8";
				default: return "application/octet-stream";
			}
		}

		static void Respond(Stream stream, int status, string reason, byte[] body, bool head, string contentType = "text/plain; charset=utf-8")
		{
			if (body == null) body = Encoding.UTF8.GetBytes(status + " " + reason + "\n");
			string header = "HTTP/1.1 " + status + " " + reason + "\r\n" +
				"Content-Type: " + contentType + "\r\n" +
				"Content-Length: " + body.Length + "\r\n" +
				"Connection: close\r\n\r\n";
			byte[] h = Encoding.ASCII.GetBytes(header);
			stream.Write(h, 0, h.Length);
			if (!head) stream.Write(body, 0, body.Length);
			stream.Flush();
		}
	}
}
