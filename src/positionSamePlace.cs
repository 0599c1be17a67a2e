using UnityEngine;

/// <summary>
/// Stays where it was placed while its group moves, turning in place by tDir * tSpeed degrees a
/// second.
/// </summary>
public class positionSamePlace : MonoBehaviour 
{
	private float mfDir;
	private float mfSpeed;
	private Vector3 mvInitPos;
	private Vector3 mvAngle;

	public void SetParameters(float tDir, float tSpeed)
	{
		mfDir = tDir;
		mfSpeed = tSpeed;
	}

	void Start () 
	{
		mvInitPos = transform.position;
		mvAngle = transform.eulerAngles;
	}

	void Update () 
	{
		transform.position = mvInitPos;
		mvAngle.z += mfDir * mfSpeed * Time.deltaTime;
		transform.eulerAngles = mvAngle;
	}
}
