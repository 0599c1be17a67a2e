using UnityEngine;

/// <summary>
/// Spins in place at _Speed degrees a second.
/// </summary>
public class Rotate : MonoBehaviour 
{
	public float _Speed;

	private Vector3 mvAngle;

	public void SetParameters(float tSpeed)
	{
		_Speed = tSpeed;
	}

	void Start () 
	{
		mvAngle = transform.eulerAngles;
	}

	void Update () 
	{
		mvAngle.z += _Speed * Time.deltaTime;
		transform.eulerAngles = mvAngle;
	}
}
