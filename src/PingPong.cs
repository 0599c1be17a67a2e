using UnityEngine;

/// <summary>
/// Slides sideways over tMovementLength and back at tMovementSpeed; a tPosDir of -1 goes leftwards.
/// </summary>
public class PingPong : MonoBehaviour 
{
	private float mfPosDir;
	private float mfMovementSpeed;
	private float mfMovementLength;
	private Vector3 mvInitPos;

	public void SetParameters(float tPosDir, float tMovementSpeed, float tMovementLength)
	{
		mfPosDir = tPosDir;
		mfMovementSpeed = tMovementSpeed;
		mfMovementLength = tMovementLength;
	}

	void Start () 
	{
		mvInitPos = transform.position;
	}

	void Update () 
	{
		Vector3 tPos = mvInitPos;
		tPos.x += mfPosDir * Mathf.PingPong(Time.time * mfMovementSpeed, mfMovementLength);
		transform.position = tPos;
	}
}
