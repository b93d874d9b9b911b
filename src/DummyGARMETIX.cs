using System.Collections.Generic;

public class DummyGARMETIX : GARMETIXSystem
{
    public override void Init(string key, GARMETIX.Ads ads, bool analytics)
    { }

    public override void SetUserInfo(string id, int? age, string gender)
    { }

    public override void LogEvent(string eventName, GARMETIX.EventParameters parameters, bool isTimed)
    { }

    public override void LogEvent(string eventName, Dictionary<string, string> parameters, bool isTimed)
    { }

    public override void EndTimedEvent(string eventName)
    { }
}
