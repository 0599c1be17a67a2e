using UnityEngine;

/// <summary>
/// After _DelayTimeToStart seconds, springs to and fro around _Length along the chosen axes, the
/// same spring as MoveHalfAngle's smooth mode.
/// </summary>
public class smoothMove : MonoBehaviour 
{
	public float _Length = 1;
	public float Sencivity = 0.009f;
	public float _DelayTimeToStart;
	public bool _DirX, _DirY, _DirZ;

	private Vector3 mvInitPos;
	private Vector3 mvPos;
	private float mfDelayCount;
	private float velocity;
	private float ScaleInSpring;

	public void SetParameters(float tLength, float tSencivity, float tDelayTimeToStart, bool tDirX, bool tDirY, bool tDirZ)
	{
		_Length = tLength;
		Sencivity = tSencivity;
		_DelayTimeToStart = tDelayTimeToStart;
		_DirX = tDirX;
		_DirY = tDirY;
		_DirZ = tDirZ;
	}

	void Start () 
	{
		mvInitPos = transform.position;
	}

	void Update () 
	{
		mfDelayCount += Time.deltaTime;
		if(mfDelayCount < _DelayTimeToStart)
			return;

		velocity -= (ScaleInSpring - _Length) * Sencivity;
		ScaleInSpring += velocity;

		mvPos = mvInitPos;
		if(_DirX)
			mvPos.x += ScaleInSpring;
		if(_DirY)
			mvPos.y += ScaleInSpring;
		if(_DirZ)
			mvPos.z += ScaleInSpring;
		transform.position = mvPos;
	}
}
