using UnityEngine;

/// <summary>
/// A mask CPageView creates from _MaskPrefab at the world position _MaskRelativePosition.
/// </summary>
[System.Serializable]
public class Maskdata
{
	public GameObject _MaskPrefab;
	public Vector3 _MaskRelativePosition;
}
