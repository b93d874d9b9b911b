using UnityEngine;
using System;
using System.Collections.Generic;
using Toolbox;

public abstract class GARMETIXSystem : MonoBehaviour
{
    protected GARMETIX.Ads _ads;

    public bool isFetchingAd
    {
        get { return spaceBeingFetched != null; }
    }

    public bool isCheckingAd
    {
        get { return spaceBeingChecked != null; }
    }

    public bool isShowingAd
    {
        get;
        private set;
    }

    public string spaceBeingFetched
    {
        get;
        private set;
    }

    public string spaceBeingChecked
    {
        get;
        private set;
    }

    public bool isDummy
    {
        get { return GetType() == typeof(DummyGARMETIX); }
    }

    protected virtual void Awake()
    {
        isShowingAd = false;
        spaceBeingFetched = spaceBeingChecked = null;
    }

    protected virtual void OnDestroy()
    { }

    public virtual void Init(string key, GARMETIX.Ads ads, bool analytics)
    { }

    Action<bool, string> _fetchAction;
    Action<bool, string> _checkAction;
    Action<bool, string> _showAction;
    Action<bool, int, string> _videoAction;

    public virtual void SetUserInfo(string id, int? age, string gender)
    { }

    public virtual void LogEvent(string eventName, GARMETIX.EventParameters parameters, bool isTimed)
    { }

    public virtual void LogEvent(string eventName, Dictionary<string, string> parameters, bool isTimed)
    { }

    public virtual void EndTimedEvent(string eventName)
    { }

    public virtual bool FetchAd(string space, GARMETIX.AdType type, Action<bool, string> onCompletionAction)
    {
        return false;
    }

    public virtual bool CheckAdAvailable(string space, GARMETIX.AdType type, Action<bool, string> onCompletionAction)
    {
        return false;
    }

    public virtual bool ShowBannerAd(string space, GARMETIX.AdType type)
    {
        return false;
    }

    public virtual bool ShowFullscreenAd(string space, Action<bool, string> onCompletionAction, bool isReward = false)
    {
        return false;
    }

    public virtual bool ShowVideoAd(string space, Action<bool, int, string> onCompletionAction)
    {
        return false;
    }

    public virtual bool RemoveAd(string space)
    {
        return false;
    }

    protected bool _analytics = true;

    #region Debug
    protected void INIT(string key, GARMETIX.Ads ads, bool analytics)
    {
        bool debugLogging = GARMETIXManager.config.debugLogging;
        _ads = ads;
        _analytics = analytics;
    }

    protected void SET_USER_INFO(string id, int? age, string gender)
    {
        bool debugLogging = GARMETIXManager.config.debugLogging;
    }

    protected void LOG_EVENT(string eventName, GARMETIX.EventParameters parameters, bool isTimed)
    {
        bool debugLogging = GARMETIXManager.config.debugLogging;
    }

    protected void LOG_EVENT(string eventName, Dictionary<string, string> parameters, bool isTimed)
    {
        bool debugLogging = GARMETIXManager.config.debugLogging;
    }

    protected void END_TIMED_EVENT(string eventName)
    {
        bool debugLogging = GARMETIXManager.config.debugLogging;
    }

    /**
     * Begin fetching an ad.
     */
    protected void FETCH_AD_BEGIN(string space, GARMETIX.AdType type, Action<bool, string> action)
    {
        bool debugLogging = GARMETIXManager.config.debugLogging;
        bool fetchingAd = isFetchingAd;

        _fetchAction = action;
        spaceBeingFetched = space;
    }

    protected void FETCH_AD_END(bool success, string s)
    {
        bool debugLogging = GARMETIXManager.config.debugLogging;

        spaceBeingFetched = null;
        if (_fetchAction != null)
            _fetchAction(success, s);
    }

    /**
     * Begin checking whether an ad is available.
     */
    protected void CHECK_AD_AVAILABLE_BEGIN(string space, GARMETIX.AdType type, Action<bool, string> action)
    {
        bool debugLogging = GARMETIXManager.config.debugLogging;
        bool checkingAd = isCheckingAd;

        _checkAction = action;
        spaceBeingChecked = space;
    }

    protected void CHECK_AD_AVAILABLE_END(bool success, string s)
    {
        bool debugLogging = GARMETIXManager.config.debugLogging;

        spaceBeingChecked = null;
        if (_checkAction != null)
            _checkAction(success, s);
    }

    protected void SHOW_BANNER_AD(string space, GARMETIX.AdType type)
    {
        bool debugLogging = GARMETIXManager.config.debugLogging;
    }

    protected void SHOW_FULLSCREEN_AD_BEGIN(string space, Action<bool, string> action, bool isReward)
    {
        bool debugLogging = GARMETIXManager.config.debugLogging;
        bool showingAds = isShowingAd;

        _showAction = action;
        isShowingAd = true;
    }

    protected void SHOW_FULLSCREEN_AD_END(bool success, string s)
    {
        bool debugLogging = GARMETIXManager.config.debugLogging;

        isShowingAd = false;
        if (_showAction != null)
            _showAction(success, s);
        
    }

    protected void SHOW_VIDEO_AD_BEGIN(string space, Action<bool, int, string> action)
    {
        bool debugLogging = GARMETIXManager.config.debugLogging;
        bool showingAds = isShowingAd;

        _videoAction = action;
        isShowingAd = true;
    }

    protected void SHOW_VIDEO_AD_END(bool success, int percentage, string s)
    {
        bool debugLogging = GARMETIXManager.config.debugLogging;

        isShowingAd = false;
        if (_videoAction != null)
            _videoAction(success, percentage, s);
    }

    protected void REMOVE_AD(string space)
    {
        bool debugLogging = GARMETIXManager.config.debugLogging;
    }

    #endregion End Debug
}
