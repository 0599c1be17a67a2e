using UnityEngine;

/// <summary>
/// After tDelayTimeToStart seconds, springs to and fro around tLength along the chosen axes, the
/// same spring as MoveHalfAngle's smooth mode.
/// </summary>
public class smoothMove : MonoBehaviour 
{
	private float mfLength;
	private float mfSencivity;
	private float mfDelayTimeToStart;
	private bool mbDirX, mbDirY, mbDirZ;
	private Vector3 mvInitPos;
	private float mfDelayCount;
	private float mfVelocity;
	private float mfScaleInSpring;

	public void SetParameters(float tLength, float tSencivity, float tDelayTimeToStart, bool tDirX, bool tDirY, bool tDirZ)
	{
		mfLength = tLength;
		mfSencivity = tSencivity;
		mfDelayTimeToStart = tDelayTimeToStart;
		mbDirX = tDirX;
		mbDirY = tDirY;
		mbDirZ = tDirZ;
	}

	void Start () 
	{
		mvInitPos = transform.position;
	}

	void Update () 
	{
		mfDelayCount += Time.deltaTime;
		if(mfDelayCount < mfDelayTimeToStart)
			return;

		mfVelocity -= (mfScaleInSpring - mfLength) * mfSencivity;
		mfScaleInSpring += mfVelocity;

		Vector3 tPos = mvInitPos;
		if(mbDirX)
			tPos.x += mfScaleInSpring;
		if(mbDirY)
			tPos.y += mfScaleInSpring;
		if(mbDirZ)
			tPos.z += mfScaleInSpring;
		transform.position = tPos;
	}
}
