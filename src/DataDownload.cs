/*
 * Fetches a platform-specific text data file, parsed into name-to-string pairs, from a test or
 * live bucket, and keeps a copy on disk so an older version can be served when the network fails.
 * Awake picks the file name and platform folder and loads any cached copy. BeginDownload starts a
 * coroutine that first fetches a small version file and fetches the full data only when the remote
 * version number is higher than the cached one. The coroutine sets _completed when done;
 * WaitUntilCompleted polls that flag, the version getters check it, and GetText reads whichever
 * dictionary was chosen.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using Toolbox;
using UnityEngine.Networking;


public class DataDownload : MonoBehaviour
{
    /// <summary>
    /// Set by the most recent Awake and null until one has run.
    /// </summary>
    private static DataDownload _instance;

    public static DataDownload instance
    {
        get { return _instance; }
    }

    public string testBucketUrl;
    public string liveBucketUrl;

    public DataAsset dataAsset;

    [Space(10)]
    public DevelopmentSettings developmentSettings;

    /// <summary>
    /// Copy loaded from disk in Awake, used as the fallback during the download and released once
    /// the download finishes.
    /// </summary>
    private Dictionary<string, string> _cachedWadDic;
    /// <summary>
    /// Dictionary served to callers; it stays null when neither the download nor the cache produced
    /// one.
    /// </summary>
    private Dictionary<string, string> _wadDic;

    public float versionTimeOutSeconds = 10f;
    public float dataTimeOutSeconds = 60f;

    private bool _completed;
    private string _wadName;
    private string _platform;
    private string _cacheFilePath;
    private System.Text.Encoding _encoding = System.Text.Encoding.UTF8;

    [System.Serializable]
    public class DevelopmentSettings
    {
        public bool noCachedData;
        public bool versionDownloadFail;
        public bool dataDownloadFail;
        public bool useLiveBucket;
    }

    public bool isValid
    {
        get { return _wadDic != null; }
    }

    private void Awake()
    {
        _instance = this;
        DontDestroyOnLoad(gameObject);

        // OSX and Windows use the iOS file and folder when their own asset is unset. On any other
        // platform id no case matches, so _wadName and _platform stay null.
        switch (UnityPlatform.id)
        {
            case UnityPlatform.Id.UNITY_IPHONE:
                _wadName = dataAsset.iOS.name;
                _platform = "ios";
                break;
            case UnityPlatform.Id.UNITY_ANDROID:
                _wadName = dataAsset.android.name;
                _platform = "android";
                break;
            case UnityPlatform.Id.UNITY_WP8:
                _wadName = dataAsset.wp8.name;
                _platform = "wp8";
                break;
            case UnityPlatform.Id.UNITY_STANDALONE_OSX:
                _wadName = (dataAsset.osx == null) ? dataAsset.iOS.name : dataAsset.osx.name;
                _platform = (dataAsset.osx == null) ? "ios" : "osx";
                break;
            case UnityPlatform.Id.UNITY_STANDALONE_WIN:
                _wadName = (dataAsset.win == null) ? dataAsset.iOS.name : dataAsset.win.name;
                _platform = (dataAsset.win == null) ? "ios" : "win";
                break;
            case UnityPlatform.Id.UNITY_METRO:
                _wadName = dataAsset.w8Store.name;
                _platform = "w8";
                break;
        }

        _cacheFilePath = string.Format("{0}/{1}", Application.persistentDataPath, _wadName);
        if (File.Exists(_cacheFilePath))
        {
            string wadDataString = File.ReadAllText(_cacheFilePath, _encoding);
            _cachedWadDic = ParseWad(wadDataString);
        }

        // Trimmed so stray whitespace does not end up inside the URLs that BuildUrl builds.
        testBucketUrl = testBucketUrl.Trim();
        liveBucketUrl = liveBucketUrl.Trim();
    }

    public void BeginDownload(bool isLive)
    {
        // Call this once and then wait with WaitUntilCompleted, because the version getters return
        // null or 0 until the coroutine finishes.
        StartCoroutine(DownloadCR(isLive));
    }

    public IEnumerator WaitUntilCompleted()
    {
        // Polls once per frame and never ends if BeginDownload was not called.
        while (!_completed)
        {
            yield return null;
        }
    }

    public string GetVersion()
    {
        return (_completed && isValid) ? GetVersion(_wadDic) : null;
    }

    public int GetVersionAsInt()
    {
        return (_completed && isValid) ? GetVersionAsInt(_wadDic) : 0;
    }

    /**
    * Gets a piece of text data using its name.
    */
    public string GetText(string name)
    {
        // Returns null both when no data is loaded and when the name is missing, so callers cannot
        // tell the two cases apart.
        if (!isValid)
            return null;

        bool contains = _wadDic.ContainsKey(name);
        string text = null;
        if (contains)
            text = _wadDic[name];

        return text;
    }

    IEnumerator DownloadCR(bool isLive)
    {
        bool wait = true;
        // Stays zero when there is no cache, so any positive remote version triggers a full
        // download.
        int cachedDataVersion = 0;
        bool downloadWad = false;
        if (_cachedWadDic != null)
            cachedDataVersion = GetVersionAsInt(_cachedWadDic);

        // We always start by downloading the version number.
        Download.BeginDownload(
            BuildUrl(_platform, _wadName, isLive, false),
            versionTimeOutSeconds,
            null,
            (bool success, UnityWebRequest www, object context) =>
            {
                if (success)
                {
                    int version = 0;
                    try
                    {
                    // A body that is not an integer is logged and treated as version 0, which
                    // never exceeds the cached version, so the cache is kept.
                    version = int.Parse(www.GetText());
                    }
                    catch (System.Exception e)
                    {
                        Debug.LogException(e);
                        Debug.LogError(www.GetText());
                        version = 0;
                    }

                    // Example: with cached version 12, a remote version of 13 fetches the data,
                    // while a remote version of 12 or 11 keeps the cache.
                    if (version > cachedDataVersion)
                        downloadWad = true;
                    else
                        _wadDic = _cachedWadDic;
                }
                else
                {
                    // On failure the cache is used, which leaves _wadDic null if there was no
                    // cache.
                    _wadDic = _cachedWadDic;
                }
                wait = false;
            });
        
        // Resumes only after the callback clears wait; the second request reuses the same flag
        // after resetting it.
        while (wait)
            yield return null;

        if (downloadWad)
        {
            wait = true;
            Download.BeginDownload(
                BuildUrl(_platform, _wadName, isLive, true),
                dataTimeOutSeconds,
                null,
                (bool success, UnityWebRequest www, object context) =>
                {
                    // An empty body counts as a failure, so an empty file never replaces the
                    // cache.
                    if (success && www.GetText().Length > 0)
                    {
                        string wadDataString = www.GetText();
                        // The parsed result is used for this session even if writing the cache
                        // below fails; that failure is only logged.
                        _wadDic = ParseWad(wadDataString);
                        try
                        {
                            File.WriteAllText(_cacheFilePath, wadDataString, _encoding);
                        }
                        catch (System.Exception e)
                        {
                            Debug.LogException(e);
                        }
                    }
                    else if (_cachedWadDic != null)
                    {
                        // With no cache, _wadDic stays null here and isValid reports false.
                        _wadDic = _cachedWadDic;
                    }
                    wait = false;
                });
            while (wait)
                yield return null;
        }

        _completed = true;
        // The cache dictionary is dropped once _wadDic holds the chosen data.
        _cachedWadDic = null;
    }

    private string BuildUrl(string platform, string name, bool isLive, bool isWad)
    {
        // Example: for a live request on android with name W, the version file is
        // <liveBucketUrl>/data/android/W/live/dv.txt?dummy=<ticks>, and the data file uses W.txt
        // in place of dv.txt. The tick count gives each request a distinct URL, so caches keyed on
        // the URL do not return an older response.
        return string.Format(
                    "{0}/data/{1}/{2}/{3}/{4}.txt?dummy={5}",
                    isLive ? liveBucketUrl : testBucketUrl,
                    platform, name,
                    isLive ? "live" : "test",
                    isWad ? name : "dv",
                    System.DateTime.Now.Ticks);
    }

    private Dictionary<string, string> ParseWad(string wad)
    {
        // Passes null for both extra TextWad arguments; a null result is passed straight through.
        Dictionary<string, string> dic = TextWad.ParseWad(wad, null, null);
        if (dic == null)
            return null;

        return dic;
    }

    private string GetVersion(Dictionary<string, string> dic)
    {
        string version = null;

        if (dic.ContainsKey("version"))
            version = dic["version"];

        return version;
    }

    private int GetVersionAsInt(Dictionary<string, string> dic)
    {
        int versionNumber = 0;
        string versionString = GetVersion(dic);
        // A missing or non-integer version gives 0. For example, "13" gives 13, but "1.3" gives 0
        // because TryParse sets the output to 0 on failure.
        if (versionString != null)
            int.TryParse(versionString, out versionNumber);
        return versionNumber;
    }
}
