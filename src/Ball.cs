/*
 * Drives one ball: it rides on the paddle until a mouse release launches it, then LateUpdate holds
 * its physics speed at _Speed, and collisions destroy blocks while building a running score bonus.
 * BallManager creates the ball and passes in the paddle and itself through
 * SetObjectFromBallManager. It also switches the heavy, contract, fast and slow power-ups, whose
 * Set methods change size, material, speed or the global time scale. Update runs each active
 * power-up for ten seconds of scaled time, then turns it off, and removes the ball once it leaves
 * the screen. Clones receive this state through SetCloneBall and GetCloneBallFunc.
 */
using UnityEngine;

public class Ball : MonoBehaviour {
	public GameObject _Paddle;
	public float _Speed = 10.0f;
	public Vector3 _LaunchVelocity;
	public Vector3 _OffsetFromPaddle;
	public bool _AttachedToPaddle;
	public GameObject mAction;
	// Power up Ball Declare
	// 1.HeavyBall
	private Vector3 mvInitSize = new Vector3 (0, 0, 0);
	private Vector3 mvHeavyBallSize = new Vector3 (0, 0, 0);
	private Vector3 mvContractBallSize = new Vector3 (0, 0, 0);
	private bool mbHeavyBall = false;
	// 2.ContratBall
	private bool mbSlowBallFlag = false;
	private bool mbFastBallFlag = false;
	private bool mbContractFlag = false;

	private bool mbPaddleMagnet = false;
	private bool mbPowerUpFlag = false;

	//3.Fast & Slow Ball
	private float _InitSpeed;

	public AnimationCurve _ScaleUpCurve;
	public AnimationCurve _ScaleDownCurve;


	/// <summary>
	/// Lifetime of every power-up in seconds of Time.deltaTime; the four counters below count up to
	/// it and are reset to 0 when an effect ends or is collected again.
	/// </summary>
	private float mfPowerUpTime = 10.0f;
	private float mfHeavyCount = 0.0f;
	private float mfContractCount = 0.0f;
	private float mfFastCount = 0.0f; 
	private float mfSlowCount = 0.0f;

	/// <summary>
	/// Bonus passed to each block hit. It grows by 99 plus miPowerUpExtraScore per non-bulb block
	/// and resets when the ball touches the paddle.
	/// </summary>
	private int miExtraScores = 0;
	/// <summary>
	/// 300 while heavy, contract or slow is active, otherwise 0; fast does not change it.
	/// </summary>
	private int miPowerUpExtraScore = 0;

	// Controls the Bound of Screem
	private Vector3 mvScreenPoint = new Vector3 (0, 0, 0);
	private Camera mcMainCamera;
	private Vector2 mvScreenSize;

	public BallManager _BallMag;


	// Use this for initialization
	private void Awake () {
		mbPowerUpFlag = false;
		mbHeavyBall = false;

		_InitSpeed = _Speed;
	
		// Base scale captured on wake-up. Heavy size is 1.5 times it and contract size 0.6 times
		// it, so a ball of scale 1 grows to 1.5 or shrinks to 0.6.
		mvInitSize = transform.localScale;
		mvHeavyBallSize = mvInitSize * 1.5f;
		mvContractBallSize = mvInitSize * 0.6f;

		// For Bounding Box
		mcMainCamera = Camera.main;
		// World position of the top-right screen corner. One unit is added on each axis so the
		// ball is removed only once it is past the edge: with a corner at (8, 5), Update destroys
		// the ball beyond x = ±9 or y = ±6.
		mvScreenSize = mcMainCamera.ScreenToWorldPoint (new Vector2 (Screen.width, Screen.height));

		mvScreenSize.x += 1;
		mvScreenSize.y += 1;

		// Screen-pixel area of 200 by 300 in the top-right corner where a mouse release does not
		// launch the ball; Input.mousePosition has its origin at the bottom left.
		rect = new Rect(Screen.width - 200, Screen.height - 300, 200, 300);
	}

	public void SetObjectFromBallManager(GameObject pPaddleObject, bool pAttachedToPaddle, BallManager tBallMag){
		_Paddle = pPaddleObject;
		_AttachedToPaddle = pAttachedToPaddle;
		_BallMag = tBallMag;
	}

