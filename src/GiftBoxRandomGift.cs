/*
 * Plays a gift-box opening sequence and holds its reward for later. Awake scales the box up from
 * zero, then lets Update shake it side to side. When the shake time ends, SetStartAni turns on the
 * effects, and SetGift spawns a random prefab from _Gifts and queues its actions. Those actions
 * call callBackAfterAniOver, which fills the reward texts and starts coinAni; Update runs coinAni
 * each frame until the counter reaches 100. SetCanyValueAfterPlay then hands the candy count and
 * the gift id to MenuHandler.
 */
using System;

using UnityEngine;

public class GiftBoxRandomGift: MonoBehaviour
{

	public GameObject[] _Gifts ;
	public GuiGift _guiGift;
	public float _Time;
	public float _Distance;
	public float _GiftSpeed;
	
	private bool mbStartShaking = false;
	private bool mbFirstTime= false;
	private float mfCount = 0;
	private float mfTimeCount = 0;
	private Vector3 mvPosition ;
	private Vector3 mvInitPos;
	
	public GameObject[] coins ;
	private float[] mfCoinsCount;
	public GameObject _TargetCoins;
	public GameObject _Box;
	private bool mbStartCoinAni = false;
	
	private Vector3 mvTargetPos;
	private float mfCoinSpeed = 0.5f;
	private float mfAniCount = 0.0f;
	float mfCoinCount = 0;
	private float mfDelay = 0;
	private Vector3 mvBoxTargetPos = new Vector3();
	private Vector3 mvCoinTargetPos = new Vector3();	
	
	private int TotalTimeAni = 2;
	private Vector3 mvPosGift = new Vector3(0f,-0.83f,-0.69f);

	public BezierScript _besizer;
	public GameObject _partical1;
	public GameObject _partical;
	
	private Vector3 mvScale;
	private string msGiftID;
	private GameObject mactionObj;
	public GUIText _GiftText;
	public GUIText _GiftTextShadow;
	public GUIText _YouGotText;
	public GUIText _YouGotTextShadow;
	public GUIText _BonusCandy;
	public GUIText _BonusCandyShadow;
	
	private int miCandGotRandom;
	public GameObject[] _ExtraText;
	
	// Use this for initialization
	void Start () 
	{
		// Stays true only until a gift has been given once, because SetGift writes the firstGift
		// key.
		mbFirstTime = !PlayerPrefs.HasKey("firstGift");
		 Vector3 VTargetPos =  _TargetCoins.transform.position;
		 VTargetPos.z = 0;
		  mvCoinTargetPos = Camera.main.ViewportToWorldPoint(VTargetPos);
		
		mfCoinsCount = new float[coins.Length];
		
		mvBoxTargetPos = _Box.transform.position;
		
		// Every coin starts on the box with z 0, the same start point that coinAni uses.
		for(int i = 0;i<coins.Length;i++)
		{
			mvBoxTargetPos.z = 0;
			coins[i].transform.position = mvBoxTargetPos;
			mfCoinsCount[i] =0.0f;
		}
		// Box-to-target distance per coin per second of TotalTimeAni. For example, 12 units with 3
		// coins and 2 seconds gives 2.
		mfDelay = Vector3.Distance(_Box.transform.position,mvCoinTargetPos);
		mfDelay = mfDelay / coins.Length;
		mfDelay = mfDelay/TotalTimeAni;
	}
	
	void coinAni()
	{
		if(mbStartCoinAni)
		{
			mfAniCount += Time.deltaTime;
			
			for(int i = 0;i<coins.Length;i++)
			{
				// Coins leave the box 0.15 seconds apart, so coin 3 starts once 0.45 seconds have
				// passed.
				if(mfAniCount > (i * 0.15f))
				{
					// Progress grows by 3 per second, so a coin crosses its path in about 0.3
					// seconds.
					mfCoinsCount[i] += Time.deltaTime * 3;		
					
					mvBoxTargetPos.z = 0;
					mvCoinTargetPos.z= 0;
					
					Vector3 vlPos = linerMove(mvBoxTargetPos,mvCoinTargetPos, (mfCoinsCount[i]));
					
					coins[i].transform.position = vlPos;
					// Resetting at 0.9 sends the coin back to the box after about nine tenths of
					// the trip, so each coin keeps looping until the animation ends.
					if(mfCoinsCount[i] >= 0.9f)
					{
						mfCoinsCount[i] =0.0f;
					}
				}
			}
			// The counter runs from 0 to 100 across TotalTimeAni seconds. With 2 seconds, 1.2
			// seconds shows 60.
			int iShown = (int)(mfAniCount * (100.0f / TotalTimeAni));
			if(iShown > 100)
				iShown = 100;
			_BonusCandy.text = iShown.ToString();
			_BonusCandyShadow.text = iShown.ToString();
			// Once TotalTimeAni has passed, the coins are hidden and the counter is set to 100,
			// since the last frame may have shown less.
			if(mfAniCount > TotalTimeAni)
			{
				for(int i = 0;i<coins.Length;i++)
				{
					coins[i].SetActive(false);
				}
				mbStartCoinAni = false;
				_BonusCandy.text = "100";
				_BonusCandyShadow.text = "100";
			}
		}
	}
	
