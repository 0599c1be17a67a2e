/*
 * Moves the player paddle and manages the ball it serves. Each frame, Update runs input, movement,
 * shake, the size timer, the ball bounds check, clamping and the bounce spring, in that order. So
 * clamping sees the frame's drag or shake before the spring sets height and tilt. In drag mode a
 * press within 3 units grabs the paddle and eases it toward the pointer. In two-touch mode the
 * paddle slides at a fixed speed chosen by screen half. SetPowerUp switches shake and size
 * effects, and the reset methods tear down or restore paddle and balls between levels and
 * sections.
 */
using System;
using UnityEngine;
public class Paddle : MonoBehaviour
{
	public bool _TwoTouch;

	public float _PaddleTwoTouchSpeed;

	public float _Sensitivity = 0.6f;

	public float _cameraSensitivity = 2f;

	public BallManager _BallManager;

	public TouchIndicatorScript _TouchIndicator;

	public Transform _Ball;

	public Transform _BgCam;

	public Transform _MainCam;

	/// <summary>
	/// Base sideways force per unit of hit offset when the ball leaves the paddle; OnCollisionExit
	/// adds it to the ball's own x speed.
	/// </summary>
	public float _BallRelCollisionMultiplier = 1000f;

	public bool _AdjustReslution;

	public ScreenManager _screenMag;

	public CollectibleHandler _CollectibleHandler;

	public LevelMag _LevelMag;

	public GameObject _BallHitEffect;

	public TextMesh _Life;

	/// <summary>
	/// Spare lives: starts at 1, spent by lifeIsThere and restored by Resetlife.
	/// </summary>
	private int miLife;

	private RaycastHit hit;

	private Ray rayDown = new Ray(Vector3.zero, Vector3.zero);

	private Vector3 mvShakePos;

	private Vector3 mvBgCamPos;

	private Vector3 mvMainCamPos;

	/// <summary>
	/// Offset from the pointer's world point to the paddle at the moment of grabbing, added back
	/// while dragging so the paddle does not jump under the finger.
	/// </summary>
	private Vector3 mvPlayerOriginalPos;

	private Vector3 mvIntAngle;

	private Vector2 mvClampPos;

	/// <summary>
	/// Allowed y range, minimum in x and maximum in y, set in Start to one unit either side of the
	/// starting height.
	/// </summary>
	private Vector2 mvMaxClampY;

	private Vector2 mvScreenRatio;

	private float mfShakeSpeed;

	private float mfMaxClampX;

	/// <summary>
	/// X the shake oscillates around and returns to when it ends.
	/// </summary>
	private float mfXposToShakeFromThere;

	private Vector3 mvIntPos;

	private float mfDelaySuperPower;

	private float mfDelayFreeze;

	private float mfDelayInverse;

	private float mfDelayResetSize;

	private float mfDelayShakeCount;

	private bool mbSelected;

	private bool mbSuperPower;

	private bool mbInverseFlag;

	private bool mbShakeFlag;

	private bool mbLostInputFlag;

	private bool mbExpandPaddle;

	private bool mbContractPaddle;

	private bool mbNextSecMoveFlag;

	private bool leftRight;

	private Camera mcMainCamera;

	/// <summary>
	/// World point of the screen's top-right corner plus 0.5; CheckBallDestroy mirrors it for the
	/// left and bottom bounds.
	/// </summary>
	private Vector2 mvScreenSize;

	private float camClampPos = 2f;

	private float mfSantDeerCount;

	private bool mbLevelCompleted;

	/// <summary>
	/// Distance the spring has moved during the current bounce; the bounce stops once this passes
	/// four times _Length.
	/// </summary>
	private float mfPaddleAniStopCount;

	private Vector3 mvInitPos;

	private Vector3 mvAssignPos;

	private Vector3 mvAssignAngle;

	/// <summary>
	/// Rest offset of the bounce spring; the paddle swings around this many units below its start
	/// height.
	/// </summary>
	public float _Length = 0.5f;

	private float velocity;

	private float ScaleInSpring;

	private float diff;

