/*
 * Builds level objects from parsed data and attaches movement behaviours to them.
 * CreateStaticObstacle spawns an empty object or a prefab and parents it under either the moving
 * pattern or the static pattern. For scorable types it also adds the object's Block score to a
 * running total. The Set* helpers each add and configure one behaviour component. SetStaticDestroy
 * records holders in a 40-slot table, which SetStaticObject searches by id to reparent later
 * objects. ClearStatic must run after a whole level is built: it hands the score and object totals
 * to LevelMag, then resets the counters and the table.
 */
using UnityEngine;

public class LevelHandler : MonoBehaviour {
	
	public Transform 		_Player;
	public LevelMag 		_LevelMag;	
	public GameObject[] 	_ObsPrefabs;
	public GameObject 		_Pattern;
	public GameObject 		_StaticPattern;
	public PatternHandler 	_PatterHandler;
	
	/// <summary>
	/// Filled in call order by SetStaticDestroy through miIndex; it holds at most 40 entries
	/// between ClearStatic calls.
	/// </summary>
	private GameObject[] 	_Static = new GameObject[40];
	private int 			miIndex;
	/// <summary>
	/// Running sum fed through SetTotalScoreInLevel; CreateStaticObstacle adds each counted
	/// obstacle's Block score here.
	/// </summary>
	private int 			miTotalScore;
	private int 			miTotalObj;
	
	#region Startup
	private void Start()
	{		
	}
	#endregion
	
	#region PregenrateObject
	
	public GameObject CreateStaticObstacle(int piType, int piSectionID, string pName, Vector3 pPos, Vector3 pRotation , Vector3 pScale )
	{
		piSectionID--;		
		GameObject tObj = null;
				
		// Types 0 and -1 make an empty placeholder. Any other type picks prefab piType-1, so type
		// 1 uses _ObsPrefabs[0] and type 3 uses _ObsPrefabs[2].
		if(piType == 0 || piType == -1)
		{
			tObj = new GameObject();
			tObj.name = "static";
			tObj.transform.position = pPos;
			tObj.transform.rotation = this.transform.rotation;
		}
		else
			tObj = Instantiate(_ObsPrefabs[piType-1], pPos, this.transform.rotation) as GameObject;
		
		if(tObj != null)
		{
			tObj.name = pName;
			// Replaces the handler rotation given at creation with the level's own Euler angles.
			tObj.transform.eulerAngles = pRotation;
			tObj.transform.localScale = pScale;
			
			// Types 3 and -1 go under the static pattern and are not counted, and type 0 goes
			// under the moving pattern uncounted. Every other type goes under the moving pattern,
			// is counted and adds its score. Example: type 2 makes _ObsPrefabs[1] under _Pattern,
			// raises miTotalObj by 1 and adds that Block's GetScore().
			if(piType == 3 ||piType == -1)	
			{
				tObj.transform.parent = _StaticPattern.transform;			
			}
			else
				
			{
				tObj.transform.parent = _Pattern.transform;
				if(piType != 0)
				{
					miTotalObj ++;
					// Requires a Block component on the prefab; without one GetComponent returns
					// null here.
					SetTotalScoreInLevel(tObj.GetComponent<Block>().GetScore());

				}

			}
			
			return tObj;			
		}
		return null;
	}	
	public void SetStaticObject(GameObject pObject , int staticTypeID)
	{
		// Takes the first recorded holder whose StaticDestroy id matches. If none matches, the
		// object keeps its current parent and no id is set.
		for (int i = 0; i < _Static.Length; i++)
		{
			// Each stored entry carries a StaticDestroy, because SetStaticDestroy adds one before
			// storing the object.
			if(_Static[i] != null && _Static[i].GetComponent<StaticDestroy>().GetId() == staticTypeID)
			{
				pObject.transform.parent = _Static[i].transform;
				if(pObject.GetComponent<Block>())
				{
					pObject.GetComponent<Block>().SetStaticID(staticTypeID);
				}
				break;
			}
		}		
	}
	#endregion
	
	public void SetTotalScoreInLevel(int tTotalScore)
	{	
		miTotalScore +=tTotalScore;
	}
	
