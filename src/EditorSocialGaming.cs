/*
 * Editor-only back end that SocialGamingManager removes at Start; it uses the SocialGamingSystem
 * defaults.
 */
public class EditorSocialGaming : SocialGamingSystem
{
}
