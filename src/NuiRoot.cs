using UnityEngine;
using Nui;

[AddComponentMenu("Nui/Controls/Root Control")]
public class NuiRoot : NuiBaseControl 
{
	public static NuiRoot Create(string id, Vector2 localPosition, Transform parent)
	{
		NuiRoot instance = NuiBaseControl.Create<NuiRoot>(id, null, localPosition);
		instance.Init(parent);
		return instance;
	}
	
	// Don't want to have to pass in a localPosition, so allow for a simple override
	public static NuiRoot Create(string id, Transform parent)
	{
		return NuiRoot.Create(id, Vector2.zero, parent);
	}
	
	public override NuiBaseControl parent 
	{ 
		get { return null; } 
		set {}
	}
	
	protected void Init(Transform parent)
	{
		m_Transform.parent = parent;
	}
}
