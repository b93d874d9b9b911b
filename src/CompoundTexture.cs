/*
 * Holds a material and a text asset for a scriptable asset. When loadFromResources is set, it
 * fills both from Resources on enable and clears them on disable. Each lookup tries an @2x variant
 * of the resource name first, but only while x2 is true. texture reads the main texture of
 * whichever material is loaded.
 */
using UnityEngine;
using System.Linq;
using System;

public abstract class CompoundTexture : ScriptableObject
{
    public Material material;
    public TextAsset textAsset;
    public bool loadFromResources;
    public string materialResource;
    public string textAssetResource;

    public bool ignore2xResource;

    private bool _x2;
    public bool x2
    {
        get { return _x2; }
    }

    public Texture texture
    {
        get
        {
            if (material == null)
            {
                return null;
            }
            return material.mainTexture;
        }

    }

    private T loadResource<T>(string resourceName) where T : UnityEngine.Object
    {
        string[] suffixes = new string[]{
            string.Format("{0}@2x",resourceName),
            string.Format("{0}",resourceName),
        };
        T t = default(T);
        foreach (string suffix in suffixes)
        {
            if (_x2 || (!suffix.Contains("@2x")))
            {
                t = Resources.Load(suffix, typeof(T)) as T;
                if (t != null) break;
            }
        }
        return t;
    }

    protected virtual void OnEnable()
    {
        if (loadFromResources)
        {
            _x2 = false;
            loadResources();
        }
    }

    protected virtual void OnDisable()
    {
        if (loadFromResources)
        {
            material = null;
            textAsset = null;
        }
    }

    private void loadResources()
    {
        material = loadResource<Material>(materialResource);
        textAsset = loadResource<TextAsset>(textAssetResource);
    }
}
