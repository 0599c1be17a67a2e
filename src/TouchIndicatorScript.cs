using UnityEngine;

/// <summary>
/// Glow under the paddle shown while the player holds it.
/// </summary>
public class TouchIndicatorScript : MonoBehaviour 
{
	public GameObject _Indicator;

	public void PlayerTouched()
	{
		_Indicator.SetActive(true);
	}

	public void Reset()
	{
		_Indicator.SetActive(false);
	}
}