	private RaycastHit hit;
	/// <summary>
	/// True when the pointer's ray hits a collider carrying the given tag within 100 units; the hit
	/// is kept in the hit field.
	/// </summary>
	private bool rayCasting(string tagName){
		rayDown = mcMainCamera.ScreenPointToRay(Input.mousePosition);
		if (Physics.Raycast(rayDown, out hit, 100)){
			if(hit.collider.tag == tagName)
				return true;
		}
		return false;
	}
	private bool mbForceOnce = false;
	private Transform mtPaddle;

	// Update is called once per frame
	private void Update () {
		// While attached, the ball is kinematic and follows the paddle at the fixed offset.
		if (_AttachedToPaddle && _Paddle != null) {
			gameObject.transform.position = _Paddle.transform.position+_OffsetFromPaddle;
		}

		// A release launches only while the ball is attached, paddle input is active and the
		// pointer is outside rect. Above the lowest fifth of the view, the ball aims at the
		// pointer; lower down, it launches straight up only when the pointer is on the ball
		// itself.
		if(Input.GetMouseButtonUp(0) && _AttachedToPaddle && _Paddle.GetComponent<Paddle>().isPaddleInputActive() && !rect.Contains(Input.mousePosition)){
			if(mcMainCamera.ScreenToViewportPoint(Input.mousePosition).y > 0.2f)
				LaunchAwayFromPaddle(true);
			else{
				if(rayCasting("ball"))
					LaunchAwayFromPaddle(false);
			}
		}

		// Check PowerUpTime for all type of ball
		if (mbPowerUpFlag) {
			// Timers add Time.deltaTime, which slow ball scales by 0.6, so during slow motion ten
			// timer seconds last about 16.7 real seconds. mbPowerUpFlag is cleared only once all
			// four effects have ended.
			if(mbHeavyBall){
				mfHeavyCount += Time.deltaTime;
				if(mfHeavyCount > mfPowerUpTime){
					mfHeavyCount = 0;
					SetHeavyBall(false);
				}
			}
			if(mbContractFlag){
				mfContractCount += Time.deltaTime;
				if(mfContractCount > mfPowerUpTime){
					mfContractCount = 0;
					SetContractBall(false);
				}
			}
			if(mbFastBallFlag){
				mfFastCount += Time.deltaTime;
				if(mfFastCount > mfPowerUpTime){
					mfFastCount = 0;
					SetFastBall(false);
				}
			}
			if(mbSlowBallFlag){
				mfSlowCount += Time.deltaTime;
				if(mfSlowCount > mfPowerUpTime){
					mfSlowCount = 0;
					SetSlowBall(false);
				}
			}
			if(!mbHeavyBall && !mbContractFlag && !mbFastBallFlag && !mbSlowBallFlag){
				mbPowerUpFlag = false;
			}
		}

		// Remove Ball Out Of the Screen
		if (transform.position.x > mvScreenSize.x || transform.position.y < -mvScreenSize.y || transform.position.x < -mvScreenSize.x || transform.position.y > mvScreenSize.y) {
			Destroy();
		}
	}

	/// <summary>
	/// Removes the ball and undoes its global side effects. If this is the last child under its
	/// parent and it carries acid, the acid ends and block triggers are switched off. Slow-motion
	/// sound and Time.timeScale are reset because SetSlowBall changes them for the whole game. The
	/// call with an argument below resolves to Object.Destroy, not to this method.
	/// </summary>
	public void Destroy(){
		if (gameObject.transform.parent.childCount <= 1 && gameObject.GetComponent<BallAcid>())
				gameObject.GetComponent<BallAcid>().SetAcidBallOff ();

		SoundManager.Instance.OnSlowDown (false);
		mfSlowCount = 0;
		_Speed = _InitSpeed;
		Time.timeScale = 1;
		Destroy (gameObject);
	}
	
	

	private Ray rayDown = new Ray(Vector3.zero, Vector3.zero);
	private Rect rect;
	
	public float radius = 5.0f;
	
	private Vector3 mvNormalizedVel = new Vector3(0, 0, 0);

