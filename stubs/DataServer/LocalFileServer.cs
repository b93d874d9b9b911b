// Stand-in for the game's web hosts (the data bucket that serves dv.txt and the data wad, the More Games
// and GDPR CDN, the puzzle-image and icon hosts): .NET's HttpListener on 127.0.0.1, answering GET
// and HEAD with the files of one folder by path (query strings ignored) and 404 for anything else.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;

namespace DataServer
{
	public sealed class LocalFileServer : IDisposable
	{
		readonly string m_Root;
		HttpListener m_Listener;

		// Called with one line per request, e.g. "GET /gdpr.json 200".
		public Action<string> log;

		public LocalFileServer(string rootFolder)
		{
			m_Root = Path.GetFullPath(rootFolder);
		}

		public int port { get; private set; }
		public string baseUrl { get { return "http://127.0.0.1:" + port; } }

		// Listens on 127.0.0.1:port; port 0 picks a free one (read it back from port).
		public void Start(int listenPort = 0)
		{
			if (listenPort == 0)
			{
				var probe = new TcpListener(IPAddress.Loopback, 0);
				probe.Start();
				listenPort = ((IPEndPoint)probe.LocalEndpoint).Port;
				probe.Stop();
			}
			port = listenPort;
			m_Listener = new HttpListener();
			m_Listener.Prefixes.Add(baseUrl + "/");
			m_Listener.Start();
			m_Listener.BeginGetContext(Serve, null);
		}

		public void Stop()
		{
			if (m_Listener != null && m_Listener.IsListening) m_Listener.Close();
		}

		public void Dispose() { Stop(); }

		void Serve(IAsyncResult result)
		{
			HttpListenerContext context;
			try { context = m_Listener.EndGetContext(result); m_Listener.BeginGetContext(Serve, null); }
			catch (Exception e) when (e is HttpListenerException || e is ObjectDisposedException || e is InvalidOperationException) { return; }
			HttpListenerRequest request = context.Request;
			HttpListenerResponse response = context.Response;
			string file = Path.GetFullPath(Path.Combine(m_Root, Uri.UnescapeDataString(request.Url.AbsolutePath).TrimStart('/')));
			if (request.HttpMethod != "GET" && request.HttpMethod != "HEAD") response.StatusCode = 405;
			else if (!file.StartsWith(m_Root + Path.DirectorySeparatorChar) || !File.Exists(file)) response.StatusCode = 404;
			else
			{
				byte[] body = File.ReadAllBytes(file);
				response.ContentType = Path.GetExtension(file) == ".png" ? "image/png" : "text/plain; charset=utf-8";
				response.ContentLength64 = body.Length;
				try { if (request.HttpMethod == "GET") response.OutputStream.Write(body, 0, body.Length); }
				catch (Exception e) when (e is HttpListenerException || e is IOException) { }
			}
			if (log != null) log(request.HttpMethod + " " + request.Url.PathAndQuery + " " + response.StatusCode);
			try { response.Close(); } catch (HttpListenerException) { }
		}
	}
}
