using UnityEngine;

/// <summary>
/// Moves along the pivots from _StartPivot on. A snake goes round from the last pivot to the first;
/// otherwise the path is run back and forth. With _IsConstanceSpeedSameTime every stretch takes the
/// same time (_Speed stretches a second), else the speed is _Speed units a second. With
/// _RotateToCurve the obstacle turns to face where it goes.
/// </summary>
public class linerMove : MonoBehaviour 
{
	public Vector3[] _Pivots = new Vector3[0];
	public float _Speed;
	public int _StartPivot;
	public bool _RotateToCurve;
	public bool _IsSnakeLevel;
	public bool _IsConstanceSpeedSameTime;

	private int miTarget;
	private int miDir = 1;
	private float mfStretchLength;
	private Vector3 mvAngle;

	public void SetParameters(Vector3[] pPivots, float t_Speed, int tstartPivot, bool tRotateToCurve, bool tIsSnakeLevel, bool tIsConstanceSpeedSameTime)
	{
		_Pivots = pPivots;
		_Speed = t_Speed;
		_StartPivot = tstartPivot;
		_RotateToCurve = tRotateToCurve;
		_IsSnakeLevel = tIsSnakeLevel;
		_IsConstanceSpeedSameTime = tIsConstanceSpeedSameTime;
	}

	void Start () 
	{
		mvAngle = transform.eulerAngles;
		if(_Pivots.Length < 2)
			return;
		transform.position = _Pivots[_StartPivot];
		miTarget = _StartPivot;
		NextPivot();
	}

	void NextPivot()
	{
		int tFrom = miTarget;
		miTarget += miDir;
		if(miTarget >= _Pivots.Length || miTarget < 0)
		{
			if(_IsSnakeLevel)
				miTarget = (miTarget + _Pivots.Length) % _Pivots.Length;
			else
			{
				miDir = -miDir;
				miTarget = tFrom + miDir;
			}
		}
		mfStretchLength = (_Pivots[miTarget] - _Pivots[tFrom]).magnitude;
	}

	void Update () 
	{
		if(_Pivots.Length < 2)
			return;

		float tSpeed = _Speed;
		if(_IsConstanceSpeedSameTime)
			tSpeed = _Speed * mfStretchLength;

		Vector3 tDiff = _Pivots[miTarget] - transform.position;
		float tStep = tSpeed * Time.deltaTime;
		if(_RotateToCurve && tDiff.magnitude > 0f)
		{
			mvAngle.z = Mathf.Atan2(tDiff.y, tDiff.x) * Mathf.Rad2Deg;
			transform.eulerAngles = mvAngle;
		}
		if(tDiff.magnitude <= tStep)
		{
			transform.position = _Pivots[miTarget];
			NextPivot();
		}
		else
			transform.position = transform.position + tDiff.normalized * tStep;
	}
}
