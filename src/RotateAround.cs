using UnityEngine;

/// <summary>
/// Circles the point pvRadianRotate, starting at pfRadianAngle degrees and turning pfRadianSpeed
/// degrees a second; the radius is the distance to that point at start. With tRoataeAroundRotate
/// the obstacle also turns with its angle.
/// </summary>
public class RotateAround : MonoBehaviour 
{
	private Vector3 mvRadianRotate;
	private float mfRadianAngle;
	private float mfRadianSpeed;
	private bool mbRotateAroundRotate;
	private float mfRadius;
	private Vector3 mvAngle;

	public void SetParameters(Vector3 pvRadianRotate, float pfRadianAngle, float pfRadianSpeed, bool tRoataeAroundRotate)
	{
		mvRadianRotate = pvRadianRotate;
		mfRadianAngle = pfRadianAngle;
		mfRadianSpeed = pfRadianSpeed;
		mbRotateAroundRotate = tRoataeAroundRotate;
	}

	void Start () 
	{
		mfRadius = (transform.position - mvRadianRotate).magnitude;
		mvAngle = transform.eulerAngles;
	}

	void Update () 
	{
		mfRadianAngle += mfRadianSpeed * Time.deltaTime;
		Vector3 tPos = mvRadianRotate;
		tPos.x += Mathf.Cos(mfRadianAngle * Mathf.Deg2Rad) * mfRadius;
		tPos.y += Mathf.Sin(mfRadianAngle * Mathf.Deg2Rad) * mfRadius;
		transform.position = tPos;

		if(mbRotateAroundRotate)
		{
			mvAngle.z = mfRadianAngle;
			transform.eulerAngles = mvAngle;
		}
	}
}
