using UnityEngine;

/// <summary>
/// Plays the burst left where a block breaks: type 0 for a plain block, type 1 for one that drops
/// a power-up. A burst is removed after a second.
/// </summary>
public class BlastManager : MonoBehaviour 
{
	public GameObject[] _BlastPrefabs;

	private float mfBlastLife = 1.0f;

	public void CreateBlastTypeAtPosition(int pType, Vector3 pPos)
	{
		GameObject tBlast = Instantiate(_BlastPrefabs[pType], pPos, transform.rotation) as GameObject;
		Destroy(tBlast, mfBlastLife);
	}
}
