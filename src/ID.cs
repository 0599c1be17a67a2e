using UnityEngine;

/// <summary>
/// A name given in the inspector to tell objects of the same kind apart (gifts, title letters).
/// </summary>
public class ID : MonoBehaviour
{
	public string _ID = string.Empty;

	public string GetID()
	{
		return _ID;
	}
}
