/*
 * Scriptable asset that holds a material and a text asset. When m_LoadFromResources is set,
 * OnEnable loads both from Resources by name, and OnDisable clears them again. Subclasses read
 * m_TextAsset after base.OnEnable to build their parsed data.
 */
using System;
using UnityEngine;

public abstract class NuiCompositeTextureAsset : NuiScriptableObject
{
	private T Load<T>(string resourceName, bool x2, string language = null) where T : UnityEngine.Object
	{
		string[] names = new string[]
		{
			string.Format("{0}-{1}@2x", resourceName, language),
			string.Format("{0}-{1}", resourceName, language),
			string.Format("{0}@2x", resourceName),
			string.Format("{0}", resourceName)
		};
		T result = default(T);
		foreach (string name in names)
		{
			if (x2 || !name.Contains("@2x"))
			{
				result = (UnityEngine.Resources.Load(name, typeof(T)) as T);
				if (result != null)
				{
					break;
				}
			}
		}
		return result;
	}

	protected override void OnEnable()
	{
		base.OnEnable();
		if (this.m_LoadFromResources)
		{
			string language = Application.systemLanguage.ToString();
			// Because x2 is false, only the language-suffixed name and the plain name are tried.
			bool x2 = false;
			this.m_Material = this.Load<Material>(this.m_MaterialResource, x2, language);
			this.m_TextAsset = this.Load<TextAsset>(this.m_TextAssetResource, x2, language);
		}
	}

	protected override void OnDisable()
	{
		if (this.m_LoadFromResources)
		{
			this.m_Material = null;
			this.m_TextAsset = null;
		}
		base.OnDisable();
	}

	public Material m_Material;

	public TextAsset m_TextAsset;

	public bool m_LoadFromResources;

	public string m_MaterialResource;

	public string m_TextAssetResource;
}
