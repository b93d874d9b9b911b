/*
 * Connects Unity's scene system to the Tapjoy layer once per process. The first Awake installs the
 * Android API binding, forwards scene change, load and unload events to UnityDependency, and
 * supplies accessors for scene count, active scene, scenes by index and JSON serialisation. Every
 * Scene passes through Wrap, so UnityDependency only receives SceneCompat values.
 */
using TapjoyUnity;
using TapjoyUnity.Internal;
using TapjoyUnity.Internal.UnityCompat;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace TapjoyUnity.Internal
{
    /// <summary>
    /// MonoBehaviour that will initialize Tapjoy Unity 
    /// </summary>
    public sealed class TapjoyUnityInit : MonoBehaviour
    {
        /// <summary>
        /// Static, so later instances, including ones created by new scene loads, skip the setup
        /// and the scene events are subscribed only once.
        /// </summary>
        static bool initialized;

        void Awake()
        {
            if (!initialized)
            {
                initialized = true;

                ApiBindingAndroid.Install();

                SceneManager.activeSceneChanged += (oldScene, newScene) => UnityDependency.OnActiveSceneChanged(Wrap(oldScene), Wrap(newScene));
                // The load mode is passed as its integer value.
                SceneManager.sceneLoaded += (scene, mode) => UnityDependency.OnSceneLoaded(Wrap(scene), (int)mode);
                SceneManager.sceneUnloaded += (scene) => UnityDependency.OnSceneUnloaded(Wrap(scene));

                UnityDependency.sceneCount = () => SceneManager.sceneCount;
                UnityDependency.GetActiveScene = () => Wrap(SceneManager.GetActiveScene());
                UnityDependency.GetSceneAt = (index) => Wrap(SceneManager.GetSceneAt(index));
                UnityDependency.ToJson = JsonUtility.ToJson;
            }
        }

        /// <summary>
        /// Copies the scene's handle, validity, build index, name and path into a SceneCompat when
        /// it is called.
        /// </summary>
        static SceneCompat Wrap(Scene scene)
        {
            return new SceneCompat(scene, scene.IsValid(), scene.buildIndex, scene.name, scene.path);
        }
    }
}