	private float accleration;

	/// <summary>
	/// Spring stiffness: each frame velocity changes by this times the spring's distance from
	/// _Length.
	/// </summary>
	public float Sencivity = 0.009f;

	private float mfDirPaddleAni;

	private bool mbPaddleAni;

	private bool mbStartAni;

	private void Start()
	{
		Application.targetFrameRate = 50;
		this.mcMainCamera = Camera.main;
		this.mvScreenSize = this.mcMainCamera.ScreenToWorldPoint(new Vector2(Screen.width, Screen.height));
		// The extra half unit lets the ball get slightly past the visible edge before it counts as
		// lost.
		this.mvScreenSize.x += 0.5f;
		this.mvScreenSize.y += 0.5f;
		this.mvScreenRatio = new Vector2(768f / Screen.width, 1024f / Screen.height);
		this.mbSelected = false;
		this.mbSuperPower = false;
		this.mbInverseFlag = false;
		this.mbLostInputFlag = false;
		this.mbShakeFlag = false;
		// ClampPosition keeps paddle x within -4 to 4.
		this.mfMaxClampX = 4f;
		this.mfShakeSpeed = 10f;
		this.mvBgCamPos = this._BgCam.position;
		this.mvMainCamPos = this._MainCam.position;
		this.mvClampPos = new Vector2(-3f, -3f);
		this.mvMaxClampY = new Vector2(base.transform.position.y - 1f, base.transform.position.y + 1f);
		this.mvIntPos = base.transform.position;
		this.mvIntAngle = base.transform.eulerAngles;
		this.mvAssignAngle = this.mvIntAngle;
		this.miLife = 1;
		this._Life.text = "x " + this.miLife.ToString();
		this._Ball = this._BallManager.createBallOfType(eCollectiblesState.Collectibles_Ball_Normal, true);
		// A saved TapControl of 1 switches to two-touch control; otherwise the inspector value of
		// _TwoTouch stands.
		if (PlayerPrefs.GetInt("TapControl") == 1)
		{
			this._TwoTouch = true;
		}
	}

	private void SantaDeerMovement()
	{
	}

	private void playerMovements()
	{
		if (this.mbSelected)
		{
			if (this._TwoTouch)
			{
				// Constant speed while selected; handleTouch sets its sign.
				base.transform.Translate(this._PaddleTwoTouchSpeed * Time.deltaTime, 0f, 0f);
			}
			else
			{
				Vector3 mousePosition = Input.mousePosition;
				// Giving z the paddle's depth from the camera makes ScreenToWorldPoint land on the
				// paddle's plane.
				mousePosition.z = base.transform.position.z - this.mcMainCamera.transform.position.z;
				Vector3 gap = this.mcMainCamera.ScreenToWorldPoint(mousePosition);
				gap += this.mvPlayerOriginalPos;
				gap -= base.transform.position;
				// Y is replaced by the pull back to the starting height, so dragging only steers
				// x.
				gap.y = this.mvIntPos.y - base.transform.position.y;
				// The step is a fraction of the gap, so the paddle eases toward the target: a gap
				// of 2 with sensitivity 0.6 at 0.02 s per frame moves it 0.024. Translate uses
				// local axes, so a tilt from PaddleAni skews the step slightly.
				base.transform.Translate(gap * (this._Sensitivity * Time.deltaTime));
			}
		}
	}

	private void ClampPosition()
	{
		if (!this.mbNextSecMoveFlag)
		{
			this.mvClampPos = base.transform.position;
			this.mvClampPos.x = Mathf.Clamp(this.mvClampPos.x, -this.mfMaxClampX, this.mfMaxClampX);
			this.mvClampPos.y = Mathf.Clamp(this.mvClampPos.y, this.mvMaxClampY.x, this.mvMaxClampY.y);
			base.transform.position = this.mvClampPos;
		}
	}

	private bool rayCasting(string tagName)
	{
		this.rayDown = this.mcMainCamera.ScreenPointToRay(Input.mousePosition);
		return Physics.Raycast(this.rayDown, out this.hit, 100f) && this.hit.collider.tag == tagName;
	}

