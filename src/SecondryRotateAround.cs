using UnityEngine;

/// <summary>
/// Circles its parent, starting at _Angle degrees and turning _Speed degrees a second, so it can
/// orbit inside an obstacle group that itself moves.
/// </summary>
public class SecondryRotateAround : MonoBehaviour 
{
	public float _Angle;
	public float _Speed;

	private float mfRadius;
	private Vector3 mvPos;

	public void SetParameters(float tAngle, float tSpeed)
	{
		_Angle = tAngle;
		_Speed = tSpeed;
	}

	void Start () 
	{
		mfRadius = transform.localPosition.magnitude;
	}

	void Update () 
	{
		_Angle += _Speed * Time.deltaTime;
		mvPos = transform.localPosition;
		mvPos.x = Mathf.Cos(_Angle * Mathf.Deg2Rad) * mfRadius;
		mvPos.y = Mathf.Sin(_Angle * Mathf.Deg2Rad) * mfRadius;
		transform.localPosition = mvPos;
	}
}
