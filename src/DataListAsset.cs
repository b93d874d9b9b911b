using UnityEngine;
using System.Linq;

public class DataListAsset : ScriptableObject
{
    public TextAsset[] textAssets;

    /**
     * Returns a TextAsset by name, or |null| if there's no match.
     */
    public TextAsset GetTextAsset(string name)
    {
        TextAsset asset = null;
        if (textAssets != null)
        {
            int hash = name.GetHashCode();
            asset = textAssets.FirstOrDefault(textAsset => (textAsset != null) && (textAsset.name.GetHashCode() == hash) && (textAsset.name == name));
        }
        return asset;
    }
}
