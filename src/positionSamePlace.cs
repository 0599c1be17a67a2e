using UnityEngine;

/// <summary>
/// Stays where it was placed while its group moves, turning in place by _Dir * _Speed degrees a
/// second.
/// </summary>
public class positionSamePlace : MonoBehaviour 
{
	public float _Dir = 1;
	public float _Speed;

	private Vector3 mvInitPos;
	private Vector3 mvAngle;

	public void SetParameters(float tDir, float tSpeed)
	{
		_Dir = tDir;
		_Speed = tSpeed;
	}

	void Start () 
	{
		mvInitPos = transform.position;
		mvAngle = transform.eulerAngles;
	}

	void Update () 
	{
		transform.position = mvInitPos;
		mvAngle.z += _Dir * _Speed * Time.deltaTime;
		transform.eulerAngles = mvAngle;
	}
}