	private Vector3 mvVelocity = Vector3.zero;
	// Update is called once per frame
	private void LateUpdate () {
		// Re-normalises the velocity every frame so bounces never change speed, then keeps the
		// vertical part at least 2 in size so the ball cannot travel flat. With _Speed 10 and
		// velocity (20, 1, 0), scaling gives about (9.99, 0.50, 0), and y is raised to 2, giving
		// (9.99, 2, 0).
		if (!_AttachedToPaddle) {
			float mag = rigidbody.velocity.magnitude;

			if (mag > 0){
				mvNormalizedVel = rigidbody.velocity;
			
				mvNormalizedVel.Set(mvNormalizedVel.x/mag, mvNormalizedVel.y/mag, mvNormalizedVel.z/mag);
			
				mvNormalizedVel.Set(mvNormalizedVel.x * _Speed, mvNormalizedVel.y * _Speed, mvNormalizedVel.z * _Speed);
			
				rigidbody.velocity = mvNormalizedVel;

				// Error handling with Y velocity = 0;
				if (rigidbody.velocity.y > -2) {
					if(rigidbody.velocity.y < 2) {
						mvVelocity = rigidbody.velocity;
                        // A y of exactly zero is pushed upward.
                        if (rigidbody.velocity.y >= 0) {
							mvVelocity.y = 2;
                        } else if (rigidbody.velocity.y < 0) {
							mvVelocity.y = -2;
                        }
						rigidbody.velocity = mvVelocity;
					}
				}
			}
		}
	}

	public bool isAttachedToPaddle(){
		return _AttachedToPaddle;
	}
	private int i = 0;
	// up down launch
	private float movX = 0.0f, movY = 0.0f;

	/// <summary>
	/// With isDir true, the ball aims at the world point 10 units along the pointer's ray,
	/// flattened to the ball's z; Atan2 followed by cos and sin yields the unit vector toward that
	/// point. Otherwise it goes straight up at (0, 6, 0). In both cases LateUpdate then scales the
	/// velocity to _Speed.
	/// </summary>
	private void LaunchAwayFromPaddle(bool isDir) {
		if (_AttachedToPaddle) {
			_AttachedToPaddle = false;

			mtPaddle = _Paddle.transform;
			//throw the ball
			if(isDir){
				Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
				var pos = ray.origin + ray.direction*10;
				pos.z = transform.position.z;
				
				Vector3 target = pos - transform.position;
				float angle = Mathf.Atan2(target.y, target.x) * Mathf.Rad2Deg;
				movX = Mathf.Cos(Mathf.Deg2Rad * angle);
				movY = Mathf.Sin(Mathf.Deg2Rad * angle);
				
				_LaunchVelocity.x = movX;
				_LaunchVelocity.y = movY;
			}
			else{
				_LaunchVelocity = Vector3.zero;
				_LaunchVelocity.y = 6.0f;
			}
			

			// Physics must take over before the velocity is applied; SetAttachToPaddle makes the
			// ball kinematic again.
			rigidbody.isKinematic = false;

			rigidbody.velocity = _LaunchVelocity;	
		}
	}

	private void OnCollisionEnter(Collision pCollision){
		if (pCollision.gameObject.tag == "block") {

			Block tBlock = pCollision.gameObject.GetComponent<Block>();

			// Bulbs give no bonus; every other hit adds 99 plus any power-up bonus, and
			// the total keeps growing until the ball touches the paddle.
			if (tBlock.GetTypeOfBlock () != (int)eObsType.Obs_Bulb) {
				miExtraScores += 99+miPowerUpExtraScore;
			}

			// A heavy ball destroys the block at once instead of going through Block.Destory. For
			// example, with heavy on, two block hits in a row pass 399 and then 798.
			if(!mbHeavyBall)
				tBlock.Destory (miExtraScores);
			else
				tBlock.ImideteDestroyGameObject(miExtraScores);
		}

		if (pCollision.gameObject.tag == "paddle") {
			// A paddle touch ends the chain. If no block was hit since the previous touch, the
			// paddle is told instead.
			if (miExtraScores != 0)
				miExtraScores = 0;
			else{
				pCollision.gameObject.GetComponent<Paddle>().nonHitBlockCount();
			}
		}	
	}

