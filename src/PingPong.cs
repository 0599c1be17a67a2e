using UnityEngine;

/// <summary>
/// Slides sideways over _MovementLength and back at _MovementSpeed; _PosDir of -1 starts leftwards.
/// </summary>
public class PingPong : MonoBehaviour 
{
	public float _PosDir = 1;
	public float _MovementSpeed;
	public float _MovementLength;

	private Vector3 mvInitPos;
	private Vector3 mvPos;

	public void SetParameters(float tPosDir, float tMovementSpeed, float tMovementLength)
	{
		_PosDir = tPosDir;
		_MovementSpeed = tMovementSpeed;
		_MovementLength = tMovementLength;
	}

	void Start () 
	{
		mvInitPos = transform.position;
		mvPos = mvInitPos;
	}

	void Update () 
	{
		mvPos.x = mvInitPos.x + _PosDir * Mathf.PingPong(Time.time * _MovementSpeed, _MovementLength);
		transform.position = mvPos;
	}
}
