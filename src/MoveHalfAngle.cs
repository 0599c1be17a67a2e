/*
 * Swings an object back and forth about its z axis, either with a time-based ping-pong over
 * _Length degrees or with an undamped spring. Start can shift the swing to begin at -_Length/2 so
 * the motion is centred on zero. Update then writes the z angle every frame.
 */
using UnityEngine;

public class MoveHalfAngle : MonoBehaviour {

	public float _AngleSpeed;
	public float _AngleDir;
	public float DelayTimeToStart;
	public bool _DontRotateInCenter;
	public bool _SmoothAngle;
	
	private Vector3 mvInitAngle;
	private Vector3 mvRotateAngle;
	private float velocity;
	private float ScaleInSpring;
	public float Sencivity = 0.009f;
	private float mfCount;
	private float diff;
	private float accleration;
	public float _Length = 5;
	
	// Use this for initialization
	void Start () 
	{
		mvRotateAngle = mvInitAngle = transform.eulerAngles;
		
		if(!_DontRotateInCenter)
		{
			mvRotateAngle = mvInitAngle;
			// Example: a _Length of 60 starts at -30, so the ping-pong covers -30 to 30; Unity
			// reads -30 back as 330, the same rotation.
			mvRotateAngle.z = -_Length/2;
			transform.eulerAngles = mvRotateAngle;
			
			mvInitAngle = transform.eulerAngles;
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(_SmoothAngle)
		{
			
			// Spring step taken per frame without Time.deltaTime. The offset accelerates toward
			// _Length and, with no damping term, keeps oscillating around it.
			diff = ScaleInSpring - _Length;
            accleration = diff * Sencivity;   
            velocity -= accleration   ;     
            ScaleInSpring += velocity;    
							
			// An _AngleDir of -1 mirrors the whole swing.
			mvRotateAngle.z = _AngleDir * (mvInitAngle.z + ScaleInSpring);
			transform.eulerAngles = mvRotateAngle;
		}
		else
		{
			float swing = Mathf.PingPong(Time.time*_AngleSpeed, _Length);
			mvRotateAngle.z = _AngleDir * (mvInitAngle.z + swing);
			transform.eulerAngles = mvRotateAngle;
		}
	}
	
	public void SetParameters(float tAngleSpeed, float tAngleDir, float tSencivity, float tDelayTimeToStart, float tLength, bool tDontRotateInCenter, bool tSmoothAngle)
	{
			_AngleSpeed = tAngleSpeed;
			_AngleDir = tAngleDir;
			Sencivity = tSencivity;
			DelayTimeToStart = tDelayTimeToStart;
			_Length = tLength;
			_DontRotateInCenter = tDontRotateInCenter;
			_SmoothAngle = tSmoothAngle;
	}
}