	public void SetAttachToPaddle(){
		_AttachedToPaddle = true;
		rigidbody.isKinematic = true;
	}

	/// <summary>
	/// Restarts the timer of an already active power-up, so collecting it again gives a fresh ten
	/// seconds.
	/// </summary>
	public void SetPowerUpAgain(eCollectiblesState ballType){
		switch(ballType){
		case eCollectiblesState.Collectibles_Ball_Heavy:
			mfHeavyCount = 0;
			break;
		case eCollectiblesState.Collectibles_Ball_Slow:
			mfSlowCount = 0;
			break;
		case eCollectiblesState.Collectibles_Ball_Fast:
			mfFastCount = 0;
			break;
		case eCollectiblesState.Collectibles_Ball_Contract:
			mfContractCount = 0;
			break;
		default:
			break;
		}
	}

	public bool GetPowerUpIsActive(eCollectiblesState ballType){
		bool bActive = false;

		switch(ballType){
		case eCollectiblesState.Collectibles_Ball_Heavy:
			bActive = mbHeavyBall;
			break;
		case eCollectiblesState.Collectibles_Ball_Slow:
			bActive = mbSlowBallFlag;
			break;
		case eCollectiblesState.Collectibles_Ball_Fast:
			bActive = mbFastBallFlag;
			break;
		case eCollectiblesState.Collectibles_Ball_Contract:
			bActive = mbContractFlag;
			break;
		default:
			break;
		}

		return bActive;
	}

	public bool GetHeavyBall(){
		return mbHeavyBall;
	}

	public void SetHeavyAgain(){
		mfHeavyCount = 0;
	}

	/// <summary>
	/// Heavy and contract are exclusive, so enabling one turns the other off first. Any running
	/// scale action object is destroyed and replaced by a new child whose CScale3dCurve scales the
	/// ball to the target size over one second; that child is destroyed after the second has
	/// passed. Turning heavy off keeps the 300 bonus if slow is still active.
	/// </summary>
	public void SetHeavyBall(bool state){
		if(state){
			if(mbContractFlag == true)
				SetContractBall(false);

			mbPowerUpFlag = true;

			if(mAction != null){
				Destroy(mAction);
			}
			mAction = new GameObject();
			mAction.transform.parent = transform;

			CScale3dCurve tAction = mAction.AddComponent<CScale3dCurve>();
			tAction._Curve = _ScaleUpCurve;
			tAction.actionWith(gameObject, mvHeavyBallSize, 1.0f);
			tAction.runAction();
			Destroy(mAction, 1.0f);
			miPowerUpExtraScore = 300;
		}
		else{
			if(mAction != null){
				Destroy(mAction);
			}
			mAction = new GameObject();
			mAction.transform.parent = transform;
			
			CScale3dCurve tAction = mAction.AddComponent<CScale3dCurve>();
			tAction._Curve = _ScaleUpCurve;
			tAction.actionWith(gameObject, mvInitSize, 1.0f);
			tAction.runAction();
			Destroy(mAction, 1.0f);
			miPowerUpExtraScore = mbSlowBallFlag ? 300 : 0;
			mfHeavyCount = 0;
			mbHeavyBall = false;
		}
		mbHeavyBall = state;
	}


	// ContractBall
	public void SetContractBall(bool state){
		// Mirrors SetHeavyBall for the 0.6 size: it turns heavy off first, shrinks along
		// _ScaleDownCurve and grows back along _ScaleUpCurve, each over one second.
		mbContractFlag = state;
		if (mbContractFlag) {
			if(mbHeavyBall)
				SetHeavyBall(false);

			mbPowerUpFlag = true;

			if(mAction != null){
				Destroy(mAction);
			}
			mAction = new GameObject();
			mAction.transform.parent = transform;

			CScale3dCurve tAction = mAction.AddComponent<CScale3dCurve>();
			tAction._Curve = _ScaleDownCurve;
			tAction.actionWith(gameObject, mvContractBallSize, 1.0f);
			tAction.runAction();
			Destroy(mAction, 1.0f);
			miPowerUpExtraScore = 300;
		} else {
			mfContractCount = 0;
			if(mAction != null){
				Destroy(mAction);
			}
			mAction = new GameObject();
			mAction.transform.parent = transform;
			
			CScale3dCurve tAction = mAction.AddComponent<CScale3dCurve>();
			tAction._Curve = _ScaleUpCurve;
			tAction.actionWith(gameObject, mvInitSize, 1.0f);
			tAction.runAction();
			Destroy(mAction, 1.0f);
			miPowerUpExtraScore = mbSlowBallFlag ? 300 : 0;
		}
	}


