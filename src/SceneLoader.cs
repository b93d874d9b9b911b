/*
 * Singleton that loads one scene additively at a time through a coroutine and exposes its
 * progress. When a load finishes, it raises onSceneLoaded with the scene name. m_AsyncOperation is
 * non-null while a load runs.
 */
using System;
using System.Collections;
using UnityEngine;

[AddComponentMenu("Shared/Scene Loader")]
public class SceneLoader : MonoBehaviour
{
	public static event Action<string> onSceneLoaded;

	public static SceneLoader instance
	{
		get
		{
			return SceneLoader.m_Instance;
		}
	}

	private void Awake()
	{
		SceneLoader.m_Instance = this;
	}

	private void OnDestroy()
	{
		SceneLoader.m_Instance = null;
	}

	public float progress
	{
		get
		{
			if (this.m_AsyncOperation != null)
			{
				return this.m_AsyncOperation.progress;
			}
			return 0f;
		}
	}

	private void Start()
	{
	}

	private IEnumerator LoadCoroutine(string scene)
	{
		this.m_AsyncOperation = Application.LoadLevelAdditiveAsync(scene);
		yield return this.m_AsyncOperation;
		if (SceneLoader.onSceneLoaded != null)
		{
			SceneLoader.onSceneLoaded(scene);
		}
		// This is cleared after subscribers run, so a handler that calls LoadScene gets false.
		this.m_AsyncOperation = null;
		yield break;
	}

	public bool LoadScene(string scene)
	{
		// Returns false without queueing when a load is already running.
		if (this.m_AsyncOperation == null)
		{
			base.StartCoroutine(this.LoadCoroutine(scene));
			return true;
		}
		return false;
	}

	public IEnumerator WaitForLoadToComplete()
	{
		while (this.m_AsyncOperation != null)
		{
			yield return null;
		}
		yield break;
	}

	private static SceneLoader m_Instance;

	private AsyncOperation m_AsyncOperation;
}