	private void ShakeEffect()
	{
		if (this.mbShakeFlag)
		{
			this.mfDelayShakeCount += Time.deltaTime;
			// PingPong over 0.5, shifted by -0.25, keeps x within 0.25 of the start x, and at
			// speed 10 one back-and-forth takes 0.1 s. Y and z stay where SetPowerUp captured
			// them.
			this.mvShakePos.x = this.mfXposToShakeFromThere - 0.25f + Mathf.PingPong(Time.time * this.mfShakeSpeed, 0.5f);
			base.transform.position = this.mvShakePos;
			if (this.mfDelayShakeCount > 1f)
			{
				this.SetPowerUp(eCollectiblesState.Collectibles_Danger, false);
			}
		}
	}

	public void SetInputs(bool state)
	{
	}

	public bool GetInputs()
	{
		return this.mbLostInputFlag;
	}

	/// <summary>
	/// True only while the current GUI manager's object name contains GUIGameplay, the same test
	/// UserInputs uses.
	/// </summary>
	public bool isPaddleInputActive()
	{
		return this._screenMag.mcurGUIItemsManager.gameObject.name.Contains("GUIGameplay");
	}

	private void UserInputs()
	{
		// No input is read during a shake, because the shake writes the position itself.
		if (!this.mbShakeFlag && !this.mbNextSecMoveFlag)
		{
			if (!this.mbLostInputFlag)
			{
				if (this._screenMag.mcurGUIItemsManager.gameObject.name.Contains("GUIGameplay"))
				{
					if (Input.GetMouseButtonDown(0))
					{
						if (this._TwoTouch)
						{
							this.handleTouch();
						}
						else
						{
							// The grab test is in 2D, so depth does not count; only presses within
							// 3 units select the paddle.
							float distance = Vector2.Distance(base.transform.position, this.mcMainCamera.ScreenToWorldPoint(Input.mousePosition));
							if (distance < 3f)
							{
								this.mbSelected = true;
								Vector3 mousePosition = Input.mousePosition;
								mousePosition.z = base.transform.position.z - this.mcMainCamera.transform.position.z;
								Vector3 touchPos = this.mcMainCamera.ScreenToWorldPoint(mousePosition);
								this.mvPlayerOriginalPos = base.transform.position - touchPos;
								this._TouchIndicator.PlayerTouched();
							}
						}
					}
					else if (Input.GetMouseButtonUp(0))
					{
						// Release ends movement in both modes; in two-touch mode this is what
						// stops the constant slide.
						this.mbSelected = false;
						this._TouchIndicator.Reset();
					}
				}
			}
			else
			{
				// While input is lost a timer runs; after more than 3 seconds it calls SetPowerUp
				// for the freeze collectible with false and restarts.
				this.mfDelayFreeze += Time.deltaTime;
				if (this.mfDelayFreeze > 3f)
				{
					this.SetPowerUp(eCollectiblesState.Collectibles_Paddle_Freeze, false);
					this.mfDelayFreeze = 0f;
				}
			}
		}
	}

	private void mouseUpOnHandTouch()
	{
		if (!this._Ball.GetComponent<Ball>().isAttachedToPaddle())
		{
			int index = Input.touchCount - 1;
			if (Input.GetTouch(index).phase == TouchPhase.Ended && Input.touchCount <= 1)
			{
				this.mbSelected = false;
				this._TouchIndicator.Reset();
			}
			else
			{
				this.handleTouch();
			}
		}
	}

	/// <summary>
	/// False when no ball is tracked or the tracked ball sits on the paddle; PaddlePowerUps uses
	/// this to gate the multiple-ball pickup.
	/// </summary>
	public bool isBallLanched()
	{
		return this._Ball != null && !this._Ball.GetComponent<Ball>().isAttachedToPaddle();
	}

