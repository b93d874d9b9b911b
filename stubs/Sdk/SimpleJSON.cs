// Stand-in for the SimpleJSON library's namespace: the game only imports it (PlayerProgress.cs) and
// uses none of its types, so this holder only lets the import resolve.
namespace SimpleJSON
{
	internal static class NamespaceHolder
	{
	}
}
