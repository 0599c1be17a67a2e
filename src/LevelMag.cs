/*
 * Runs a level's play-time state: it plays hit sounds and blast effects, keeps the level score and
 * its on-screen text, and detects when the level is cleared. Update polls each frame until the
 * moving pattern has no children. It then clears both patterns, tells the paddle, and after 0.8 s
 * rates the score in stars and spawns the completion object with a candy bonus. LevelCompleted
 * later stores score and stars, unlocks the next level and loads the next screen.
 * SetCheckLevelComplete re-arms the clear check, which turns itself off after firing once.
 */
using UnityEngine;
using System.Collections;

public class LevelMag : MonoBehaviour {
	
	
	public GameObject          		_Paddle;
	public GameObject				OnDestroyEffect;
	public GameObject          		_CollectibleHandler;	
	public ScreenManager       		_screenMag;
	public Transform           		_CurPattern;
	public Transform           		_StaticPattern;	
	public TextMesh            		_ScoreMesh;
	public GameObject          		_LevelCompleteChopPref;
	public BlastManager        		_BlastManager;
	
	/// <summary>
	/// Score earned in the current level and shown on _ScoreMesh; reset by clearScoreAndStar and
	/// LevelCompleted.
	/// </summary>
	private int                		levelScore;      
	private int                		miTotalScoreInLevel;
	private int                		miTotalObjectInLevel;
	private int                		miExtraPowerUpPoints;
	private bool               		mbCheckForLevelComplete;
	
	public GameObject          		_TableView;	
	private GameObject   		  	mTableview;
	
	private int 				miStar;		// value between 0 to 3
	
	/// <summary>
	/// Picked from the star band in SetStarValues and handed to the completion object.
	/// </summary>
	private int 				miCandyBonus;
	
	#region StartUp
	// Use this for initialization
	void Start () {
		mbCheckForLevelComplete = true;
	}
	#endregion
	#region PublicFunctions
	
	public void DestroyEffect(Vector3 tPos, int ptype, bool pDrop)
	{		
		// Types 1 to 5 pick a hit sound; any other type plays no sound but still gets a blast
		// below.
		if (ptype == 1)
			SoundManager.Instance.PlaySFX("leavesFlowersHit");
		else if (ptype == 2)
			SoundManager.Instance.PlaySFX("stoneIce");
		else if (ptype == 3)
			SoundManager.Instance.PlaySFX("stoneHit");
		else if (ptype == 4)
			SoundManager.Instance.PlaySFX("plasticObjects");
		else if (ptype == 5)
			SoundManager.Instance.PlaySFX("metalobjects");
			
		if (!pDrop)
		_BlastManager.CreateBlastTypeAtPosition(0,tPos);
		
		else
			_BlastManager.CreateBlastTypeAtPosition(1,tPos);
	}
	public void EffectsOnDestroy(int tType, Vector3 tPos)
	{
		// Only types 1 and 2 make a blast, mapped to blast types 0 and 1; any other value does
		// nothing.
		if (tType == 1)
			_BlastManager.CreateBlastTypeAtPosition(0,tPos);
		else if (tType == 2)
			_BlastManager.CreateBlastTypeAtPosition(1,tPos);
	}
	
	public void SetTotalScore(int tScore, int tNumObjects)
	{
		miTotalScoreInLevel = tScore;
		miTotalObjectInLevel =tNumObjects;
	}		
	
	public void SetPowerUp( eCollectiblesState state, Vector3 pPosition)
	{
		_CollectibleHandler.GetComponent<CollectibleHandler>().SetCollectible(state,pPosition);
	}
	
	#endregion
	#region Updates
	void Update()
	{
		// Fires once, because the flag is cleared in the same block; later frames skip this until
		// SetCheckLevelComplete(true) is called.
		if(mbCheckForLevelComplete && _CurPattern.childCount == 0)
		{
			// Also clears the static pattern, although only the moving pattern's child count
			// decides completion.
			ClearAllElements();			
			_Paddle.GetComponent<Paddle>().levelCompleted();
				SoundManager.Instance.PlaySFX("level cleard");
			StartCoroutine(DelayLeveComplete(0.8f));			
			mbCheckForLevelComplete = false;			
		}
	}
	
	public void SetCheckLevelComplete(bool state)
	{
		mbCheckForLevelComplete = state;
	}
	
	IEnumerator DelayLeveComplete(float secToWait)
	{
		
		yield return new WaitForSeconds(secToWait);
		
		_Paddle.GetComponent<Paddle>().DestroyAllBall();
		_Paddle.GetComponent<Paddle>().ResetExpandAndContact();
		// Must precede the instantiation below, which passes on the miCandyBonus that
		// SetStarValues picks.
		SetStarValues();
		GameObject ChopLevelComp = Instantiate(_LevelCompleteChopPref) as GameObject;
		ChopLevelComp.GetComponent<Chop>().SetCandyFallgCallBack(_CollectibleHandler.GetComponent<CollectibleHandler>().SetAfterLevelCompleteFallingCandy,miCandyBonus);
	}

