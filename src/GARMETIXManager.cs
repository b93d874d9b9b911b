using UnityEngine;
using UnityEngine.Serialization;
using System;
using System.Collections;
using Toolbox;


public class GARMETIXManager : MonoBehaviour
{
    [Serializable]
    public class Config
    {
        public bool disabled;

        public string key;

        public GARMETIX.Ads ads;

        public bool debugLogging = true;

        public bool analytics = true;

        public override string ToString()
        {
            return string.Format("[GARMETIXManager.Config {0} \"{1}\" {2} {3}]", disabled, key, ads, analytics);
        }
    }

    #region Singleton
    static GARMETIXManager _instance;

    public static GARMETIXManager instance
    {
        get { return _instance; }
    }
    #endregion

    #region System
    static GARMETIXSystem _system;

    public static GARMETIXSystem system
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
        GARMETIX.Ads ads = GARMETIX.Ads.None;
        bool analytics = true;

        Destroy(GetComponent<EditorGARMETIX>());

        if (AndroidUtils.isAmazonBuild)
        {
            config = amazon;
        } else {
            config = google;
        }

        if (config.disabled)
        {
            config = null;
            _system = gameObject.AddComponent<DummyGARMETIX>();
        }
        else
        {
            _system = gameObject.AddComponent<AndroidGARMETIX>();
            key = config.key;
            ads = config.ads;
            analytics = config.analytics;
        }

        _system.Init(key, ads, analytics);

        yield return null;
    }
}
