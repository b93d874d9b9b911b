// Stand-in for Unity's runtime: the player loop and the host API that drives it (no Unity equivalent;
// the start program and the tests call it). Step runs one frame in Unity's order: time, input, finished
// web requests, pending scene loads, Start, Update, coroutines, LateUpdate, WaitForEndOfFrame, Destroy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public static class UnityHost
	{
		// ---- Settings (kept by Reset) ----
		public static string persistentDataPath = Path.Combine(Path.GetTempPath(), "unityhost-persistent");
		public static string resourcesPath = FindResourcesFolder();
		/// <summary>
		/// Screen.width and Screen.height return these settings, not a measured display as in
		/// Unity.
		/// </summary>
		public static int screenWidth = 1080;
		public static int screenHeight = 1920;
		public static SystemLanguage systemLanguage = SystemLanguage.English;
		public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		public static Dictionary<string, string> hostMap = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
		public static Action<string> onOpenURL;
		public static bool logEnabled = true;
		public static string applicationIdentifier = "com.valterix.wbpc";

		// ---- Results the host can read (cleared by Reset) ----
		public static List<string> openedUrls = new List<string>();
		public static bool quitRequested;
		public static bool movedToBackground;	// the activity's moveTaskToBack was called (Android back key on the front end)
		public static List<Exception> exceptions = new List<Exception>();	// thrown by messages and coroutines

		// ---- Engine state ----
		static readonly List<GameObject> s_GameObjects = new List<GameObject>();
		static readonly List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
		internal static readonly List<ScriptableObject> s_Assets = new List<ScriptableObject>();
		internal static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
		static readonly List<KeyValuePair<Object, float>> s_DestroyQueue = new List<KeyValuePair<Object, float>>();
		internal static readonly Dictionary<string, KeyValuePair<int, Action>> s_SceneBuilders = new Dictionary<string, KeyValuePair<int, Action>>();
		internal static readonly SceneData DontDestroyScene = new SceneData { handle = -1, name = "DontDestroyOnLoad", buildIndex = -1, isLoaded = true };
		static readonly HashSet<RuntimeInitializeLoadType> s_InitsDone = new HashSet<RuntimeInitializeLoadType>();
		static bool s_InStep;

		public static void RegisterScene(string name, Action build)
		{
			int index = s_SceneBuilders.TryGetValue(name, out var old) ? old.Key : s_SceneBuilders.Count;
			s_SceneBuilders[name] = new KeyValuePair<int, Action>(index, build);
		}

		public static void LoadFirstScene(string name) { SceneManager.LoadNow(name, LoadSceneMode.Single); }

		/// <summary>
		/// Unlike Unity's loop, no FixedUpdate, physics step or OnGUI runs, and the frame's length
		/// is the deltaTime passed in rather than measured time.
		/// </summary>
		public static void Step(float deltaTime = 1f / 60f)
		{
			if (s_InStep) throw new InvalidOperationException("UnityHost.Step called from inside a frame.");
			s_InStep = true;
			try
			{
				Time.Advance(deltaTime);
				Input.BeginFrame();
				Networking.UnityWebRequest.PublishFinished();
				SceneManager.ProcessPending();
				foreach (MonoBehaviour mb in s_Behaviours.ToArray())
				{
					if (mb.m_Started || !CanRun(mb)) continue;
					mb.m_Started = true;
					if (Send(mb, "Start") is IEnumerator routine && CanRun(mb)) mb.StartCoroutine(routine);
				}
				foreach (MonoBehaviour mb in s_Behaviours.ToArray())
					if (mb.m_Started && CanRun(mb)) Send(mb, "Update");
				ResumeCoroutines(false);
				foreach (MonoBehaviour mb in s_Behaviours.ToArray())
					if (mb.m_Started && CanRun(mb)) Send(mb, "LateUpdate");
				ResumeCoroutines(true);
				ProcessDestroyQueue();
				Input.EndFrame();
			}
			finally { s_InStep = false; }
		}

		// Destroys every object (with OnDisable/OnDestroy) and clears the engine's state; settings and
		// registered scenes stay. PlayerPrefs are read from their file again at the next use.
		public static void Reset()
		{
			foreach (GameObject go in s_GameObjects.Where(g => g.transform.parent == null).ToArray()) DestroyNow(go);
			foreach (ScriptableObject so in s_Assets.ToArray()) DestroyNow(so);
			s_GameObjects.Clear();
			s_Behaviours.Clear();
			s_Assets.Clear();
			s_Coroutines.Clear();
			s_DestroyQueue.Clear();
			s_InitsDone.Clear();
			SceneManager.ResetState();
			Time.ResetState();
			Input.ResetState();
			PlayerPrefs.ResetCache();
			Resources.ResetCache();
			Networking.UnityWebRequest.ResetState();
			openedUrls.Clear();
			quitRequested = false;
			movedToBackground = false;
			exceptions.Clear();
		}

		// ---- Input feed ----
		public static void SetTouches(params Touch[] touches) { Input.s_PendingTouches = touches ?? new Touch[0]; }
		public static void PressKey(KeyCode key) { Input.s_PendingKeys.Add(key); }

		// ---- Application events ----
		public static void SetPause(bool paused) { Broadcast("OnApplicationPause", paused); activityPaused?.Invoke(paused); }
		// The activity's own pause and resume, for the SDK stand-ins that follow it as native plugins do.
		internal static event Action<bool> activityPaused;
		public static void SetFocus(bool focused) { Broadcast("OnApplicationFocus", focused); }

		// Blocks until the web requests in flight have finished (the next Step publishes them).
		public static bool WaitForRequests(int timeoutMs = 10000) { return Networking.UnityWebRequest.WaitAll(timeoutMs); }

		// Creates a ScriptableObject as an asset load does: fields set by setup before Awake/OnEnable.
		public static T CreateAsset<T>(Action<T> setup) where T : ScriptableObject
		{
			var so = (T)New(typeof(T));
			setup?.Invoke(so);
			AssetLoaded(so);
			return so;
		}

		// ---- Internals used by the other engine files ----
		internal static SceneData SceneForNewObjects { get { return SceneManager.s_Building ?? SceneManager.s_Active; } }
		internal static GameObject[] AllGameObjects() { return s_GameObjects.ToArray(); }

		internal static object New(Type type)
		{
			object o;
			try { o = Activator.CreateInstance(type, true); }
			catch (MissingMethodException) { o = RuntimeHelpers.GetUninitializedObject(type); }
			catch (TargetInvocationException e) { throw e.InnerException; }
			if (o is Object uo) uo.NewInstanceID();
			return o;
		}

		internal static void GameObjectCreated(GameObject go) { s_GameObjects.Add(go); }
		internal static void ComponentAdded(Component c) { if (c is MonoBehaviour mb) s_Behaviours.Add(mb); }

		internal static void AssetLoaded(ScriptableObject so)
		{
			s_Assets.Add(so);
			Send(so, "Awake");
			Send(so, "OnEnable");
		}

		static bool CanRun(MonoBehaviour mb)
		{
			return !mb.m_Destroyed && mb.m_Enabled && mb.m_Awoken && mb.m_GameObject.activeInHierarchy;
		}

		// Awake (once) and OnEnable for a component whose GameObject is active.
		internal static void WakeComponent(Component c)
		{
			if (!(c is MonoBehaviour mb) || mb.m_Destroyed) return;
			if (!mb.m_Awoken)
			{
				mb.m_Awoken = true;
				Send(mb, "Awake");
			}
			if (mb.m_Enabled && !mb.m_Destroyed && mb.m_GameObject.m_ActiveApplied) Send(mb, "OnEnable");
		}

		// Brings the components of go and its children in line with activeInHierarchy.
		internal static void ApplyActivation(GameObject go)
		{
			if (go.m_Destroyed) return;
			bool now = go.activeInHierarchy;
			if (now != go.m_ActiveApplied)
			{
				go.m_ActiveApplied = now;
				foreach (Component c in go.m_Components.ToArray())
				{
					if (c.m_Destroyed || !(c is MonoBehaviour mb)) continue;
					if (now) WakeComponent(mb);
					else
					{
						if (mb.m_Awoken && mb.m_Enabled) Send(mb, "OnDisable");
						Coroutine.Stop(mb, x => true);
					}
				}
			}
			foreach (Transform child in go.transform.m_Children.ToArray()) ApplyActivation(child.gameObject);
		}

		static void ResumeCoroutines(bool endOfFrame)
		{
			foreach (Coroutine c in s_Coroutines.ToArray())
			{
				if (c.m_Done) continue;
				if (!c.OwnerAlive()) c.Finish(false);
				else if (c.Ready(endOfFrame)) c.Advance();
			}
		}

		// ---- Messages: found by name on the script's own classes, public or private, cached per type ----
		static readonly Dictionary<(Type, string), MethodInfo> s_Messages = new Dictionary<(Type, string), MethodInfo>();
		static readonly HashSet<Type> s_EngineBases = new HashSet<Type> { typeof(Object), typeof(Component), typeof(Behaviour), typeof(MonoBehaviour), typeof(ScriptableObject), typeof(object) };

		/// <summary>
		/// Only a parameterless method or one taking a single bool is matched, so messages Unity
		/// sends with other parameters, such as collision callbacks, never arrive here.
		/// </summary>
		internal static MethodInfo FindMessage(Type type, string name)
		{
			if (s_Messages.TryGetValue((type, name), out MethodInfo found)) return found;
			for (Type t = type; t != null && !s_EngineBases.Contains(t) && found == null; t = t.BaseType)
			{
				var candidates = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.Where(m => m.Name == name && !m.IsGenericMethodDefinition).ToList();
				found = candidates.FirstOrDefault(m => m.GetParameters().Length == 0)
					?? candidates.FirstOrDefault(m => m.GetParameters().Length == 1 && m.GetParameters()[0].ParameterType == typeof(bool));
			}
			s_Messages[(type, name)] = found;
			return found;
		}

		internal static object Send(Object target, string message, bool arg = false)
		{
			MethodInfo m = FindMessage(target.GetType(), message);
			if (m == null) return null;
			try { return m.Invoke(target, m.GetParameters().Length == 0 ? null : new object[] { arg }); }
			catch (TargetInvocationException e) { ReportException(e.InnerException); return null; }
		}

		static void Broadcast(string message, bool arg)
		{
			foreach (MonoBehaviour mb in s_Behaviours.ToArray())
				if (mb.m_Awoken && !mb.m_Destroyed && mb.m_GameObject.activeInHierarchy) Send(mb, message, arg);
		}
		/// <summary>
		/// Only OnApplicationQuit goes out; Unity's quit then also disables and destroys every
		/// object, which here happens only through Reset.
		/// </summary>
		internal static void BroadcastQuit() { Broadcast("OnApplicationQuit", false); }

		internal static void ReportException(Exception e)
		{
			while (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
			exceptions.Add(e);
			Debug.LogException(e);
		}

		// ---- Destroy ----
		internal static void QueueDestroy(Object obj, float delay)
		{
			if (delay <= 0f) obj.m_DestroyPending = true;
			s_DestroyQueue.Add(new KeyValuePair<Object, float>(obj, delay <= 0f ? float.NegativeInfinity : Time.time + delay));
		}

		static void ProcessDestroyQueue()
		{
			for (int guard = 0; guard < 100; guard++)
			{
				var due = s_DestroyQueue.Where(p => p.Value <= Time.time).ToList();
				if (due.Count == 0) return;
				s_DestroyQueue.RemoveAll(p => p.Value <= Time.time);
				foreach (var p in due) if (p.Key) DestroyNow(p.Key);
			}
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj.m_Destroyed) return;
			switch (obj)
			{
				case GameObject go:
					var all = go.GetComponentsInChildren<Transform>(true).Select(t => t.gameObject).ToList();
					foreach (GameObject g in all)
					{
						if (!g.m_ActiveApplied) continue;
						g.m_ActiveApplied = false;
						foreach (MonoBehaviour mb in g.m_Components.OfType<MonoBehaviour>().ToArray())
						{
							if (mb.m_Awoken && mb.m_Enabled && !mb.m_Destroyed) Send(mb, "OnDisable");
							Coroutine.Stop(mb, x => true);
						}
					}
					foreach (GameObject g in all)
						foreach (Component c in g.m_Components.ToArray()) DestroyComponent(c);
					foreach (GameObject g in all)
					{
						g.m_Destroyed = true;
						s_GameObjects.Remove(g);
					}
					go.transform.m_Parent?.m_Children.Remove(go.transform);
					break;
				case Transform t:
					Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
					break;
				case Component c:
					if (c is MonoBehaviour mb2 && mb2.m_Awoken && mb2.m_Enabled && c.m_GameObject.m_ActiveApplied) Send(mb2, "OnDisable");
					DestroyComponent(c);
					c.m_GameObject.m_Components.Remove(c);
					break;
				case ScriptableObject so:
					Send(so, "OnDisable");
					Send(so, "OnDestroy");
					s_Assets.Remove(so);
					so.m_Destroyed = true;
					break;
				default:
					obj.m_Destroyed = true;
					break;
			}
		}

		static void DestroyComponent(Component c)
		{
			if (c.m_Destroyed) return;
			if (c is MonoBehaviour mb)
			{
				Coroutine.Stop(mb, x => true);
				if (mb.m_Awoken) Send(mb, "OnDestroy");
				s_Behaviours.Remove(mb);
			}
			c.m_Destroyed = true;
		}

		// ---- [RuntimeInitializeOnLoadMethod] static methods of the loaded assemblies ----
		internal static void RunRuntimeInitializers(RuntimeInitializeLoadType when)
		{
			// Each load type runs once until Reset; Unity also has earlier load types such as
			// SubsystemRegistration and AfterAssembliesLoaded, which the enum here lacks.
			if (!s_InitsDone.Add(when)) return;
			foreach (Assembly asm in AppDomain.CurrentDomain.GetAssemblies())
			{
				string n = asm.GetName().Name;
				if (asm.IsDynamic || n.StartsWith("System") || n.StartsWith("Microsoft") || n.StartsWith("Newtonsoft") || n.StartsWith("xunit") || n == "mscorlib" || n == "netstandard") continue;
				Type[] types;
				try { types = asm.GetTypes(); }
				catch (ReflectionTypeLoadException e) { types = e.Types.Where(t => t != null).ToArray(); }
				foreach (Type t in types)
					foreach (MethodInfo m in t.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						var attr = m.GetCustomAttribute<RuntimeInitializeOnLoadMethodAttribute>();
						if (attr == null || attr.loadType != when || m.GetParameters().Length != 0 || m.ContainsGenericParameters) continue;
						try { m.Invoke(null, null); }
						catch (TargetInvocationException e) { ReportException(e.InnerException); }
					}
			}
		}

		static string FindResourcesFolder()
		{
			foreach (string start in new[] { Directory.GetCurrentDirectory(), AppContext.BaseDirectory })
				for (DirectoryInfo d = new DirectoryInfo(start); d != null; d = d.Parent)
				{
					string candidate = Path.Combine(d.FullName, "Resources");
					if (Directory.Exists(candidate)) return candidate;
				}
			return Path.Combine(Directory.GetCurrentDirectory(), "Resources");
		}
	}
}
