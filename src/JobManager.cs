/*
 * Hosts the coroutines of every Job. The first access to instance creates the host GameObject when
 * none is in the scene, and the host survives scene loads.
 */
using UnityEngine;

public class JobManager : MonoBehaviour
{
	static JobManager _instance;
	public static JobManager instance
	{
		get
		{
			if (_instance == null)
			{
				var go = new GameObject("[JobManager]");
				DontDestroyOnLoad(go);
				_instance = go.AddComponent<JobManager>();
			}
			return _instance;
		}
	}

	void Awake()
	{
		_instance = this;
	}
}
