/*
 * Used by SocialGamingManager when the settings are disabled: it keeps every SocialGamingSystem
 * default, so nothing is shown or reported and every call returns false.
 */
public class DummySocialGaming : SocialGamingSystem
{
}
