/*
 * Loads one scene additively in the background at a time. A static class cannot start a coroutine,
 * so BeginAsyncLoad hosts one on a temporary GameObject with a Surrogate. The coroutine stores the
 * AsyncOperation the properties read, raises onSceneLoaded, then clears it and destroys the host.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Toolbox
{
    public static class SceneLoad
    {
        #region Properties

        /// <summary>
        /// True from the start of a load until after the onSceneLoaded handlers have run.
        /// </summary>
        public static bool isLoading
        {
            get
            {
                return _asyncOperation != null;
            }
        }
        public static float progress
        {
            get
            {
                if(_asyncOperation != null)
                {
                    return _asyncOperation.progress;
                }
                else
                {
                    // Returns 0 when idle, so callers can poll without checking isLoading first.
                    return 0f;
                }
            }
        }

        #endregion

        #region Variables

        private static AsyncOperation _asyncOperation;

        #endregion

        #region Events
        public static event System.Action<string> onSceneLoaded;

        #endregion

        #region Methods

        private static IEnumerator LoadCoroutine(string scene, GameObject go)
        {
            // This runs synchronously inside StartCoroutine, so the operation is stored before
            // BeginAsyncLoad returns and an immediate second call is ignored.
            _asyncOperation	= SceneManager.LoadSceneAsync(scene, LoadSceneMode.Additive);
            
            yield return _asyncOperation;
            
            if(onSceneLoaded != null)
            {
                onSceneLoaded(scene);
            }

            _asyncOperation	= null;
            
            GameObject.Destroy(go);
        }

        public static void BeginAsyncLoad(string scene)
        {
            // Calls made while a load is running are dropped, not queued.
            if(_asyncOperation == null)
            {
                GameObject go	= new GameObject("[Toolbox.SceneLoad.Proxy]");
                MonoBehaviour mb	= go.AddComponent<Surrogate>();
                mb.StartCoroutine(LoadCoroutine(scene, go));
            }
        }
        
        public static IEnumerator WaitForLoadToFinish()
        {
            while(_asyncOperation != null)
            {
                yield return null;
            }
        }
        
        #endregion
    }
}
