/*
 * Picks the Flurry back end at startup and publishes it, with its config, through static
 * accessors. Awake stores the instance. Start destroys any EditorFlurry component and takes the
 * amazon or google config according to AndroidUtils.isAmazonBuild. It then adds DummyFlurry when
 * that config is disabled, clearing config, or AndroidFlurry otherwise. Last, it calls Init on the
 * new system with the config's key, ad mode and analytics flag.
 */
using UnityEngine;
using UnityEngine.Serialization;
using System;
using System.Collections;
using Toolbox;


public class FlurryManager : MonoBehaviour
{
    [Serializable]
    public class Config
    {
        public bool disabled;

        public string key;

        public Flurry.Ads ads;

        public bool debugLogging = true;

        public bool analytics = true;

        public override string ToString()
        {
            return string.Format("[FlurryManager.Config {0} \"{1}\" {2} {3}]", disabled, key, ads, analytics);
        }
    }

    #region Singleton
    static FlurryManager _instance;

    public static FlurryManager instance
    {
        get { return _instance; }
    }
    #endregion

    #region System
    static FlurrySystem _system;

    public static FlurrySystem system
    {
        get { return _system; }
    }
    #endregion

    #region Config
    public static Config config
    {
        get;
        private set;
    }
    #endregion

    public Config editor;
    public Config iOS;
    [FormerlySerializedAs("android")]
    public Config google;
    public Config amazon;
    public Config wp8;

    void Awake()
    {
        _instance = this;
    }

    IEnumerator Start()
    {
        string key = null;
        Flurry.Ads ads = Flurry.Ads.None;
        bool analytics = true;

        Destroy(GetComponent<EditorFlurry>());

        if (AndroidUtils.isAmazonBuild)
        {
            config = amazon;
        } else {
            config = google;
        }

        if (config.disabled)
        {
            // On this path Init gets the defaults set above: a null key, Flurry.Ads.None and
            // analytics true. FlurryManager.config stays null from here on.
            config = null;
            _system = gameObject.AddComponent<DummyFlurry>();
        }
        else
        {
            _system = gameObject.AddComponent<AndroidFlurry>();
            key = config.key;
            ads = config.ads;
            analytics = config.analytics;
        }

        _system.Init(key, ads, analytics);

        // All setup runs before this yield, so the system exists as soon as Start has been
        // entered.
        yield return null;
    }
}
