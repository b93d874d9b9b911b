/*
 * Social gaming back end for the Amazon build (SocialGamingManager picks it when
 * AndroidUtils.isAmazonBuild is true). The Amazon service plugin is not part of the project, so it
 * keeps every SocialGamingSystem default and reports false.
 */
public class AndroidSocialGaming : SocialGamingSystem
{
}
