/*
 * Provides coroutine helpers that wait on time, frames, conditions or other coroutines and then
 * run a callback. On first use of the class, the static constructor creates a GameObject carrying
 * a Surrogate component. That component hosts the coroutines for helpers that need a host, such as
 * UnloadUnusedAssets and WaitForCoroutineThenDoAction. The other helpers only yield, so the caller
 * must start them on its own MonoBehaviour.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Toolbox
{
	public static class Coroutines
	{
		private static MonoBehaviour _surrogate;
		public static MonoBehaviour surrogate { get { return _surrogate;}}
		
		static Coroutines()
		{
			var go = new GameObject("[Toolbox.Coroutines.Surrogate]");
			_surrogate = go.AddComponent<Surrogate>();
		}
		
		// Waits for seconds or when func returns true.
		// Func is checked every frame.
		public static IEnumerator WaitForSecondsOrCondition(float seconds, Func<bool> func)
		{
			// Checks func before each frame's wait and counts unscaled time, so slowing timeScale
			// does not stretch the wait. A value of seconds at or below 0 returns at once without
			// calling func.
			while(seconds > 0f)
			{
				if(func()) break;
				seconds -= Time.unscaledDeltaTime;
				yield return null;
			}
		}
		
		// Waits for seconds or when func returns true.
		// Executes action afterwards.
		// Func is checked every frame.
		public static IEnumerator WaitForSecondsOrConditionThenDoAction(float seconds, Func<bool> func, Action action)
		{
			// A call with exactly three arguments binds here rather than to the overload with an
			// optional deltaTime, because C# prefers a candidate that needs no default arguments.
			// This overload counts unscaled time.
			while(seconds > 0f)
			{
				if (func()) break;
				seconds -= Time.unscaledDeltaTime;
				yield return null;
			}

			action();
		}

		// Waits for seconds using Time.deltaTime unless an alternate source is given.
		public static IEnumerator WaitForSeconds(float seconds, Func<float> deltaTime = null)
		{
			float time = seconds;
			while(time > 0f)
			{
				yield return null;
				// The frame wait comes before the subtraction, so any positive duration takes at
				// least one frame.
				time -= deltaTime == null ? Time.deltaTime : deltaTime();
			}
		}

		// Waits for seconds and executes action using Time.deltaTime unless an alternate source is given.
		public static IEnumerator WaitForSecondsThenDoAction(float seconds, Action action, Func<float> deltaTime = null)
		{
			float time = seconds;
			while(time > 0f)
			{
				yield return null;
				time -= deltaTime == null ? Time.deltaTime : deltaTime();
			}
			
			action();
		}

		// Waits for a given number of frames and executes action afterwards.
		public static IEnumerator WaitForFramesThenDoAction(uint frames, Action action)
		{
			while(frames > 0)
			{
				yield return null;
				-- frames;
			}
			
			action();
		}

		// Waits for a given condition and executes action afterwards.
		public static IEnumerator WaitForConditionThenDoAction(Func<bool> func, Action action)
		{
			// wait until condition is true
			while(!func())
				yield return null;
			
			// execute action
			action();
		}

		// Waits for both seconds and a given condition and executes action afterwards.
		public static IEnumerator WaitForSecondsAndConditionThenDoAction(float seconds, Func<bool> func, Action action, Func<float> deltaTime = null)
		{
			// wait for seconds and true condition
			float time = seconds;
			// Loops until the time has run out and func is also true, so func is still checked
			// every frame after the time is over.
			while(time > 0f || !func())
			{
				yield return null;
				time -= deltaTime == null ? Time.deltaTime : deltaTime();
			}

			// execute action
			action();
		}

		// Waits for either seconds or a given condition and executes action afterwards.
		public static IEnumerator WaitForSecondsOrConditionThenDoAction(float seconds, Func<bool> func, Action action, Func<float> deltaTime = null)
		{
			// wait for either seconds or true condition (whichever comes first)
			float time = seconds;
			// If func is already true at the start, action runs in the same frame without
			// yielding.
			while(time > 0f && !func())
			{
				yield return null;
				time -= deltaTime == null ? Time.deltaTime : deltaTime();
			}

			// execute action
			action();
		}

		// Waits for coroutine to finish and executes action afterwards.
		public static IEnumerator WaitForCoroutineThenDoAction(MonoBehaviour surrogate, IEnumerator coroutine, Action action)
		{
			// A null host falls back to the shared surrogate.
			if(surrogate == null) surrogate = _surrogate;
			yield return surrogate.StartCoroutine(coroutine);
			action();
		}

		// Repeats action every frame and parameter value passed to action is lerp duration over time.
		public static IEnumerator RepeatActionForDuration(float duration, Action<float> repeatingAction, Func<float> deltaTime = null)
		{
			float time = 0f;
			// The first call always gets 0 and the last always gets 1. Example: a duration of 1
			// with 0.4 per frame gives 0, then 0.4, 0.8 and 1 on the following frames. A duration
			// of 0 gives only the first call.
			repeatingAction(0f);

			yield return null;

			while(time < duration)
			{
				time += deltaTime == null ? Time.deltaTime : deltaTime();
				float z = Mathf.Clamp01(time / duration);
				repeatingAction(z);
				yield return null;
			}
		}
		
		// Repeats action every frame and parameter value passed to action is lerp duration over time.
		// Executes finalAction after duration is done.
		public static IEnumerator RepeatActionForDurationThenDoAction(float duration, Action<float> repeatingAction, Action finalAction, Func<float> deltaTime = null)
		{
			var repeating = RepeatActionForDuration(duration, repeatingAction, deltaTime);
			// Steps the inner enumerator by hand so that both run in one coroutine, and
			// finalAction runs one frame after the last repeating call.
			while(repeating.MoveNext())
			{
				yield return repeating.Current;
			}
			
			finalAction();
		}
		
		// Alias for Resources.UnloadUnusedAssets.
		// Waits for given number of frames before unloading assets.
		public static IEnumerator UnloadUnusedAssets(int waitFrames, Action onDone = null)
		{
			while(waitFrames > 0)
			{
				--waitFrames;
				yield return null;
			}

			// After waitFrames frames, runs the other overload on the shared surrogate; a count at
			// or below 0 skips the wait.
			yield return surrogate.StartCoroutine(UnloadUnusedAssets(onDone));
		}

		// Alias for Resources.UnloadUnusedAssets.
		public static IEnumerator UnloadUnusedAssets(Action onDone = null)
		{
			var op = Resources.UnloadUnusedAssets();
			while(op.isDone == false)
			{
				yield return null;
			}

			if(onDone != null)
			{
				onDone();
			}
		}

		// Load a scene only if not already loaded.
		public static IEnumerator LoadSceneAsyncIfNotLoaded(string sceneName, LoadSceneMode mode)
		{
			var scene = SceneManager.GetSceneByName(sceneName);
			// A scene that is not loaded reports isLoaded as false, so the load starts, and
			// yielding the operation makes the caller wait until it ends.
			if(scene.isLoaded == false)
			{
				yield return SceneManager.LoadSceneAsync(sceneName, mode);
			}
		}
	} 
}
