// Stand-in for Unity's UnityEngine.SocialPlatforms namespace (imported by src/, nothing in it is called).
namespace UnityEngine.SocialPlatforms
{
	internal static class NamespaceHolder
	{
	}
}
