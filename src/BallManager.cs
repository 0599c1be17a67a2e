/*
 * Creates and tracks the balls and applies ball power-ups to them. New balls come from the first
 * prefab at the paddle position plus its offset; each is parented under this object and recorded
 * in _BallArray and in the six mgMainBall slots, which serve as clone sources. SetBallPowerUp
 * sends each collectible to every living ball, restarting the timer where the effect is already
 * on, or clones balls for multiball. Materials are looked up by index: 0 normal, 1 fast, 2 slow, 3
 * acid, 4 multiball.
 */
using UnityEngine;
using System.Collections;

public class BallManager : MonoBehaviour {
	public Material[] _DiffTexture;
	public GameObject[] _BallPrefabArray;
	public GameObject _Paddle;
	public GameObject _ZaperPrefbs;

	/// <summary>
	/// Starts with five empty slots and grows by appending. Loops skip null entries, and destroyed
	/// balls also compare equal to null under Unity's == overload.
	/// </summary>
	private GameObject[] _BallArray = new GameObject[5];

	/// <summary>
	/// Fixed six slots; a ball created while all six are full is not recorded here.
	/// </summary>
	private GameObject[] mgMainBall = new GameObject[6];

	public float _SpeedMutipleBall = 10.0f;

	/// <summary>
	/// Number of clones made from one source ball per multiball pickup.
	/// </summary>
	private int miMultipleBall = 2;

	public LevelMag _LevelOpener;

	// Use this for initialization
	private void Start () {
		if (_Paddle == null) {
			_Paddle = GameObject.Find ("Paddle");
		}

	}

	/// <summary>
	/// Throws if tType is outside _DiffTexture.
	/// </summary>
	public Material GetPowerUpTexture(int tType){
		return _DiffTexture [tType];
	}

	
	/// <summary>
	/// Always instantiates the first prefab and returns null only when the prefab array is empty.
	/// </summary>
	public Transform createBallOfType(eCollectiblesState pType, bool pAttachedToPlayer){
		int tNum = 0;
		if (tNum < _BallPrefabArray.Length){
			Ball tComponentBall = _BallPrefabArray[tNum].GetComponent<Ball>();
			//create a new ball
			GameObject ballObject = Instantiate(_BallPrefabArray[tNum], _Paddle.transform.position + tComponentBall._OffsetFromPaddle, _BallPrefabArray[tNum].transform.rotation) as GameObject;
			ballObject.transform.parent = transform;
			Ball ball = ballObject.GetComponent<Ball>();
			if(ball){
				ball.SetObjectFromBallManager(_Paddle, pAttachedToPlayer, this);
			}

			for(int i = 0; i<mgMainBall.Length; i++)
			{
				if(mgMainBall[i] == null)
				{
					mgMainBall[i] = ballObject;
					break;
				}
			}

			addBallToList(ballObject);
			return ballObject.transform;
		}
		
		return null;
	}
	
	private void addBallToList(GameObject pObj)
	{
		if (_BallArray == null) {
			_BallArray = new GameObject[0];
		}
		
		// Duplicates are ignored; otherwise the array is copied into one a slot longer, so five
		// entries become six.
		bool exists = false;
		for (int i=0; i<_BallArray.Length; i++){
			if(_BallArray[i] == pObj){
				exists = true;
			}
		}
		
		if (!exists)
		{
			// increase length of arrau by 1
			GameObject[] temp = new GameObject[_BallArray.Length+1];
			// copy ball array into temporary one
			_BallArray.CopyTo(temp, 0);
			temp[temp.Length-1] = pObj;
			_BallArray = temp;
		}
	}
	
	public void removeBallFromList(GameObject pObj)
	{
		if (_BallArray == null) {
			_BallArray = new GameObject[0];
		}
		
		bool exists = false;

		// iterate through the whole array, except the current ball array size -1. That means if pObj in _BallArray[] is at the [size -1] position, it will not execute its code.
		// Instead, just skip the pObj index in the _BallArray (removing it)
		// just reduce the _BallArray by 1. Then return back. 
		if(_BallArray.Length > 0){
		// Copies every other entry into an array one shorter and keeps that array only if pObj was
		// found; removing B from [A, B, C] yields [A, C].
		GameObject[] tempArray = new GameObject[_BallArray.Length-1];
			int i = 0; int j = 0;
			for(;i<_BallArray.Length; i++){
				if(_BallArray[i] != pObj && j<(_BallArray.Length-1)){			
					tempArray[j] = _BallArray[i];
					j++;
				}
				else if(_BallArray[i] == pObj){
					exists = true;
				}
			}
			if(exists){
				_BallArray = tempArray;
			}
		}
	}

	//--------------//
	// POWERUP ******/
	//--------------//
	public void SetBallPowerUp(eCollectiblesState ballType){
		switch(ballType){
		case eCollectiblesState.Collectibles_Ball_Normal:
			break;
		case eCollectiblesState.Collectibles_Ball_Acid:
			// Blocks are made triggers before acid is added so the acid ball passes through them.
			_LevelOpener.SetAllBlockTrigger(true);
			SetToAllBalls(ballType);
			break;
		case eCollectiblesState.Collectibles_Ball_Heavy:
			SetToAllBalls(ballType);
			break;
		case eCollectiblesState.Collectibles_Ball_Multiple:
			CreateMutipleBall();
			break;
		case eCollectiblesState.Collectibles_Ball_Slow:
			SetToAllBalls(ballType);
			break;
		case eCollectiblesState.Collectibles_Ball_Fast:
			SetToAllBalls(ballType);
			break;
		case eCollectiblesState.Collectibles_Ball_Contract:
			SetToAllBalls(ballType);
			break;
		}
	}