	/// <summary>
	/// Unclamped linear blend: ttime 0 gives start, 1 gives End and 0.5 gives the midpoint.
	/// </summary>
	Vector3 linerMove(Vector3 start,Vector3 End,float ttime)
	{
		return start + (End - start)*ttime;
	}
	
	void Awake()
	{
		mfCount = 0;
		mvPosition = transform.position;
		mvInitPos = transform.position;
		
		// The box starts at scale zero. The sequence grows it to full size in 0.4 seconds, and
		// only then does callBackInit allow the shake.
		mvScale = Vector3.zero;
		transform.localScale = mvScale;
		
		// mactionObj is a child object that holds the action components. SetGift replaces it with
		// a new one for the gift's actions.
		mactionObj = new GameObject();
		mactionObj.transform.parent = transform;
		CScaleTo cScaleTo = mactionObj.AddComponent<CScaleTo>();
		mvScale.Set(1.0f,1.0f,1.0f);
		cScaleTo.actionWith(gameObject,mvScale,0.4f);
		
		CCallFunc cCallFunc = mactionObj.AddComponent<CCallFunc>();
		cCallFunc.actionWithCallBack(callBackInit);
		
		CSequence sequential = mactionObj.AddComponent<CSequence>();
		sequential.actionWithActions(new CAction[]{cScaleTo,cCallFunc});
		
		sequential.runAction();
	}
	
	void callBackInit()
	{
		mbStartShaking = true;
	}
	
	// Update is called once per frame
	void Update () 
	{
		
		
		if(mbStartShaking)
		{
			mfTimeCount += Time.deltaTime;
			if(mfTimeCount <= _Time)
			{
				// mfCount advances by _GiftSpeed per frame, not per second, so the shake's rate
				// follows the frame rate while _Time bounds how long it lasts.
				mfCount += _GiftSpeed;
				mvPosition = mvInitPos;
				mvPosition.x += Mathf.Cos(mfCount) * _Distance ;
				transform.position = mvPosition;
			}
			else
			{
				// Returns the box to its rest position and clears the counters before the gift is
				// chosen.
				transform.position = mvInitPos;
				mvPosition = mvInitPos;
				mbStartShaking = false;
				mfTimeCount = 0.0f;
				mfCount = 0;
				
				SetStartAni();
			}
		}
		
		coinAni();
		
	}

	
	void SetStartAni()
	{
		 _besizer.enabled = true;
		 _partical.SetActive(true);
		 _partical1.SetActive(true);
		
		SetGift();
	}
	
	void SetGift()
	{
		// Range with int bounds excludes the maximum, so iGift is always a valid index here.
		int iGift = UnityEngine.Random.Range(0,_Gifts.Length);
		
		if(mbFirstTime)
		{
			PlayerPrefs.SetInt("firstGift",1);
			if(iGift == _Gifts.Length)
			{
				iGift = UnityEngine.Random.Range(0,_Gifts.Length);
			}
		}
		
		if(iGift == _Gifts.Length)
		{
			msGiftID ="EMPTY";
			callBackAfterAniOver();
		}
		else
		{
			GameObject giftObj = (GameObject)Instantiate(_Gifts[iGift],mvPosGift,transform.rotation);
			// The clone gets the prefab's scale, and mvScale keeps it so GiftAni can grow the gift
			// to double that size.
			giftObj.transform.localScale = _Gifts[iGift].transform.localScale;
			giftObj.transform.parent = transform;
			mvScale = _Gifts[iGift].transform.localScale;
			
			msGiftID = giftObj.GetComponent<ID>().GetID();
			mactionObj = new GameObject();
			mactionObj.transform.parent = transform;
			GiftAni(giftObj);
		}
	}
	
