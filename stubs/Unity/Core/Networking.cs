// Stand-in for Unity's runtime: UnityEngine.Networking (UnityWebRequest, DownloadHandler,
// UnityWebRequestAsyncOperation) and the old WWW class. Real GETs through HttpClient (and file:// reads)
// run on a background task; their results are published on the main thread by UnityHost.Step.
// Only this machine is reached: a host listed in UnityHost.hostMap (or "*") is sent to the mapped base
// url, localhost/127.0.0.1 go as they are, any other host fails with "Cannot resolve destination host".
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine.Networking
{
	public class DownloadHandler : IDisposable
	{
		internal byte[] m_Data;
		public byte[] data { get { return m_Data; } }
		public string text { get { return m_Data == null ? null : Encoding.UTF8.GetString(m_Data).TrimStart('\uFEFF'); } }
		public bool isDone { get; internal set; }
		public void Dispose() { }
	}

	public class DownloadHandlerBuffer : DownloadHandler
	{
	}

	public class UnityWebRequestAsyncOperation : AsyncOperation
	{
		public UnityWebRequest webRequest { get; internal set; }
	}

	public class UnityWebRequest : IDisposable
	{
		public enum Result { InProgress, Success, ConnectionError, ProtocolError, DataProcessingError }

		public string url { get; set; }
		public string method { get; set; }
		public int timeout { get; set; }	// seconds, 0 = none
		public DownloadHandler downloadHandler { get; set; }
		public bool isDone { get; private set; }
		public Result result { get; private set; }
		public string error { get; private set; }
		public long responseCode { get; private set; }
		/// <summary>
		/// Progress jumps from 0 to 1 when the result is published. Unity reports the fraction
		/// downloaded while the transfer runs.
		/// </summary>
		public float downloadProgress { get { return isDone ? 1f : m_Fetch != null ? 0f : -1f; } }
		public bool isNetworkError { get { return result == Result.ConnectionError; } }
		public bool isHttpError { get { return result == Result.ProtocolError; } }

		Fetch m_Fetch;
		UnityWebRequestAsyncOperation m_Operation;

		public UnityWebRequest(string url, string method)
		{
			this.url = url;
			this.method = method;
		}

		public static UnityWebRequest Get(string uri) { return new UnityWebRequest(uri, "GET") { downloadHandler = new DownloadHandlerBuffer() }; }

		public UnityWebRequestAsyncOperation SendWebRequest()
		{
			if (m_Fetch != null) throw new InvalidOperationException("UnityWebRequest has already been sent; its original request cannot be sent again.");
			m_Operation = new UnityWebRequestAsyncOperation { webRequest = this };
			// The method property is never passed on, so every request goes out as a GET whatever
			// method says. Unity's UnityWebRequest sends the method set and also supports request
			// headers and upload handlers.
			m_Fetch = Fetch.Start(url, timeout, Publish);
			return m_Operation;
		}

		void Publish(Fetch f)
		{
			responseCode = f.status;
			error = f.error;
			if (downloadHandler != null)
			{
				downloadHandler.m_Data = f.body;
				downloadHandler.isDone = true;
			}
			result = f.status >= 400 ? Result.ProtocolError : f.error != null ? Result.ConnectionError : Result.Success;
			isDone = true;
			m_Operation?.SetDone();
		}

		public void Dispose()
		{
			if (m_Fetch != null && !isDone) m_Fetch.Cancel();
			downloadHandler = null;
		}

		internal static void PublishFinished() { Fetch.PublishFinished(); }
		internal static bool WaitAll(int timeoutMs) { return Fetch.WaitAll(timeoutMs); }
		internal static void ResetState() { Fetch.ResetState(); }
	}

	// One GET: runs on a task, handed back to its owner on the main thread by PublishFinished.
	internal sealed class Fetch
	{
		static readonly HttpClient s_Client = new HttpClient(new SocketsHttpHandler { UseProxy = false }) { Timeout = Timeout.InfiniteTimeSpan };
		static readonly List<Fetch> s_InFlight = new List<Fetch>();

		internal long status;
		internal string error;
		internal byte[] body;
		Task m_Task;
		Action<Fetch> m_Done;
		readonly CancellationTokenSource m_Cancel = new CancellationTokenSource();

		internal static Fetch Start(string url, int timeoutSeconds, Action<Fetch> done)
		{
			var f = new Fetch { m_Done = done };
			Uri target = Map(url, out string failure);
			// A refused url is published at once, inside SendWebRequest or the WWW constructor, so
			// isDone is already true when they return. Unity reports such a failure only on a
			// later frame.
			if (target == null)
			{
				Debug.Log("Web request to " + url + " refused: " + failure);
				f.error = failure;
				done(f);
				return f;
			}
			if (timeoutSeconds > 0) f.m_Cancel.CancelAfter(TimeSpan.FromSeconds(timeoutSeconds));
			f.m_Task = Task.Run(() => f.Run(target));
			lock (s_InFlight) s_InFlight.Add(f);
			return f;
		}

		static Uri Map(string url, out string failure)
		{
			failure = null;
			if (!Uri.TryCreate(url, UriKind.Absolute, out Uri uri)) { failure = "Cannot resolve destination host"; return null; }
			if (uri.IsFile) return uri;
			if (uri.Scheme != "http" && uri.Scheme != "https") { failure = "Unsupported Protocol"; return null; }
			if (UnityHost.hostMap.TryGetValue(uri.Host, out string mapped) || UnityHost.hostMap.TryGetValue("*", out mapped))
			{
				var b = new Uri(mapped.TrimEnd('/') + "/");
				return new Uri(b, uri.PathAndQuery.TrimStart('/'));
			}
			if (uri.IsLoopback) return uri;
			failure = "Cannot resolve destination host";
			return null;
		}

		async Task Run(Uri target)
		{
			try
			{
				if (target.IsFile)
				{
					if (!File.Exists(target.LocalPath)) { error = "Cannot connect to destination host"; return; }
					body = await File.ReadAllBytesAsync(target.LocalPath, m_Cancel.Token);
					status = 200;
					return;
				}
				using (HttpResponseMessage response = await s_Client.GetAsync(target, m_Cancel.Token))
				{
					status = (long)response.StatusCode;
					body = await response.Content.ReadAsByteArrayAsync(m_Cancel.Token);
					if (status >= 400) error = "HTTP/1.1 " + status + " " + response.ReasonPhrase;
				}
			}
			catch (OperationCanceledException) { error = "Request timeout"; status = 0; }
			catch (Exception) { error = "Cannot connect to destination host"; status = 0; }
		}

		internal void Cancel()
		{
			m_Cancel.Cancel();
			lock (s_InFlight) s_InFlight.Remove(this);
		}

		internal static void PublishFinished()
		{
			Fetch[] finished;
			lock (s_InFlight)
			{
				finished = s_InFlight.Where(f => f.m_Task.IsCompleted).ToArray();
				foreach (Fetch f in finished) s_InFlight.Remove(f);
			}
			foreach (Fetch f in finished) f.m_Done(f);
		}

		internal static bool WaitAll(int timeoutMs)
		{
			Task[] tasks;
			lock (s_InFlight) tasks = s_InFlight.Select(f => f.m_Task).ToArray();
			return Task.WaitAll(tasks, timeoutMs);
		}

		internal static void ResetState()
		{
			lock (s_InFlight)
			{
				foreach (Fetch f in s_InFlight) f.m_Cancel.Cancel();
				s_InFlight.Clear();
			}
		}
	}
}

namespace UnityEngine
{
	// The old download class: starts at construction; a coroutine that yields it waits until isDone.
	public class WWW : CustomYieldInstruction, IDisposable
	{
		readonly string m_Url;
		Networking.Fetch m_Fetch;
		byte[] m_Bytes;

		public WWW(string url)
		{
			m_Url = url;
			m_Fetch = Networking.Fetch.Start(url, 0, Publish);
		}

		void Publish(Networking.Fetch f)
		{
			m_Bytes = f.body ?? new byte[0];
			error = f.status >= 400 ? f.error.Substring("HTTP/1.1 ".Length) : f.error;
			isDone = true;
		}

		public bool isDone { get; private set; }
		public float progress { get { return isDone ? 1f : 0f; } }
		public string error { get; private set; }
		public byte[] bytes { get { return isDone ? m_Bytes : new byte[0]; } }
		public string text { get { return isDone ? Encoding.UTF8.GetString(m_Bytes).TrimStart('\uFEFF') : ""; } }
		public override bool keepWaiting { get { return !isDone; } }
		public void Dispose() { if (!isDone) m_Fetch.Cancel(); }
	}
}
