/*
 * Creates the Tapjoy system on Start and exposes it and itself as static members. Start always
 * uses the android config whatever the platform, destroys any EditorTJ, and adds DummyTJ when that
 * config is disabled or AndroidTJ with the config otherwise.
 */
using UnityEngine;


public class TJManager : MonoBehaviour
{
  [System.Serializable]
  public class Config {
    public bool disabled;
    public string appId;
    public bool debugLogging = true;
    public bool showDefaultAlert = true;

    public override string ToString() {
      // Shows disabled, appId and showDefaultAlert, but not debugLogging.
      return string.Format ("[TJManager.Config {0} \"{1}\" {2}]", disabled, appId, showDefaultAlert);
    }
  }

  public Config editor;
  public Config iOS;
  public Config android;

  static TJManager _instance;
  public static TJManager instance {
    get {
      return _instance;
    }
  }

  static TJSystem _system;
  public static TJSystem system {
    get {
      return _system;
    }
  }

  void Awake() {
    _instance = this;
  }

  System.Collections.IEnumerator Start() {
      Config config = android;

      Destroy(GetComponent<EditorTJ>());

      if (config.disabled)
        _system = gameObject.AddComponent<DummyTJ>();
      else {
        _system = gameObject.AddComponent<AndroidTJ>();
        _system.config = config;
      }

    yield return null;
  }
}