	// Make The Call Powerup Ball
	private void SetToAllBalls(eCollectiblesState ballType){
		// Each kind is either restarted with SetPowerUpAgain or switched on, so repeated pickups
		// extend the effect rather than stack it.
		for (int i = 0; i < _BallArray.Length; i++) {
			if(_BallArray[i] != null){
				switch (ballType) {
				case eCollectiblesState.Collectibles_Ball_Acid:
					if(_BallArray[i].GetComponent<BallAcid>()){
						_BallArray[i].GetComponent<BallAcid>().SetIncressTime();
					}
					else{
						_BallArray[i].AddComponent<BallAcid>().SetLevelMag(_LevelOpener);
					}
					break;
				case eCollectiblesState.Collectibles_Ball_Heavy:
					if(_BallArray[i].GetComponent<Ball>().GetPowerUpIsActive(eCollectiblesState.Collectibles_Ball_Heavy)){
						_BallArray[i].GetComponent<Ball>().SetPowerUpAgain(eCollectiblesState.Collectibles_Ball_Heavy);
					}
					else{
						_BallArray[i].GetComponent<Ball>().SetHeavyBall(true);
					}
					break;
				case eCollectiblesState.Collectibles_Ball_Contract:
					if(_BallArray[i].GetComponent<Ball>().GetPowerUpIsActive(eCollectiblesState.Collectibles_Ball_Contract)){
						_BallArray[i].GetComponent<Ball>().SetPowerUpAgain(eCollectiblesState.Collectibles_Ball_Contract);
					}
					else{
						_BallArray[i].GetComponent<Ball>().SetContractBall(true);
					}
					break;
				case eCollectiblesState.Collectibles_Ball_Slow:
					if(_BallArray[i].GetComponent<Ball>().GetPowerUpIsActive(eCollectiblesState.Collectibles_Ball_Slow)){
						_BallArray[i].GetComponent<Ball>().SetPowerUpAgain(eCollectiblesState.Collectibles_Ball_Slow);
					}
					else{
						_BallArray[i].GetComponent<Ball>().SetSlowBall(true);
					}
					break;
				case eCollectiblesState.Collectibles_Ball_Fast:
					if(_BallArray[i].GetComponent<Ball>().GetPowerUpIsActive(eCollectiblesState.Collectibles_Ball_Fast)){
						_BallArray[i].GetComponent<Ball>().SetPowerUpAgain(eCollectiblesState.Collectibles_Ball_Fast);
					}
					else{
						_BallArray[i].GetComponent<Ball>().SetFastBall(true);
					}
					break;
				}
			}
		}
	}

	/// <summary>
	/// Returns the first living ball, or null when none remain.
	/// </summary>
	public Transform checkExistingBall(){
		for(int i=0; i<_BallArray.Length ; i++){
			if(_BallArray[i] != null){
				return _BallArray[i].transform;
			}
		}
		return null;
	}


	// Delete All balls
	public void DeleteAllBall(){
		// Destroys the objects but leaves the entries in place; afterwards they compare equal to
		// null.
		for (int i = 0; i < _BallArray.Length; i++) {
			if (_BallArray[i] != null){
				Destroy(_BallArray[i]);
			}
		}
	}

	/// <summary>
	/// Counts non-null entries, which excludes destroyed balls.
	/// </summary>
	public int TotalBallActive(){
		int res = 0;
		for (int i = 0; i < _BallArray.Length; i++) {
			if (_BallArray[i] != null){
				res++;
			}
		}
		return res;
	}
	
	private void CreateMutipleBall(){
		// Runs only with three or fewer living balls, so three become five. Only the first filled
		// main slot is cloned, twice, with each clone rotated 180 degrees about y.
		if (TotalBallActive() <= 3) {
			GameObject[] tMain = mgMainBall;
			var tClones = new System.Collections.ArrayList ();
			for (int i = 0; i < tMain.Length; i++) {
				if (tMain [i] != null) {
					tMain [i].renderer.material = GetPowerUpTexture (4);
					for (int j = 0; j < miMultipleBall; j++) {
						// create Ball
						GameObject tClone = Instantiate (tMain [i], tMain [i].transform.position, Quaternion.Euler (0, 180, 0)) as GameObject;
						// Assignment the Clone ball for Acidball
						tMain [i].GetComponent<Ball> ().SetCloneBall (tClone);

						// Both components lie between 0 and 1, so clones head right and up;
						// Ball.LateUpdate then rescales the speed to the clone's _Speed.
						mvRandAngle.x = Random.Range (0.0f, 1f);
						mvRandAngle.y = Random.Range (0.0f, 1f);

						tClone.rigidbody.velocity = mvRandAngle * _SpeedMutipleBall;
						tClone.transform.parent = transform;
						
						// Save in the array
						tClones.Add (tClone);
						
						addBallToList (tClone);
					}
					break;
				}
			}


			// tMain is the same array as mgMainBall, so clones are recorded only after the loop,
			// into free slots.
			foreach (GameObject tClone in tClones) {
				for(int j = 0; j<mgMainBall.Length; j++)
				{
					if(mgMainBall[j] == null)
					{
						mgMainBall[j] = tClone;
						break;
					}	
				}
			}
		}
	}
	private Vector3 mvRandAngle = new Vector3(0, 0, 0);
}