	private void handleTouch()
	{
		// Taps only steer once the ball has left the paddle or no ball is tracked; the latest
		// touch decides.
		if (this._Ball == null || !this._Ball.GetComponent<Ball>().isAttachedToPaddle())
		{
			int index = Input.touchCount - 1;
			Vector3 position = Input.GetTouch(index).position;
			if (Input.GetTouch(index).phase == TouchPhase.Began)
			{
				this.mbSelected = true;
				// The right half, including the exact middle, gives positive speed and the left
				// half negative, with the magnitude kept. With a width of 1080, a touch at x 600
				// moves right.
				if (position.x >= Screen.width / 2)
				{
					this._PaddleTwoTouchSpeed = Mathf.Abs(this._PaddleTwoTouchSpeed);
				}
				else if (position.x < Screen.width / 2)
				{
					this._PaddleTwoTouchSpeed = -Mathf.Abs(this._PaddleTwoTouchSpeed);
				}
				this._TouchIndicator.PlayerTouched();
			}
		}
	}

	/// <summary>
	/// Only the danger, expand and contract types have branches here.
	/// </summary>
	public void SetPowerUp(eCollectiblesState pWhichPowerUp, bool state)
	{
		if (pWhichPowerUp == eCollectiblesState.Collectibles_Danger)
		{
			// Calling this again restarts the shake from the current position and resets its
			// one-second timer.
			// Ending a shake keeps the x it began from, so the paddle goes back there.
			if (state || !this.mbShakeFlag)
			{
				this.mfXposToShakeFromThere = base.transform.position.x;
			}
			this.mbShakeFlag = state;
			this.mvShakePos = base.transform.position;
			this.mfDelayShakeCount = 0f;
			if (!state)
			{
				this.mvShakePos.x = this.mfXposToShakeFromThere;
				base.transform.position = this.mvShakePos;
			}
		}
		else if (pWhichPowerUp == eCollectiblesState.Collectibles_Paddle_Expand)
		{
			// Only a fresh expand changes collider height and animation; repeat pickups just
			// restart the 10 s timer. Coming from contract, ContractReset plays before Expand is
			// queued.
			if (!this.mbExpandPaddle && state)
			{
				base.gameObject.GetComponent<CapsuleCollider>().height = 3.45f;
				if (this.mbContractPaddle)
				{
					base.animation.CrossFade("ContractReset");
					base.animation.PlayQueued("Expand", QueueMode.CompleteOthers);
				}
				else
				{
					base.animation.CrossFade("Expand");
				}
			}
			// Expand and contract exclude each other; with state false both flags end up cleared
			// without touching collider or animation.
			this.mbContractPaddle = false;
			this.mbExpandPaddle = state;
			this.mfDelayResetSize = 0f;
		}
		else if (pWhichPowerUp == eCollectiblesState.Collectibles_Paddle_Contract)
		{
			// Mirrors the expand branch: a fresh contract shrinks the collider and, from expanded,
			// plays ExpandReset before Contract.
			if (!this.mbContractPaddle && state)
			{
				base.gameObject.GetComponent<CapsuleCollider>().height = 1.54f;
				if (this.mbExpandPaddle)
				{
					base.animation.CrossFade("ExpandReset");
					base.animation.PlayQueued("Contract", QueueMode.CompleteOthers);
				}
				else
				{
					base.animation.CrossFade("Contract");
				}
			}
			this.mbExpandPaddle = false;
			this.mbContractPaddle = state;
			this.mfDelayResetSize = 0f;
		}
	}

	private void ResetPaddleSize()
	{
		if (this.mbExpandPaddle || this.mbContractPaddle)
		{
			this.mfDelayResetSize += Time.deltaTime;
			// After more than 10 s in either size, the matching reverse animation plays and the
			// collider returns to 2.53.
			if (this.mfDelayResetSize > 10f)
			{
				if (this.mbExpandPaddle)
				{
					base.animation.CrossFade("ExpandReset");
				}
				else if (this.mbContractPaddle)
				{
					base.animation.CrossFade("ContractReset");
				}
				base.gameObject.GetComponent<CapsuleCollider>().height = 2.53f;
				this.mbExpandPaddle = false;
				this.mbContractPaddle = false;
				this.mfDelayResetSize = 0f;
			}
		}
	}

