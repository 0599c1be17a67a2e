/*
 * Flies a group across the screen on a random tilted straight path, bobbing its four deer and
 * keeping a line renderer attached to tracked points. SetDeerMovement picks side, tilt and start
 * height once per run. Update moves the group along its own x axis and deactivates it once it
 * leaves a 20 by 16 box around the origin. ResetPosition re-arms the run.
 */
using UnityEngine;

public class SantaRainDeer : MonoBehaviour 
{

	public LineRenderer _lineRender;
	public Transform[] _lineRenderPos;
	/// <summary>
	/// Must hold exactly four deer to match mvIntPosDeer, since Start reads both by the same index.
	/// </summary>
	public GameObject[] _Deer = new GameObject[4];	
	
	public float _SantaSpeed = 1;
	public float _DeerSpeed = 10;
	public float _DeerLength;
	
	private bool mbStartSantaMove;
	private float mfAngle;
	private float mfDeerMoveCount;
	private int miDeerDir;
	private Vector3 mvSetAngle;
	private bool mbDirFlag;
	private Vector3[] mvIntPosDeer = new Vector3[4];
	private int miSantaDir;
	
	// Use this for initialization
	void Start () 
	{
		miSantaDir = 1;
		mbStartSantaMove = false;
		mfAngle = 0;
		miDeerDir = 1;
		_DeerSpeed = Mathf.Abs(_DeerSpeed);
		SetDeerMovement();
		// Rest positions are cached after the first placement, which moves only the root and not
		// the deer's local positions.
		for (int i = 0; i < mvIntPosDeer.Length; i++) {
			mvIntPosDeer[i] = _Deer[i].transform.localPosition;
		}
	}
	
	public void ResetPosition()
	{
		miSantaDir = 1;
		mbStartSantaMove = false;
		mfAngle = 0;
		miDeerDir = 1;
		_DeerSpeed = Mathf.Abs(_DeerSpeed);
		SetDeerMovement();
		gameObject.SetActive(true);
	}
	
	// Update is called once per frame
	void Update () 
	{
		// The bounds are strict, so the spawn points at x = ±10 still count as inside.
		if(transform.position.x < -10||transform.position.x > 10||transform.position.y<-8||transform.position.y>8)
			gameObject.SetActive(false);
		
		if(mbStartSantaMove)
		{
			/*move Reindeers*/
			for (int i = 0; i < _lineRenderPos.Length; i++) 
			{
				// The line renderer needs at least as many positions as _lineRenderPos has
				// entries.
				_lineRender.SetPosition(i,_lineRenderPos[i].position);
			}
			
			mfDeerMoveCount += _DeerSpeed* Time.deltaTime;
			float tBob = Mathf.Sin(mfDeerMoveCount * Mathf.Deg2Rad);
			for (int i = 0; i < _Deer.Length; i++) 
			{
				// Flipping the sign for each deer makes neighbouring deer bob in opposite phase.
				tBob = -tBob;	
				Vector3 vDeerPos = _Deer[i].transform.localPosition;
				vDeerPos.y = mvIntPosDeer[i].y + tBob * _DeerLength;
				_Deer[i].transform.localPosition = vDeerPos;
				
			}
			
			/*move Santa*/
			transform.Translate(miSantaDir * _SantaSpeed * Time.deltaTime,0,0);
			
		}
	}
	
	void SetDeerMovement()
	{
		// Start and ResetPosition clear this flag first, so each of them gets a new path.
		if(!mbStartSantaMove)
		{
			mbStartSantaMove = true;	
			// The int overload gives a tilt from -30 to 29.
			mfAngle = Random.Range(-30,30);
			mfDeerMoveCount = 0;			
			int dir = Random.Range(0,2);
			Vector3 Pos = transform.position;
			Vector3 tScale = transform.localScale;
			if(mfAngle <0)
			{
				Pos.y = Random.Range(0,-4);
			}
			else
			{
				Pos.y =Random.Range(0,8);
			}
			
			// In both directions, a descending path gets the Range(0,8) height and a climbing path
			// gets the Range(0,-4) one. The swap here keeps that true for left-side starts.
			if(dir == 0)
			{
				Pos.x = -10;	
				tScale.x = Mathf.Abs(tScale.x);
				miSantaDir =1;
				if(mfAngle <0)
					Pos.y =Random.Range(0,8);
				else
					Pos.y =Random.Range(0,-4);
			}
			else
			{
				Pos.x = 10;	
				// A negative x scale mirrors the group to face left while it moves toward its
				// local -x.
				tScale.x = -Mathf.Abs(tScale.x);
				miSantaDir =-1;
			}
			
			mvSetAngle = transform.eulerAngles;
			mvSetAngle.Set(mvSetAngle.x , mvSetAngle.y, mfAngle);
			transform.eulerAngles = mvSetAngle;
			transform.position = Pos;
			transform.localScale = tScale;
		}
	}
}// End of class
