/*
 * Namespace imported by Popup2.cs; it declares nothing that the game uses.
 */
namespace SocialGamingManagerTypes
{
}
