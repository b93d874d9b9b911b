/// <summary>
/// An empty subclass that inherits everything from FlurrySystem.
/// </summary>
public class WP8Flurry : FlurrySystem
{
}