	// Fast Ball
	public void SetFastBall(bool state){
		// Fast and slow are exclusive. Fast doubles _Speed from _InitSpeed, so 10 becomes 20, and
		// uses material 1. Turning it off restores material 0 and the base speed.
		mbFastBallFlag = state;
		if (mbFastBallFlag) {
			if(mbSlowBallFlag)
				SetSlowBall(false);

			renderer.material = _BallMag.GetPowerUpTexture(1);

			mbPowerUpFlag = true;
			_Speed = _InitSpeed * 2;
		}
		else{
			renderer.material = _BallMag.GetPowerUpTexture(0);
			mfFastCount = 0f;
			_Speed = _InitSpeed;
		}
	}
	
	// Slow Ball
	public void SetSlowBall(bool state){
		// Slow halves _Speed, so 10 becomes 5, uses material 2 and slows the whole game to time
		// scale 0.6. Turning it off restores scale 1 and keeps the 300 bonus only if heavy or
		// contract is still on.
		mbSlowBallFlag = state;
		if (mbSlowBallFlag) {
			SoundManager.Instance.OnSlowDown(true);
			if(mbFastBallFlag)
				SetFastBall(false);
			renderer.material = _BallMag.GetPowerUpTexture(2);

			mbPowerUpFlag = true;
			_Speed = _InitSpeed / 2.0f;
			Time.timeScale = 0.6f;
			miPowerUpExtraScore = 300;
		}
		else{
			renderer.material = _BallMag.GetPowerUpTexture(0);
			SoundManager.Instance.OnSlowDown(false);
			mfSlowCount = 0f;
			_Speed = _InitSpeed;
			Time.timeScale = 1;
			miPowerUpExtraScore = (mbHeavyBall || mbContractFlag) ? 300 : 0;
		}
	}


	/// <summary>
	/// Called on a fresh clone. The clone's Awake captured its current scale and speed, which may
	/// already be powered up, so base size, base speed and the derived sizes are replaced with the
	/// source ball's. The timers continue from the source's elapsed times.
	/// </summary>
	public void GetCloneBallFunc(Vector3 InitSize, float tSpeed, bool heavy, float heavyCount, bool contract, float contractCount, bool fast,float fastCount, bool slow, float slowCount){
		_InitSpeed = tSpeed;
		mvInitSize = InitSize;
		mbHeavyBall = heavy;
		mbFastBallFlag = fast;
		mbSlowBallFlag = slow;
		mbContractFlag = contract;
		mfHeavyCount = heavyCount;
		mfContractCount = contractCount;
		mfFastCount = fastCount;
		mfSlowCount = slowCount;

		if (mbHeavyBall || mbContractFlag || mbFastBallFlag || mbSlowBallFlag)
			mbPowerUpFlag = true;

		mvHeavyBallSize = mvInitSize * 1.5f;
		mvContractBallSize = mvInitSize * 0.6f;
	}


	// Set Clone Ball
	public void SetCloneBall(GameObject tCloneBall){
		// Acid state is handed over first, then the ball state.
		if (gameObject.GetComponent<BallAcid> ()) {
			gameObject.GetComponent<BallAcid>().SetCloneBall(tCloneBall);
		}
		tCloneBall.GetComponent<Ball>().GetCloneBallFunc(mvInitSize, _InitSpeed, mbHeavyBall, mfHeavyCount, mbContractFlag, mfContractCount, mbFastBallFlag, mfFastCount, mbSlowBallFlag, mfSlowCount);		
	}
}
