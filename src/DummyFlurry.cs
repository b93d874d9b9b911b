/*
 * FlurryManager adds this when the chosen config is disabled; init, user info and event calls do
 * nothing, and the inherited ad calls all return false.
 */
using System.Collections.Generic;

public class DummyFlurry : FlurrySystem
{
    public override void Init(string key, Flurry.Ads ads, bool analytics)
    { }

    public override void SetUserInfo(string id, int? age, string gender)
    { }

    public override void LogEvent(string eventName, Flurry.EventParameters parameters, bool isTimed)
    { }

    public override void LogEvent(string eventName, Dictionary<string, string> parameters, bool isTimed)
    { }

    public override void EndTimedEvent(string eventName)
    { }
}
