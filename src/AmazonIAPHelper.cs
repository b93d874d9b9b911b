using UnityEngine;

public class AmazonIAPHelper : MonoBehaviour
{
	/// <summary>
	/// Empty MonoBehaviour with only an empty public constructor.
	/// </summary>
	public AmazonIAPHelper ()
	{
	}
}