	public void ResetExpandAndContact()
	{
		if (this.mbExpandPaddle)
		{
			if (base.animation.IsPlaying("Expand"))
			{
				base.animation.CrossFade("ExpandReset");
			}
			// Setting the timer to 10 leaves the flags set, so ResetPaddleSize crosses its limit
			// on the next Update and finishes the reset.
			this.mfDelayResetSize = 10f;
		}
		else if (this.mbContractPaddle)
		{
			if (base.animation.IsPlaying("Contract"))
			{
				base.animation.CrossFade("ContractReset");
			}
			this.mfDelayResetSize = 10f;
		}
		// Collider height is restored at once, even when no size effect is active.
		base.gameObject.GetComponent<CapsuleCollider>().height = 2.53f;
	}

	public void levelCompleteReset()
	{
		// Time scale returns to 1 here; CheckExitingBallAlive sets it to 0 afterwards when the
		// level fails.
		Time.timeScale = 1f;
		this.mbLevelCompleted = false;
		this.mbShakeFlag = false;
		if (this._Ball != null)
		{
			this._Ball.GetComponent<Ball>().Destroy();
			this._Ball = null;
		}
		this._CollectibleHandler.ClearAllPowerUps();
		this.mbSelected = false;
		this._BallManager.DeleteAllBall();
		base.transform.position = this.mvIntPos;
		// Deactivating the paddle stops Update until forNextSection turns it back on.
		base.gameObject.SetActive(false);
		this._TouchIndicator.gameObject.SetActive(false);
		SoundManager.Instance.OnSlowDown(false);
	}

	public void forNextSection()
	{
		// The size reset is scheduled before reactivation so the next Update clears the flags; old
		// balls go before a fresh ball is created at the start position.
		this.ResetExpandAndContact();
		if (this._Ball != null)
		{
			this._Ball.GetComponent<Ball>().Destroy();
			this._Ball = null;
		}
		this._BallManager.DeleteAllBall();
		this.mbLevelCompleted = false;
		base.gameObject.SetActive(true);
		this._TouchIndicator.gameObject.SetActive(true);
		base.transform.position = this.mvIntPos;
		this._Ball = this._BallManager.createBallOfType(eCollectiblesState.Collectibles_Ball_Normal, true);
	}

	public void levelCompleted()
	{
		Time.timeScale = 1f;
		if (this._Ball != null)
		{
			this._Ball.GetComponent<Ball>().Destroy();
			this._Ball = null;
		}
		this._BallManager.DeleteAllBall();
		// With this set, a ball leaving the screen is removed but neither respawns nor fails the
		// level.
		this.mbLevelCompleted = true;
	}

	public void DestroyAllBall()
	{
		if (this._Ball != null)
		{
			this._Ball.GetComponent<Ball>().Destroy();
			this._Ball = null;
		}
		this._BallManager.DeleteAllBall();
	}

	private void CheckBallDestroy()
	{
		// With mvScreenSize (5.5, 8), the ball is lost past x ±5.5 or y ±8.
		if (this._Ball != null && (this._Ball.position.x > this.mvScreenSize.x || this._Ball.position.y < -this.mvScreenSize.y || this._Ball.position.x < -this.mvScreenSize.x || this._Ball.position.y > this.mvScreenSize.y))
		{
			this._Ball.GetComponent<Ball>().Destroy();
			// Removed from the manager's list before CheckExitingBallAlive asks the manager for a
			// surviving ball.
			this._BallManager.removeBallFromList(this._Ball.gameObject);
			this._Ball = null;
			if (!this.mbLevelCompleted)
			{
				this.CheckExitingBallAlive();
			}
		}
	}

	private bool lifeIsThere()
	{
		// When CommonClass._LevelSelectedButton is 1, respawns are unlimited and no life is spent.
		if (CommonClass._LevelSelectedButton == 1)
		{
			return true;
		}
		// The single spare life goes on the first call; later calls return false until Resetlife.
		if (this.miLife == 1)
		{
			this.miLife = 0;
			this._Life.text = "x " + this.miLife.ToString();
			return true;
		}
		return false;
	}

