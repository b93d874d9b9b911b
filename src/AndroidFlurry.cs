using UnityEngine;
using System.Collections.Generic;

public class AndroidFlurry : FlurrySystem
{
    int numQueuedEvends;

    string _key;
    Flurry.Ads __ads;

    bool _sessionActive;

    protected override void Awake()
    {
        base.Awake();
        _sessionActive = false;
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
    }

    public override void Init(string key, Flurry.Ads ads, bool analytics)
    {
        INIT(key, ads, analytics);

        Prime31.FlurryAnalytics.startSession(key, false);

        _key = key;
        __ads = ads;
        _sessionActive = true;

        Toolbox.DeviceID.GetID();
    }

    public override void SetUserInfo(string id, int? age, string gender)
    {
        SET_USER_INFO(id, age, gender);

        // Log ever the user ID.
        if (id != null)
            Prime31.FlurryAnalytics.setUserID(id);

        // Log whenever we set the age.
        if (age != null)
            Prime31.FlurryAnalytics.setAge(age.Value);
    }

    public override void LogEvent(string eventName, Flurry.EventParameters parameters, bool isTimed)
    {
        if (!_analytics)
            return;

        LOG_EVENT(eventName, parameters, isTimed);

        // Log if we have no parameters.
        if (parameters == null)
            Prime31.FlurryAnalytics.logEvent(eventName, isTimed);
        // Otherwise, we convert the parameters into a |Dictionary| and pass that onto Flurry.
        else
        {
            Dictionary<string, string> dic = new Dictionary<string, string>(parameters);
            Prime31.FlurryAnalytics.logEvent(eventName, dic, isTimed);
        }

        numQueuedEvends++;
    }

    public override void LogEvent(string eventName, Dictionary<string, string> parameters, bool isTimed)
    {
        if (!_analytics)
            return;

        LOG_EVENT(eventName, parameters, isTimed);

        // Log if we have no parameters.
        if (parameters == null)
            Prime31.FlurryAnalytics.logEvent(eventName, isTimed);
        // Otherwise, we pass all the parameters to Flurry.
        else
            Prime31.FlurryAnalytics.logEvent(eventName, parameters, isTimed);

        numQueuedEvends++;
        
    }

    public override void EndTimedEvent(string eventName)
    {
        if (!_analytics)
            return;

        END_TIMED_EVENT(eventName);

        Prime31.FlurryAnalytics.endTimedEvent(eventName);
    }

    public void SubmitEvents()
    {
        if (numQueuedEvends > 0)
        {
            // Flurry will auto submit all the events that have been stored.
            numQueuedEvends = 0;
            _sessionActive = false;
        }
    }

    public void RestartSession()
    {
        if (!_sessionActive)
        {
            Prime31.FlurryAnalytics.startSession(_key, false);
            _sessionActive = true;
        }

    }

    private void OnApplicationFocus(bool state)
    {
        if (state)
            RestartSession();
        else
            SubmitEvents();
    }
}
