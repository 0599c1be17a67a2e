using UnityEngine;

/// <summary>
/// Circles its parent, starting at tAngle degrees and turning tSpeed degrees a second, so it can
/// orbit inside an obstacle group that itself moves.
/// </summary>
public class SecondryRotateAround : MonoBehaviour 
{
	private float mfAngle;
	private float mfSpeed;
	private float mfRadius;

	public void SetParameters(float tAngle, float tSpeed)
	{
		mfAngle = tAngle;
		mfSpeed = tSpeed;
	}

	void Start () 
	{
		mfRadius = transform.localPosition.magnitude;
	}

	void Update () 
	{
		mfAngle += mfSpeed * Time.deltaTime;
		Vector3 tPos = transform.localPosition;
		tPos.x = Mathf.Cos(mfAngle * Mathf.Deg2Rad) * mfRadius;
		tPos.y = Mathf.Sin(mfAngle * Mathf.Deg2Rad) * mfRadius;
		transform.localPosition = tPos;
	}
}
