/*
 * Drives a single pooled pickup. When the handler wakes it, SetCollectibleID resets its spin,
 * randomizes the spin for some kinds, and starts a grow-in from zero scale to _FinalScale shaped
 * by _Curve. Update advances that animation each frame. Once the pickup falls more than one unit
 * below the negated top-edge height, Update hands it to Block's DestroyOnFallyObject or
 * deactivates it back into the pool.
 */
using UnityEngine;

public class Collectibles : MonoBehaviour 
{
    public eCollectiblesState collectibleID;

    public string _name;
    public AnimationCurve _Curve;

    public Vector3 _FinalScale = new Vector3(0f ,0f ,0f);

    public float _Duration = 1.0f; 
    public bool _FrameRateDependant;

    protected float mfTime;
    protected float mfRate = 1.0f;
    protected bool mAnimationActive;
    private Vector3 _CurrentScale = new Vector3(0f ,0f ,0f);


    private Transform mtPaddle;
    private Vector3 mvScaleAni;
    private Vector3 mvTargetScale;
    private GameObject mAnimation;
	private Vector3 mvInitScale;

    private Vector2 mvScreenSize;
    
    void Awake()
    {
        if (collectibleID != eCollectiblesState.Collectibles_SantaSocks)
        {
            mvInitScale = transform.localScale;
        }
        else
        {
            mvInitScale = transform.localScale * 2;

        }
    }

    void Start()
    {
        mvScreenSize = Camera.main.ScreenToWorldPoint(new Vector2(Screen.width, Screen.height));
        // A trigger collider lets the pickup pass through other colliders and report overlaps
        // instead of bouncing.
        collider.isTrigger = true;
    }

    public void BeginAnimation()
    {
        mfTime = 0f;
        // mfTime runs from 0 to 1 at mfRate per step. For example, a _Duration of 0.5 gives a rate
        // of 2, which takes 0.5 s on the delta-time path or 25 frames on the fixed 0.02 path.
        mfRate = 1.0f / _Duration;
        _CurrentScale = new Vector3(0f,0f,0f);
        gameObject.transform.localScale = _CurrentScale;
        mAnimationActive = true;
    }

    public void PerformAnimation()
    {
        float value = _Curve.Evaluate(mfTime);

        _CurrentScale.x = _FinalScale.x * value;
        _CurrentScale.y = _FinalScale.y * value;
        _CurrentScale.z = _FinalScale.z * value;
        gameObject.transform.localScale = _CurrentScale;
    }

    void Update()
    {
        if (mAnimationActive)
        {
            // When true, real frame time is used; when false, a fixed 0.02 is added per frame, so
            // the duration then depends on frame count.
            if (_FrameRateDependant)
            {
                mfTime += mfRate * Time.deltaTime;
            }
            else
            {
                mfTime += mfRate * 0.02f;

            }
            // Clamping to 1 makes the last frame apply the curve's value at 1 before the animation
            // stops.
            if (mfTime >= 1f)
            {
                mfTime = 1f;
                PerformAnimation();
                mAnimationActive = false;
            }
            else
            {
                PerformAnimation();
            }
        }
        // Objects carrying a Block run that component's own removal; all others just go inactive
        // so the handler can reuse them.
        if (transform.position.y < -(mvScreenSize.y + 1))
        {
            if (transform.GetComponent<Block>())
            {
                transform.GetComponent<Block>().DestroyOnFallyObject();
            }
            else
            {
                gameObject.SetActive(false);
            }
        }
    }

    private void StopAllActions()
    {
        if (mAnimation != null)
        {
            Destroy(mAnimation);
            mAnimation = null;
        }
    }

    void OnDestroy()
    {
        StopAllActions();
    }

	public void SetCollectibleID (Transform tPaddle, float pDir)
	{

        rigidbody.angularVelocity = Vector3.zero;
		mtPaddle = tPaddle;
        // Falling objects, candy, hats and socks get a random z spin from -50 to 49, since integer
        // Range excludes the top; other kinds keep the zeroed spin.
        if (collectibleID == eCollectiblesState.Collectibles_fallingObjects || 
            collectibleID == eCollectiblesState.Collectibles_Candy ||
            collectibleID == eCollectiblesState.Collectibles_SantaHat ||
            collectibleID == eCollectiblesState.Collectibles_SantaSocks)
        {
            rigidbody.angularVelocity = new Vector3(0f, 0f, Random.Range(-50, 50));
        }

        BeginAnimation();
	}

    public eCollectiblesState GetCollectibleID()
    {
        return collectibleID;
    }

    public string Getname()
    {
        return _name;
    }
}
