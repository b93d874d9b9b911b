/*
 * Base for Flurry back ends. Every public call is a virtual no-op, and the ad calls return false.
 * Subclasses report progress through the protected upper-case helpers. Each BEGIN helper stores
 * the caller's callback and marks a fetch, check or show as running. The matching END helper
 * clears that mark and then invokes the stored callback with the result. INIT records the ad mode
 * and analytics flag for subclasses to read.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Toolbox;

public abstract class FlurrySystem : MonoBehaviour
{
    protected Flurry.Ads _ads;

    /// <summary>
    /// True from FETCH_AD_BEGIN, which stores the space, until FETCH_AD_END clears it. isCheckingAd
    /// works the same way with the check helpers.
    /// </summary>
    public bool isFetchingAd
    {
        get { return spaceBeingFetched != null; }
    }

    public bool isCheckingAd
    {
        get { return spaceBeingChecked != null; }
    }

    /// <summary>
    /// Shared by fullscreen and video shows: either BEGIN helper sets it and either END helper
    /// clears it.
    /// </summary>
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

    /// <summary>
    /// Compares the exact runtime type, so a class derived from DummyFlurry would report false.
    /// </summary>
    public bool isDummy
    {
        get { return GetType() == typeof(DummyFlurry); }
    }

    /// <summary>
    /// A subclass that overrides Awake needs base.Awake() to get this reset.
    /// </summary>
    protected virtual void Awake()
    {
        isShowingAd = false;
        spaceBeingFetched = spaceBeingChecked = null;
    }

    protected virtual void OnDestroy()
    { }

    public virtual void Init(string key, Flurry.Ads ads, bool analytics)
    { }

    /// <summary>
    /// Only one pending callback is kept per request kind. A second BEGIN before its END replaces
    /// the held callback without ever calling it.
    /// </summary>
    Action<bool, string> _fetchAction;
    Action<bool, string> _checkAction;
    Action<bool, string> _showAction;
    Action<bool, int, string> _videoAction;

    public virtual void SetUserInfo(string id, int? age, string gender)
    { }

    public virtual void LogEvent(string eventName, Flurry.EventParameters parameters, bool isTimed)
    { }

    public virtual void LogEvent(string eventName, Dictionary<string, string> parameters, bool isTimed)
    { }

    public virtual void EndTimedEvent(string eventName)
    { }

    public virtual bool FetchAd(string space, Flurry.AdType type, Action<bool, string> onCompletionAction)
    {
        return false;
    }

    public virtual bool CheckAdAvailable(string space, Flurry.AdType type, Action<bool, string> onCompletionAction)
    {
        return false;
    }

    public virtual bool ShowBannerAd(string space, Flurry.AdType type)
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
    /// <summary>
    /// Subclasses call this from their Init override; without it _ads keeps its default and
    /// _analytics stays true.
    /// </summary>
    protected void INIT(string key, Flurry.Ads ads, bool analytics)
    {
        _ads = ads;
        _analytics = analytics;
    }

    protected void SET_USER_INFO(string id, int? age, string gender)
    {
    }

    protected void LOG_EVENT(string eventName, Flurry.EventParameters parameters, bool isTimed)
    {
    }

    protected void LOG_EVENT(string eventName, Dictionary<string, string> parameters, bool isTimed)
    {
    }

    protected void END_TIMED_EVENT(string eventName)
    {
    }

    /**
     * Begin fetching an ad.
     */
    protected void FETCH_AD_BEGIN(string space, Flurry.AdType type, Action<bool, string> action)
    {

        // The type argument is not kept; only the callback and the space are.
        _fetchAction = action;
        spaceBeingFetched = space;
    }

    protected void FETCH_AD_END(bool success, string s)
    {
        bool debugLogging = FlurryManager.config.debugLogging;

        // The mark is cleared before the callback runs, so the callback can start a new fetch and
        // will already see isFetchingAd as false.
        spaceBeingFetched = null;
        if (_fetchAction != null)
            _fetchAction(success, s);
    }

    /**
     * Begin checking whether an ad is available.
     */
    protected void CHECK_AD_AVAILABLE_BEGIN(string space, Flurry.AdType type, Action<bool, string> action)
    {

        _checkAction = action;
        spaceBeingChecked = space;
    }

    protected void CHECK_AD_AVAILABLE_END(bool success, string s)
    {
        bool debugLogging = FlurryManager.config.debugLogging;

        // Cleared before the callback, as in FETCH_AD_END.
        spaceBeingChecked = null;
        if (_checkAction != null)
            _checkAction(success, s);
    }

    protected void SHOW_BANNER_AD(string space, Flurry.AdType type)
    {
    }

    protected void SHOW_FULLSCREEN_AD_BEGIN(string space, Action<bool, string> action, bool isReward)
    {

        _showAction = action;
        isShowingAd = true;
    }

    protected void SHOW_FULLSCREEN_AD_END(bool success, string s)
    {
        bool debugLogging = FlurryManager.config.debugLogging;

        // isShowingAd drops to false before the callback, so the callback may begin another show.
        isShowingAd = false;
        if (_showAction != null)
            _showAction(success, s);
        
    }

    protected void SHOW_VIDEO_AD_BEGIN(string space, Action<bool, int, string> action)
    {

        _videoAction = action;
        isShowingAd = true;
    }

    protected void SHOW_VIDEO_AD_END(bool success, int percentage, string s)
    {
        bool debugLogging = FlurryManager.config.debugLogging;

        // The callback receives the success flag, the percentage and the message exactly as the
        // subclass passed them.
        isShowingAd = false;
        if (_videoAction != null)
            _videoAction(success, percentage, s);
    }

    protected void REMOVE_AD(string space)
    {
    }

    #endregion End Debug
}
