using UnityEngine;

/// <summary>
/// Spins in place at tSpeed degrees a second.
/// </summary>
public class Rotate : MonoBehaviour 
{
	private float mfSpeed;
	private Vector3 mvAngle;

	public void SetParameters(float tSpeed)
	{
		mfSpeed = tSpeed;
	}

	void Start () 
	{
		mvAngle = transform.eulerAngles;
	}

	void Update () 
	{
		mvAngle.z += mfSpeed * Time.deltaTime;
		transform.eulerAngles = mvAngle;
	}
}
