/*
 * Turns an object about z in steps of _StopAngle degrees at _Speed degrees per second, with z
 * increasing, or decreasing when _Revese is set. The object pauses after each step. Each step ends
 * exactly on its target, and the next target is then set one more step away.
 */
using UnityEngine;

public class RatateDelayStop : MonoBehaviour {
	
	public float _StopAngle;
	public float _Speed;
	public bool _Revese;
	public float DelayTimeToStop;
	
	private float mfSetAngle;
	private float mfDelayCount ;
	private float mfStopAngle;
	private Vector3 mvInitAngle;
	private Vector3 mvAngle;
	private bool mbStartRotate;
	private bool mbStartDelay;
	// Use this for initialization
	void Start () 
	{
		mbStartRotate = true;
		mbStartDelay = false;
		
		mvInitAngle = transform.eulerAngles;
		mfSetAngle = mvInitAngle.z;
		
		if(!_Revese)
			mfStopAngle = mvInitAngle.z + _StopAngle;
		else
			mfStopAngle = mvInitAngle.z - _StopAngle;
		mvAngle = mvInitAngle;
	}
	
	// Update is called once per frame
	void Update ()
	{		
		if(mbStartDelay)
		{
			// Counts frames, not seconds, so DelayTimeToStop is a number of Update calls.
			mfDelayCount++;
			if(mfDelayCount >= DelayTimeToStop)
			{
				mbStartRotate = true;
				mbStartDelay = false;
				mfDelayCount = 0;
			}			
		}
		
		if(mbStartRotate)
		{
			if(!_Revese)
			{
				// Example: start z 0, _StopAngle 90 and _Speed 180 reach 90 after half a second;
				// the target then moves to 180 and the object waits.
				mfSetAngle += _Speed * Time.deltaTime;
				if(mfSetAngle >= mfStopAngle)
				{
					// Clamping keeps overshoot from building up across steps.
					mfSetAngle = mfStopAngle;
					mfStopAngle = mfSetAngle +_StopAngle;
					mbStartRotate = false;
					mbStartDelay = true;
				}				
			}
			else
			{
				
				mfSetAngle -= _Speed * Time.deltaTime;
				if(mfSetAngle <= mfStopAngle)
				{
					mfSetAngle = mfStopAngle;
					mfStopAngle = mfSetAngle -_StopAngle;
					mbStartRotate = false;
					mbStartDelay = true;
				}
				
			}
			
			mvAngle.z = mfSetAngle;
			transform.eulerAngles = mvAngle;			
			
		}
	}
	
	public void SetParameters(float tStopAngle, float tSpeed, bool tRevese, float tDelayTimeToStop)
	{
		_StopAngle = tStopAngle;
		_Speed = tSpeed;
		_Revese = tRevese;
		DelayTimeToStop = tDelayTimeToStop;
	}
}
