// Helper shared by the SDK stand-ins in this folder (not an SDK itself). Native mobile plugins answer
// on a later frame, through UnitySendMessage to a GameObject of the game; this hidden MonoBehaviour
// does the same for the stand-ins: Later() runs a callback on the next frame, SendToObject() calls a
// method by name on every GameObject with the given name.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace SdkStandIns
{
	internal sealed class SdkRunner : MonoBehaviour
	{
		static SdkRunner instance;
		List<Action> pending = new List<Action>();

		public static void Later(Action action)
		{
			if (instance == null)
			{
				var go = new GameObject("[SDK stand-ins]");
				DontDestroyOnLoad(go);
				instance = go.AddComponent<SdkRunner>();
			}
			instance.pending.Add(action);
		}

		public static void SendToObject(string objectName, string method, object value)
		{
			var done = new HashSet<GameObject>();
			foreach (var behaviour in FindObjectsOfType<MonoBehaviour>())
			{
				if (behaviour.gameObject.name == objectName && done.Add(behaviour.gameObject))
					behaviour.SendMessage(method, value);
			}
		}

		void Update()
		{
			var run = pending;
			pending = new List<Action>();
			foreach (var action in run)
				action();
		}
	}
}