	void GiftAni(GameObject tObj)
	{
		tObj.transform.localScale = new Vector3(0,0,0);
		mvPosGift.y =0;
		mvPosGift.z = -1;
		tObj.transform.localPosition = mvPosGift;
		
		// Vector3 is a struct, so each actionWith gets its own copy of mvPosGift before the next
		// line changes y.
		CMoveTo cMoveUp = mactionObj.AddComponent<CMoveTo>();
		mvPosGift.y = 1.6f;
		cMoveUp.actionWith(tObj,mvPosGift,0.25f);
		
		CMoveTo cMoveTo = mactionObj.AddComponent<CMoveTo>();
		mvPosGift.y = 0;
		cMoveTo.actionWith(tObj,mvPosGift,2.0f);
		
		CEaseElastic cEaseElastic = mactionObj.AddComponent<CEaseElastic>();
		cEaseElastic.actionWithAction(cMoveTo,EaseType.EaseOut);
		
		
		CScaleTo cScaleTo = mactionObj.AddComponent<CScaleTo>();
		mvScale.Set(mvScale.x*2,mvScale.y*2,mvScale.z*2);
		cScaleTo.actionWith(tObj,mvScale,3.0f);
		
		CEaseElastic cEaseElasticScale = mactionObj.AddComponent<CEaseElastic>();
		cEaseElasticScale.actionWithAction(cScaleTo,EaseType.EaseOut);
		
		
		CCallFunc cCallFunc = mactionObj.AddComponent<CCallFunc>();
		cCallFunc.actionWithCallBack(callBackAfterAniOver);
		
		CDelayTime cDelay = mactionObj.AddComponent<CDelayTime>();
		cDelay.actionWithDuration(1.0f);
		
		// After a 1 second delay, seq1 and the elastic scale run together. seq1 first calls
		// callBackAfterAniOver, so the texts and coins appear as the gift rises to y 1.6 in 0.25
		// seconds, then settles back to 0 over 2 seconds while growing over 3.
		CSequence seq1 = mactionObj.AddComponent<CSequence>();
		seq1.actionWithActions(new CAction[]{cCallFunc,cMoveUp,cEaseElastic});
		
		CSpawnAction spawnAction1 = mactionObj.AddComponent<CSpawnAction>();
		spawnAction1.actionWithActions(new CAction[]{seq1,cEaseElasticScale});
		
		CSequence seq2 = mactionObj.AddComponent<CSequence>();
		seq2.actionWithActions(new CAction[]{cDelay,spawnAction1});
		seq2.runAction();
	}
	
	
	void callBackAfterAniOver()
	{
		// Recomputed at reveal time from _TargetCoins, whose position is read as viewport
		// coordinates, so coinAni aims at its current world point.
		Vector3 VTargetPos =  _TargetCoins.transform.position;
		 VTargetPos.z = 0;
		  mvCoinTargetPos = Camera.main.ViewportToWorldPoint(VTargetPos);
		
		mbStartCoinAni = true;
		AssignText();
		_GiftText.gameObject.SetActive(true);
		_BonusCandy.gameObject.SetActive(true);
		_GiftTextShadow.gameObject.SetActive(true);
		_BonusCandyShadow.gameObject.SetActive(true);
		
		for(int i = 0;i<_ExtraText.Length;i++)
		{
			_ExtraText[i].SetActive(true);
	 	}
		// This 100 matches the counter's end value and is the amount that SetCanyValueAfterPlay
		// passes on.
		miCandGotRandom = 100;
	}
	
	public void SetCanyValueAfterPlay()
	{
		MenuHandler._instance.SetCandy(miCandGotRandom);
		MenuHandler._instance.SetGift(1,msGiftID);
		// Zeroed so that a second call passes 0 candy.
		miCandGotRandom = 0;
	}
	
	private void AssignText()
	{
		// Maps the gift id to two lines of text. An id not listed here leaves the previous texts
		// in place.
		if(msGiftID == "ACTIONFIGURES")
		{
			_YouGotText.text = "You Got An";
			_GiftText.text = "ActionFigure Set";
		}
		else if(msGiftID == "EMPTY")
		{
			_YouGotText.text = "Opps!";
			_GiftText.text = "Its Empty";
		}
		else if(msGiftID == "BASKETBALL")
		{
			_YouGotText.text = "You Got A";
			_GiftText.text = "Basketball";
		}
		else if(msGiftID == "CHOCOLATE")
		{
			_YouGotText.text = "You Got A";
			_GiftText.text = "Box Of Chocolates";
		}
		else if(msGiftID == "SANTA HAT")
		{
			_YouGotText.text = "You Got A";
			_GiftText.text = "Santa Hat";
		}
		else if(msGiftID == "TEDDY")
		{
			_YouGotText.text = "You Got A";
			_GiftText.text = "Teddy Bear";
		}
		else if(msGiftID == "ICE CREAMS")
		{
			_YouGotText.text = "You Got An";
			_GiftText.text = "Ice Cream";
		}
		else if(msGiftID == "SMARTPHONE")
		{
			_YouGotText.text = "You Got A";
			_GiftText.text = "Cell Phone";
		}
		else if(msGiftID == "RUGBY")
		{
			_YouGotText.text = "You Got A";
			_GiftText.text = "Rugby Ball";
		}
		else if(msGiftID == "SKATE BOARD")
		{
			_YouGotText.text = "You Got A";
			_GiftText.text = "Skate Board";
		}
		else if(msGiftID == "TRAIN")
		{
			_YouGotText.text = "You Got A";
			_GiftText.text = "Chu Chu Train";
		}
		else if(msGiftID == "TRICYCLE")
		{
			_YouGotText.text = "You Got A";
			_GiftText.text = "Tri cycle";
		}
		
		_YouGotTextShadow.text = _YouGotText.text;
		_GiftTextShadow.text = _GiftText.text;
		// The share text joins both lines, for example "You Got A Basketball".
		_guiGift.SetShareText(_YouGotTextShadow.text +" "+ _GiftTextShadow.text);
		
	}
}
