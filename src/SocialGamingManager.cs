/*
 * Chooses and creates the social gaming system on Start and exposes it and itself as static
 * members. Amazon builds use the Android settings and AndroidSocialGaming, others the Google
 * settings and GoogleSocialGaming; a disabled setting gives DummySocialGaming instead. The editor
 * components are destroyed in both cases, and only the chosen settings are read.
 */
using UnityEngine;

public class SocialGamingManager: MonoBehaviour
{
	[System.Serializable]
	public class Settings
	{
		public bool disabled;
		public bool debugLogging = true;
		
		public override string ToString () {
			// Shows only the disabled flag.
			return string.Format ("[SocialGamingManager.Settings: {0}]", disabled);
		}
  }

  public Settings editor;
  public Settings iOS;
  public Settings Android;
  public Settings Google;

  private static SocialGamingManager _instance;
  public static SocialGamingManager instance {
    get {
      return _instance;
    }
  }

  private static SocialGamingSystem _system;
  public static SocialGamingSystem system {
    get {
      return _system;
    }
  }

  private void Awake() {
    _instance = this;
  }

  private System.Collections.IEnumerator Start() {
    if (AndroidUtils.isAmazonBuild) {
      Settings settings = Android;

      Destroy(GetComponent<EditorSocialGaming>());
      Destroy(GetComponent<EditorSocialGamingTestData>());

      if (settings.disabled)
        _system = gameObject.AddComponent<DummySocialGaming>();
      else {
        _system = gameObject.AddComponent<AndroidSocialGaming>();
        // Settings are assigned after AddComponent, which has already run the new component's
        // Awake, so Awake cannot read them; the dummy gets none.
        _system.settings = settings;
      }
    } else {
      Settings settings = Google;

      Destroy(GetComponent<EditorSocialGaming>());
      Destroy(GetComponent<EditorSocialGamingTestData>());

      if (settings.disabled)
        _system = gameObject.AddComponent<DummySocialGaming>();
      else {
        _system = gameObject.AddComponent<GoogleSocialGaming>();
        _system.settings = settings;
      }
    }

    yield return null;
	}
}