	#region FUNTON FOR SETTING BEHAVIER
	// Linear Movement
	private void SetLinerObstacle(bool pbRadial , Vector3 pvRadianRotate, float pfRadianAngle, float pfRadianSpeed)
	{
	}	
	// Static Movement
	public void SetStatic(GameObject tObject , int piSectionID)
	{
		tObject.transform.parent = _StaticPattern.transform;
	}
	
	public void SetBugFly(GameObject tObject, Vector3[] pvPivot)
	{
		tObject.AddComponent<Bug>().SetPivotPoints(pvPivot);
	}
	
	public void SetRotateAround(GameObject tObject, Vector3 pvRadianRotate, float pfRadianAngle, float pfRadianSpeed, bool tRoataeAroundRotate)
	{
		tObject.AddComponent<RotateAround>().SetParameters(pvRadianRotate,pfRadianAngle,pfRadianSpeed,tRoataeAroundRotate);
	}
	
	public void SetPowerUpID(GameObject tObject, int PowerUpID)
	{
		tObject.GetComponent<Block>().SetPowerUpID(PowerUpID);
	}
	
	public void SetRotateDelayStop(GameObject tObject, float tStopAngle, float tSpeed, bool tRevese, float tDelayTimeToStop)
	{
		tObject.AddComponent<RatateDelayStop>().SetParameters(tStopAngle, tSpeed, tRevese, tDelayTimeToStop);
	}
	
	public void SetLinerMove(GameObject tObject, Vector3[] pPivots, float t_Speed, int tstartPivot, bool tRotateToCurve, bool tIsSnakeLevel, bool tIsConstanceSpeedSameTime)
	{
		tObject.AddComponent<linerMove>().SetParameters(pPivots, t_Speed, tstartPivot, tRotateToCurve, tIsSnakeLevel, tIsConstanceSpeedSameTime);
	}
	
	public void SetMoveHalfAngle(GameObject tObject,float tAngleSpeed, float tAngleDir, float tSencivity, float tDelayTimeToStart, float tLength, bool tDontRotateInCenter, bool tSmoothAngle)
	{
		tObject.AddComponent<MoveHalfAngle>().SetParameters(tAngleSpeed, tAngleDir, tSencivity, tDelayTimeToStart, tLength, tDontRotateInCenter,tSmoothAngle);
	}
	
	public void SetSecondaryRotateAround(GameObject tObject,float tAngle, float tSpeed)
	{
		tObject.AddComponent<SecondryRotateAround>().SetParameters(tAngle, tSpeed);
	}
	
	public void SetPingPong(GameObject tObject, float tPosDir, float tMovementSpeed, float tMovementLength)
	{
		tObject.AddComponent<PingPong>().SetParameters(tPosDir, tMovementSpeed, tMovementLength);		
	}
	
	public void SetSmoothMove(GameObject tObject, float tLength, float tSencivity, float tDelayTimeToStart, bool tDirX, bool tDirY, bool tDirZ)
	{
		tObject.AddComponent<smoothMove>().SetParameters(tLength, tSencivity, tDelayTimeToStart, tDirX, tDirY, tDirZ);		
	}
	
	public void SetPosSamePlace(GameObject tObject, float tDir, float tSpeed)
	{
		tObject.AddComponent<positionSamePlace>().SetParameters(tDir, tSpeed);	
	}
	
	public void SetRotate(GameObject tObject, float tSpeed)
	{
		tObject.AddComponent<Rotate>().SetParameters(tSpeed);
	}
	
	public void SetStaticDestroy(GameObject tObject, bool tIsGrandChildToPattern, int tId)
	{
		tObject.AddComponent<StaticDestroy>().SetParameters(tIsGrandChildToPattern, tId);
		// Stores the holder so SetStaticObject can find it by tId; miIndex advances by one per
		// call.
		_Static[miIndex] = tObject;
		miIndex++;
	}
	
	
	public void ClearStatic()
	{		
		GUIHandler._instance.SetCandiesLevelStarts(CurrencyHandler.Instance.Currency);
		// Totals must be sent before the lines below zero them.
		_LevelMag.SetTotalScore(miTotalScore,miTotalObj);
		miIndex= 0;
		miTotalScore = 0;
		miTotalObj = 0;
		// Emptying the table keeps the previous level's holders out of SetStaticObject's search.
		for (int i = 0; i < _Static.Length ; i++) 
		{
			_Static[i] = null;
		}		
	}
	#endregion
}
