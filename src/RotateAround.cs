using UnityEngine;

/// <summary>
/// Circles the point _RadianRotate, starting at _RadianAngle degrees and turning _RadianSpeed
/// degrees a second; the radius is the distance to that point at start. With _RotateAroundRotate
/// the obstacle also turns with its angle.
/// </summary>
public class RotateAround : MonoBehaviour 
{
	public Vector3 _RadianRotate;
	public float _RadianAngle;
	public float _RadianSpeed;
	public bool _RotateAroundRotate;

	private float mfRadius;
	private Vector3 mvPos;
	private Vector3 mvAngle;

	public void SetParameters(Vector3 pvRadianRotate, float pfRadianAngle, float pfRadianSpeed, bool tRoataeAroundRotate)
	{
		_RadianRotate = pvRadianRotate;
		_RadianAngle = pfRadianAngle;
		_RadianSpeed = pfRadianSpeed;
		_RotateAroundRotate = tRoataeAroundRotate;
	}

	void Start () 
	{
		mfRadius = (transform.position - _RadianRotate).magnitude;
		mvAngle = transform.eulerAngles;
	}

	void Update () 
	{
		_RadianAngle += _RadianSpeed * Time.deltaTime;
		mvPos = _RadianRotate;
		mvPos.x += Mathf.Cos(_RadianAngle * Mathf.Deg2Rad) * mfRadius;
		mvPos.y += Mathf.Sin(_RadianAngle * Mathf.Deg2Rad) * mfRadius;
		transform.position = mvPos;

		if(_RotateAroundRotate)
		{
			mvAngle.z = _RadianAngle;
			transform.eulerAngles = mvAngle;
		}
	}
}