	public void Resetlife()
	{
		this.miLife = 1;
		this._Life.text = "x " + this.miLife.ToString();
	}

	private void CheckExitingBallAlive()
	{
		if (this._Ball == null)
		{
			// A ball still in play takes priority, so losing one of several balls costs no life.
			Transform existingBall = this._BallManager.checkExistingBall();
			if (existingBall != null)
			{
				this._Ball = existingBall;
			}
			else if (this.lifeIsThere())
			{
				this._Ball = this._BallManager.createBallOfType(eCollectiblesState.Collectibles_Ball_Normal, true);
			}
			else
			{
				this._LevelMag.SetScoreOnLevelFailed();
				this.levelCompleteReset();
				// Pausing must come after levelCompleteReset, which sets the time scale to 1.
				Time.timeScale = 0f;
				GameplayHandler.Instance.OnLevelFailed();
				this._screenMag.LoadScreen("GUIContinue");
			}
		}
	}

	private void OnCollisionExit(Collision pCollision)
	{
		GameObject ball = pCollision.collider.gameObject;
		if (ball.tag == "ball")
		{
			SoundManager.Instance.PlaySFX("ball on paddle 2");
			this.mbPaddleAni = true;
			float hitOffset = ball.transform.position.x - base.transform.position.x;
			float ballSpeedX = ball.rigidbody.velocity.x;
			int hitSide = 1;
			if (hitOffset < 0f)
			{
				hitSide = -1;
			}
			// Both branches give -30 times the offset, so a hit 0.5 right of centre gives -15.
			if (hitOffset < 0f)
			{
				this.mfDirPaddleAni = 30f * Mathf.Abs(hitOffset);
			}
			else
			{
				this.mfDirPaddleAni = -(30f * hitOffset);
			}
			// Force x is offset times (hitSide times ball x speed plus the multiplier). Offset 0.5
			// with speed 2 gives 0.5 × 1002 = 501; offset -0.5 with speed 2 gives -0.5 × 998 =
			// -499.
			ball.rigidbody.AddForce(new Vector3(hitOffset * (hitSide * ballSpeedX + this._BallRelCollisionMultiplier), 0f, 0f), ForceMode.Force);
		}
	}

	public void nonHitBlockCount()
	{
		this._CollectibleHandler.AfterNonHitObstaclePowerUp();
	}

	private void PaddleAni()
	{
		if (this.mbPaddleAni)
		{
			// Undamped spring that swings around _Length; ScaleInSpring and velocity carry over
			// between bounces, and only the distance counter resets. From rest at 0, with _Length
			// 0.5 and Sencivity 0.009, the first frame gives velocity 0.0045.
			this.diff = this.ScaleInSpring - this._Length;
			this.accleration = this.diff * this.Sencivity;
			this.velocity -= this.accleration;
			this.ScaleInSpring += this.velocity;
			this.mfPaddleAniStopCount += Mathf.Abs(this.velocity);
			if (this.mfPaddleAniStopCount > Mathf.Abs(this._Length) * 4f)
			{
				this.mfPaddleAniStopCount = 0f;
				this.mbPaddleAni = false;
			}
			this.mvAssignPos = base.transform.position;
			// The paddle sits ScaleInSpring below its start height and tilts by ScaleInSpring
			// times mfDirPaddleAni degrees, overriding the y from dragging.
			this.mvAssignPos.y = this.mvIntPos.y - this.ScaleInSpring;
			base.transform.position = this.mvAssignPos;
			this.mvAssignAngle.z = this.mvIntAngle.z + this.ScaleInSpring * this.mfDirPaddleAni;
			base.transform.eulerAngles = this.mvAssignAngle;
		}
	}

	private void Update()
	{
		this.UserInputs();
		this.playerMovements();
		this.ShakeEffect();
		this.ResetPaddleSize();
		this.CheckBallDestroy();
		this.ClampPosition();
		this.PaddleAni();
	}
}