	public void SetAllBlockTrigger(bool state)
	{
		// Descends into any child that has children and toggles only leaf objects carrying a
		// Block. A Block on an object with children is not toggled itself.
		foreach (Transform child in _CurPattern) 
		{
			if(child.childCount > 0)
			SetAllBockTiggerExceptStatic(child,state);
			else if(child.gameObject.GetComponent<Block>())
			child.gameObject.GetComponent<Block>().SetTriger(state);
			
		}
	}
	
	/// <summary>
	/// Same recursion as SetAllBlockTrigger, applied below trs to any depth.
	/// </summary>
	public void SetAllBockTiggerExceptStatic(Transform trs, bool state)
	{
			foreach (Transform child in trs) 
		{
			if(child.childCount > 0)
			SetAllBockTiggerExceptStatic(child,state);
			else if(child.gameObject.GetComponent<Block>())
			child.gameObject.GetComponent<Block>().SetTriger(state);
			
		}
	}
	
	#endregion
	#region ScoringAndStarRating
	public void SetScore(int HitElementScore)
	{
		// The global score and the level score both grow by the same amount.
		GameplayHandler.Instance.AddScore( HitElementScore);
		levelScore = levelScore + HitElementScore;
		_ScoreMesh.text = levelScore.ToString();
	}
	public void SetStarValues()
	{
		int tScore = LevelScoreData._instance.GetlevelTotalScore(CommonClass._LevelSelectedButton);
		// Stars are the integer quotient of the level score by 1.25 times the level total.
		// Example: a total of 1000 gives a divisor of 1250, so 2600 points earn 2 stars and 5000
		// points earn 4, which is cut to 3 below.
		miStar = levelScore / (int)(tScore * 1.25f);
		if(miStar > 3)
			miStar = 3;
		// Int Random.Range excludes its upper bound, so the bonus bands are 0-9, 20-34, 40-44 and
		// 55-59 candies.
		if(miStar == 0)
			miCandyBonus = Random.Range(0,10);
		else if (miStar == 1)
			miCandyBonus = Random.Range(20, 35);
		else if (miStar == 2)
			miCandyBonus = Random.Range(40, 45);
		else if (miStar == 3)
			miCandyBonus = Random.Range(55, 60);
	}
	#endregion

	#region Clearers
	 public void SetObjectAsRemoveFromeStaticChild(GameObject pObject)
    {
        pObject.transform.parent = _StaticPattern.transform;
    }

    public void ClearAllElements()
    {
        // Destroy takes effect only after the current frame's updates, so every child is still
        // visited while these loops run.
        foreach (Transform child in _CurPattern)
        {
            Destroy(child.gameObject);
        }
        foreach (Transform child in _StaticPattern)
        {
            Destroy(child.gameObject);
        }
    }

    public void clearScoreAndStar()
    {
        miStar = 0;
        levelScore = 0;
        _ScoreMesh.text = levelScore.ToString();
    }
	
	#endregion
	
	#region Setters

    public void SetScoreOnLevelFailed()
    {
	    // The save call runs here before the level score is copied into CommonClass, the reverse
	    // of the order in LevelCompleted.
	    GameplayHandler.Instance.SaveScoreForLevel(CommonClass._LevelSelectedButton);	    
		CommonClass._CurrentLevelScore = levelScore;        
	}
	#endregion
	#region Getters

    public Vector3 GetPaddlePos()
    {
        return _Paddle.transform.position;
    }

    public Transform GetStaticPatten()
    {
        return _StaticPattern;
    }
	#endregion
	
	#region Level Complete
	public void LevelCompleted()
    {
		_Paddle.GetComponent<Paddle>().levelCompleteReset();
		// The score goes into CommonClass before the save call and before levelScore is zeroed
		// below.
		CommonClass._CurrentLevelScore = levelScore;
	    GameplayHandler.Instance.SaveScoreForLevel(CommonClass._LevelSelectedButton);   
        levelScore = 0;
		_ScoreMesh.text = levelScore.ToString();
        // Marks the next level unlocked; the analytics event names carry that level's number.
        PlayerPrefs.SetInt("levelStatus"+(CommonClass._LevelSelectedButton+1), (int)eLevelStatus.UNLOCKED);
        int CurLevel = CommonClass._LevelSelectedButton+1;
		ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Send_Flurry, "Levelunlocked"+CurLevel);
		ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.GoogleAnalyticsEvent, "Unlock_Level_Level"+CurLevel);
        // Stars are copied out to CommonClass and then cleared for the next level.
        CommonClass._StarsInlevel = miStar;
        miStar = 0;
        _Paddle.GetComponent<Paddle>().SetInputs(false);
        // Level 40 loads the game-over screen instead of the level-complete one.
        if(CommonClass._LevelSelectedButton== 40){
		_screenMag.LoadScreen("GUIGameOver");
        }
        else{
		_screenMag.LoadScreen("GUILevelCompletes");
        }

	}
	#endregion
	
}//End of class LevelMag
