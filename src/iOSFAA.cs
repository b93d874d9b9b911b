/// <summary>
/// Subclass of FlurrySystem that declares no members, so all its behaviour comes from the base.
/// </summary>
public class iOSFAA : FlurrySystem
{}
