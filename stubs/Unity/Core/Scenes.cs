// Stand-in for Unity's runtime: UnityEngine.SceneManagement. A scene is the set of root objects made by
// the builder that UnityHost.RegisterScene gave for its name; loads run at the start of the next frame.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode { Single = 0, Additive = 1 }

	internal sealed class SceneData
	{
		internal int handle;
		internal string name;
		internal int buildIndex;
		internal bool isLoaded;
	}

	public struct Scene : IEquatable<Scene>
	{
		internal readonly SceneData m_Data;
		internal Scene(SceneData data) { m_Data = data; }

		public int handle { get { return m_Data?.handle ?? 0; } }
		public string name { get { return m_Data?.name; } }
		/// <summary>
		/// Unity gives the scene asset's real path; here it is always built from Assets/Scenes and
		/// the name, or empty when buildIndex is below zero.
		/// </summary>
		public string path { get { return m_Data == null || m_Data.buildIndex < 0 ? "" : "Assets/Scenes/" + m_Data.name + ".unity"; } }
		public int buildIndex { get { return m_Data?.buildIndex ?? -1; } }
		public bool isLoaded { get { return m_Data != null && m_Data.isLoaded; } }
		public bool IsValid() { return m_Data != null; }

		public bool Equals(Scene other) { return m_Data == other.m_Data; }
		public override bool Equals(object obj) { return obj is Scene s && Equals(s); }
		public override int GetHashCode() { return handle; }
	}

	public static class SceneManager
	{
		internal static readonly List<SceneData> s_Loaded = new List<SceneData>();
		internal static SceneData s_Active;
		internal static SceneData s_Building;
		internal static List<GameObject> s_Built;	// objects made by the scene builder that is running
		static readonly List<Action> s_Pending = new List<Action>();
		static int s_NextHandle;

		public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;
		public static event UnityAction<Scene> sceneUnloaded;
		public static event UnityAction<Scene, Scene> activeSceneChanged;

		public static int sceneCount { get { return s_Loaded.Count; } }
		public static Scene GetActiveScene() { return new Scene(s_Active); }
		public static Scene GetSceneAt(int index)
		{
			if (index < 0 || index >= s_Loaded.Count) throw new ArgumentException("Invalid scene index " + index);
			return new Scene(s_Loaded[index]);
		}
		public static Scene GetSceneByName(string name) { return new Scene(s_Loaded.FirstOrDefault(s => s.name == name)); }

		public static void LoadScene(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
		{
			if (Known(sceneName)) s_Pending.Add(() => LoadNow(sceneName, mode));
		}

		public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
		{
			if (!Known(sceneName)) return null;
			var op = new AsyncOperation();
			// The whole load, then SetDone, runs in one go during the next Step's pending pass,
			// where Unity may spread an async load over several frames.
			s_Pending.Add(() => { LoadNow(sceneName, mode); op.SetDone(); });
			return op;
		}

		public static AsyncOperation UnloadSceneAsync(string sceneName)
		{
			// Unity refuses to unload the only loaded scene; here it is unloaded and the active
			// scene becomes invalid.
			SceneData data = s_Loaded.FirstOrDefault(s => s.name == sceneName);
			if (data == null)
			{
				Debug.LogError("Scene to unload is invalid: " + sceneName);
				return null;
			}
			var op = new AsyncOperation();
			s_Pending.Add(() => { Unload(data); op.SetDone(); });
			return op;
		}

		static bool Known(string sceneName)
		{
			if (sceneName != null && UnityHost.s_SceneBuilders.ContainsKey(sceneName)) return true;
			Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings or the AssetBundle has not been loaded.");
			return false;
		}

		internal static void ProcessPending()
		{
			Action[] pending = s_Pending.ToArray();
			s_Pending.Clear();
			foreach (Action a in pending) a();
		}

		internal static void LoadNow(string sceneName, LoadSceneMode mode)
		{
			if (!Known(sceneName)) return;
			KeyValuePair<int, Action> entry = UnityHost.s_SceneBuilders[sceneName];
			bool first = s_NextHandle == 0;
			if (first) UnityHost.RunRuntimeInitializers(RuntimeInitializeLoadType.BeforeSceneLoad);
			SceneData oldActive = s_Active;
			if (mode == LoadSceneMode.Single)
			{
				foreach (GameObject go in UnityHost.AllGameObjects())
					if (!go.m_Destroyed && go.transform.parent == null && go.m_Scene != UnityHost.DontDestroyScene) UnityHost.DestroyNow(go);
				foreach (SceneData old in s_Loaded.ToArray()) MarkUnloaded(old);
			}
			var data = new SceneData { handle = ++s_NextHandle, name = sceneName, buildIndex = entry.Key };
			s_Loaded.Add(data);
			if (mode == LoadSceneMode.Single || s_Active == null) s_Active = data;
			// Like a scene file, the builder's objects get Awake/OnEnable only after all of them exist
			// and their fields are set.
			SceneData outer = s_Building;
			List<GameObject> outerBuilt = s_Built;
			s_Building = data;
			s_Built = new List<GameObject>();
			try { entry.Value?.Invoke(); }
			catch (Exception e) { UnityHost.ReportException(e); }
			var built = new HashSet<GameObject>(s_Built);
			List<GameObject> order = s_Built;
			s_Built = outerBuilt;
			foreach (GameObject go in order) go.m_Suspended = false;
			foreach (GameObject go in order)
				if (go.transform.parent == null || !built.Contains(go.transform.parent.gameObject)) UnityHost.ApplyActivation(go);
			s_Building = outer;
			data.isLoaded = true;
			if (s_Active != oldActive) activeSceneChanged?.Invoke(new Scene(oldActive), new Scene(s_Active));
			sceneLoaded?.Invoke(new Scene(data), mode);
			if (first) UnityHost.RunRuntimeInitializers(RuntimeInitializeLoadType.AfterSceneLoad);
		}

		static void Unload(SceneData data)
		{
			if (!s_Loaded.Contains(data)) return;
			foreach (GameObject go in UnityHost.AllGameObjects())
				if (!go.m_Destroyed && go.transform.parent == null && go.m_Scene == data) UnityHost.DestroyNow(go);
			MarkUnloaded(data);
			if (s_Active == data)
			{
				s_Active = s_Loaded.FirstOrDefault();
				activeSceneChanged?.Invoke(new Scene(data), new Scene(s_Active));
			}
		}

		static void MarkUnloaded(SceneData data)
		{
			s_Loaded.Remove(data);
			data.isLoaded = false;
			sceneUnloaded?.Invoke(new Scene(data));
		}

		internal static void ResetState()
		{
			s_Loaded.Clear();
			s_Pending.Clear();
			s_Active = s_Building = null;
			s_NextHandle = 0;
		}
	}
}
