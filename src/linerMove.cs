using UnityEngine;

/// <summary>
/// Moves along the pivots from tstartPivot on. A snake goes round from the last pivot to the first;
/// otherwise the path is run back and forth. With tIsConstanceSpeedSameTime every stretch takes the
/// same time (t_Speed stretches a second), else the speed is t_Speed units a second. With
/// tRotateToCurve the obstacle turns to face where it goes.
/// </summary>
public class linerMove : MonoBehaviour 
{
	private Vector3[] mvPivots;
	private float mfSpeed;
	private int miTarget;
	private bool mbRotateToCurve;
	private bool mbIsSnakeLevel;
	private bool mbIsConstanceSpeedSameTime;
	private int miDir = 1;
	private float mfStretchLength;
	private Vector3 mvAngle;

	public void SetParameters(Vector3[] pPivots, float t_Speed, int tstartPivot, bool tRotateToCurve, bool tIsSnakeLevel, bool tIsConstanceSpeedSameTime)
	{
		mvPivots = pPivots;
		mfSpeed = t_Speed;
		miTarget = tstartPivot;
		mbRotateToCurve = tRotateToCurve;
		mbIsSnakeLevel = tIsSnakeLevel;
		mbIsConstanceSpeedSameTime = tIsConstanceSpeedSameTime;
	}

	void Start () 
	{
		mvAngle = transform.eulerAngles;
		transform.position = mvPivots[miTarget];
		NextPivot();
	}

	void NextPivot()
	{
		int tFrom = miTarget;
		miTarget += miDir;
		if(miTarget >= mvPivots.Length || miTarget < 0)
		{
			if(mbIsSnakeLevel)
				miTarget = (miTarget + mvPivots.Length) % mvPivots.Length;
			else
			{
				miDir = -miDir;
				miTarget = tFrom + miDir;
			}
		}
		mfStretchLength = (mvPivots[miTarget] - mvPivots[tFrom]).magnitude;
	}

	void Update () 
	{
		float tSpeed = mfSpeed;
		if(mbIsConstanceSpeedSameTime)
			tSpeed = mfSpeed * mfStretchLength;

		Vector3 tDiff = mvPivots[miTarget] - transform.position;
		float tStep = tSpeed * Time.deltaTime;
		if(mbRotateToCurve)
		{
			mvAngle.z = Mathf.Atan2(tDiff.y, tDiff.x) * Mathf.Rad2Deg;
			transform.eulerAngles = mvAngle;
		}
		if(tDiff.magnitude <= tStep)
		{
			transform.position = mvPivots[miTarget];
			NextPivot();
		}
		else
			transform.position = transform.position + tDiff.normalized * tStep;
	}
}
