/*
 * Menu flyover that attaches itself to the main camera and starts five units left or right of the
 * camera's position. It crosses with a random tilt while its deer bob and its line follows the
 * tracked points. It destroys itself after 6.5 seconds instead of checking screen bounds.
 */
using UnityEngine;

public class SantaRainDeerMenu : MonoBehaviour 
{

	public LineRenderer _lineRender;
	public Transform[] _lineRenderPos;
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
	private Vector3 mvCamStartPos;
	
	// Use this for initialization
	void Start () 
	{
		miSantaDir = 1;
		mbStartSantaMove = false;
		mfAngle = 0;
		miDeerDir = 1;
		_DeerSpeed = Mathf.Abs(_DeerSpeed);
		// Parenting to the camera makes the flight follow any later camera movement.
		transform.parent = Camera.main.transform;
		// Read before SetDeerMovement, which places the start relative to it.
		mvCamStartPos = Camera.main.transform.position;
		SetDeerMovement();
		// The lifetime is fixed, so the object is removed whether or not it has left the view.
		Destroy (gameObject, 6.5f);
		for (int i = 0; i < mvIntPosDeer.Length; i++) {
			mvIntPosDeer[i] = _Deer[i].transform.localPosition;
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
			if(mbStartSantaMove)
			{
				/*move Reindeers*/
				for (int i = 0; i < _lineRenderPos.Length; i++) 
				{
					_lineRender.SetPosition(i,_lineRenderPos[i].position);
				}
				
				mfDeerMoveCount += _DeerSpeed* Time.deltaTime;
				float fSwing = Mathf.Sin(mfDeerMoveCount * Mathf.Deg2Rad);
				for (int i = 0; i < _Deer.Length; i++) 
				{
					// Flipping the sign for each deer makes neighbouring deer bob in opposite
					// phase.
					fSwing = -fSwing;	
					Vector3 vDeerPos = _Deer[i].transform.localPosition;
					vDeerPos.y = mvIntPosDeer[i].y + fSwing * _DeerLength;
					_Deer[i].transform.localPosition = vDeerPos;
					
				}
				
				/*move Santa*/
				transform.Translate(miSantaDir * _SantaSpeed * Time.deltaTime,0,0);
				
			}
		
	}
	
	void SetDeerMovement()
	{
		if(!mbStartSantaMove)
		{
			mbStartSantaMove = true;	
			// The int overload gives a tilt from -20 to 19.
			mfAngle = Random.Range(-20,20);
			mfDeerMoveCount = 0;			
			int dir = Random.Range(0,2);
			Vector3 Pos = transform.position;
			Vector3 tScale = transform.localScale;
			if(mfAngle <0)
			{
				Pos.y =Random.Range(2,0);
			}
			else
			{
				Pos.y =Random.Range(2,4);
			}
			
			// As in SantaRainDeer, descending paths take the Range(2,4) height and climbing paths
			// take the Range(2,0) one.
			if(dir == 0)
			{
				Pos.x = mvCamStartPos.x-5;	
				tScale.x = Mathf.Abs(tScale.x);
				miSantaDir =1;
				if(mfAngle <0)
					Pos.y =Random.Range(2,4);
				else
					Pos.y =Random.Range(2,0);
				
			}
			else
			{
				Pos.x = mvCamStartPos.x + 5;	
				tScale.x = -Mathf.Abs(tScale.x);
				miSantaDir =-1;
			}
			
			mvSetAngle = transform.eulerAngles;
			mvSetAngle.Set(mvSetAngle.x , mvSetAngle.y, mfAngle);
			transform.eulerAngles = mvSetAngle;
			// Set in world space after parenting, so the start point is fixed and the camera
			// carries the object from there.
			transform.position = Pos;
			transform.localScale = tScale;
		}
	}
}// End of class
