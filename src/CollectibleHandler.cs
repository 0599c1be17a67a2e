/*
 * Keeps pools of falling pickups and spends them. Awake creates a fixed set of inactive copies of
 * each prefab as children of this object. SetCollectible or AfterNonHitObstaclePowerUp then pick a
 * pool and pass it to ActiveObjects, which wakes one free copy and launches it with
 * instantateCollectibles. Past a count, acid and multi-ball drops are swapped for candy or festive
 * items; the counters behind this are cleared by resetPowerUpCount. After a level,
 * SetAfterLevelCompleteFallingCandy starts a timed candy shower in Update, which ends by disabling
 * gameplay buttons and opening the level-complete page three seconds later.
 */
using UnityEngine;
using System.Collections;

public class CollectibleHandler : MonoBehaviour 
{
    /// <summary>
    /// Awake reads prefab slots 0 through 13: 0 acid, 1 ball contract, 2 fast, 3 heavy, 4 multiple,
    /// 5 slow, 6 candy, 7 danger, 8 paddle expand, 9 paddle contract, 10 hat, 11 to 13 socks. The
    /// array set in the inspector therefore needs at least 14 filled entries.
    /// </summary>
    public GameObject[] _CollectiblePrefs = new GameObject[10];
    
    public BallManager _BallManager;
    public Transform _TopBoundryCollider;
    public Transform _Paddle;
    public LevelMag _levelComplete;

    private bool mbControl;

    /// <summary>
    /// Number of copies made for each power-up kind, so at most three of one kind can be active at
    /// once.
    /// </summary>
    private int miEachPowerUpLength = 3;
    /// <summary>
    /// Candy pool size; both ordinary candy drops and the level-end shower draw from this pool.
    /// </summary>
    private int miCandyLength = 60;

    /// <summary>
    /// Level-end shower state: this flag runs it, the next field counts seconds since the last
    /// tick, mfDelayTime is the random wait before the next tick, miCandyCount counts ticks and
    /// miGotCandies is the requested total.
    /// </summary>
    private bool mbStartFallingCandies;
    private float mfCandyFallgDCount;
    private float mfDelayTime;
    private int miCandyCount;
    private int miGotCandies;
    /// <summary>
    /// World position of the screen's top-right corner; its x minus 1 bounds the random horizontal
    /// spawn range on both sides.
    /// </summary>
    private Vector2 mvScreenSize;
    /// <summary>
    /// Acid and multi-ball drops seen since resetPowerUpCount; they decide when those drops are
    /// replaced by the random candy roll.
    /// </summary>
    private int miMultiCount, miAcidCount;

  
    private GameObject[] mgCandy;
    private GameObject[] mgDanger;
    private GameObject[] mgPaddle_Contract;
    private GameObject[] mgPaddle_Expand;
    private GameObject[] mgBall_Heavy;
    private GameObject[] mgBall_Contract;
    private GameObject[] mgBall_Multiple;
    private GameObject[] mgBall_Acid;
    private GameObject[] mgBall_Slow;
    private GameObject[] mgBall_Fast;

    private GameObject[] mgSantaHat;
    private GameObject[] mgSantaSocks1;
    private GameObject[] mgSantaSocks2;
    private GameObject[] mgSantaSocks3;

    /// <summary>
    /// Counts calls to AfterNonHitObstaclePowerUp between random drops.
    /// </summary>
    private int miBallNotHitObsCount;

    public ScreenManager _screenMag;
    void Awake()
    {
        mgCandy = new GameObject[miCandyLength];


        mgDanger = new GameObject[miEachPowerUpLength];
        mgPaddle_Contract = new GameObject[miEachPowerUpLength];
        mgPaddle_Expand = new GameObject[miEachPowerUpLength];
        mgBall_Heavy = new GameObject[miEachPowerUpLength];
        mgBall_Contract = new GameObject[miEachPowerUpLength];
        mgBall_Multiple = new GameObject[miEachPowerUpLength];
        mgBall_Acid = new GameObject[miEachPowerUpLength];
        mgBall_Slow = new GameObject[miEachPowerUpLength];
        mgBall_Fast = new GameObject[miEachPowerUpLength];
        mgSantaHat = new GameObject[miEachPowerUpLength];
        mgSantaSocks1 = new GameObject[miEachPowerUpLength];
        mgSantaSocks2 = new GameObject[miEachPowerUpLength];
        mgSantaSocks3 = new GameObject[miEachPowerUpLength];

        // Every pooled object is created here, parented to this transform and left inactive, so a
        // later spawn only toggles and moves an existing copy.
        for (int i = 0; i < miEachPowerUpLength; i++)
        {
            mgDanger[i] = InstantiteObjectsAtStart(7);
            mgPaddle_Contract[i] = InstantiteObjectsAtStart(9);
            mgPaddle_Expand[i] = InstantiteObjectsAtStart(8);
            mgBall_Heavy[i] = InstantiteObjectsAtStart(3);
            mgBall_Contract[i] = InstantiteObjectsAtStart(1);
            mgBall_Multiple[i] = InstantiteObjectsAtStart(4);
            mgBall_Acid[i] = InstantiteObjectsAtStart(0);
            mgBall_Slow[i] = InstantiteObjectsAtStart(5);
            mgBall_Fast[i] = InstantiteObjectsAtStart(2);
            mgSantaHat[i] = InstantiteObjectsAtStart(10);
            mgSantaSocks1[i] = InstantiteObjectsAtStart(11);
            mgSantaSocks2[i] = InstantiteObjectsAtStart(12);
            mgSantaSocks3[i] = InstantiteObjectsAtStart(13);
        }
        for (int i = 0; i < miCandyLength; i++)
        {
            mgCandy[i] = InstantiteObjectsAtStart(6);
        }

        mvScreenSize = Camera.main.ScreenToWorldPoint(new Vector2(Screen.width, Screen.height));
    }

    /// <summary>
    /// Clones the prefab at this object's position as an inactive child; ActiveObjects,
    /// ResetPowerUps and ClearAllPowerUps find the pooled copies by walking this transform's
    /// children.
    /// </summary>
    GameObject InstantiteObjectsAtStart(int pIndex)
    {
        GameObject tCollectible = Instantiate(_CollectiblePrefs[pIndex], transform.position, transform.rotation) as GameObject;
        tCollectible.transform.parent = transform;
        tCollectible.SetActive(false);
        return tCollectible;
    }

    public void SetCollectible(eCollectiblesState state, Vector3 pPosition)
    {
        GameObject[] tPool = null;

        switch (state)
        {
            case eCollectiblesState.Collectibles_Ball_Acid:
                // On level buttons up to 3, the first acid drop is real and later ones are
                // swapped. Above 3 the count is forced to 2, so every acid drop is swapped.
                // Example on level 2: the first call makes miAcidCount 1 and uses the acid pool;
                // the second makes it 2 and goes to the roll.
                if (CommonClass._LevelSelectedButton <= 3)
                {
                    tPool = mgBall_Acid;
                    miAcidCount++;
                }
                else
                {
                    miAcidCount = 2;
                }
                
                if (miAcidCount > 1)
                {
                    // Integer Random.Range excludes the upper bound, so ran is 0 to 7. A 4 or 5
                    // gives a hat (2 in 8), a 6 or 7 gives one of three sock kinds (2 in 8, then 1
                    // in 3 each), and 0 to 3 gives candy (4 in 8).
                    int ran = Random.Range(0, 8);
                    if (ran == 4 || ran == 5)
                    {
                        tPool = mgSantaHat;
                    }
                    else if (ran == 6 || ran == 7)
                    {
                        int tRan = Random.Range(0, 3);
                        if (tRan == 0)
                        {
                            tPool = mgSantaSocks1;
                        }
                        else if (tRan == 1)
                        {
                            tPool = mgSantaSocks2;
                        }
                        else
                        {
                            tPool = mgSantaSocks3;
                        }
                    }
                    else
                    {
                        tPool = mgCandy;
                    }
                }
                break;
            case eCollectiblesState.Collectibles_Ball_Contract:
                tPool = mgBall_Contract;
                break;
            case eCollectiblesState.Collectibles_Ball_Fast:
                tPool = mgBall_Fast;
                break;
            case eCollectiblesState.Collectibles_Ball_Heavy:
                tPool = mgBall_Heavy;
                break;
            case eCollectiblesState.Collectibles_Ball_Multiple:
                tPool = mgBall_Multiple;
                // The first two multi-ball drops since the last reset are kept; from the third on,
                // the same hat, socks or candy roll replaces them.
                miMultiCount++;
                if (miMultiCount > 2)
                {
                    int ran = Random.Range(0, 8);
                    
                    if (ran == 4 || ran == 5)
                    {
                        tPool = mgSantaHat;
                    }
                    else if (ran == 6 || ran == 7)
                    {
                        int tRan = Random.Range(0, 3);
                        if (tRan == 0)
                        {
                            tPool = mgSantaSocks1;
                        }
                        else if (tRan == 1)
                        {
                            tPool = mgSantaSocks2;
                        }
                        else
                        {
                            tPool = mgSantaSocks3;
                        }
                    }
                    else
                    {
                        tPool = mgCandy;   
                    }
                }
                break;
            case eCollectiblesState.Collectibles_Ball_Slow:
                tPool = mgBall_Slow;
                break;
            case eCollectiblesState.Collectibles_Candy:
                // Candy requests go through the same roll, so on average half become candy and
                // half festive items.
                int ran1 = Random.Range(0, 8);
                if (ran1 == 4 || ran1 == 5)
                {
                    tPool = mgSantaHat;
                }
                else if (ran1 == 6 || ran1 == 7)
                {
                    int tRan = Random.Range(0, 3);
                    if (tRan == 0)
                    {
                        tPool = mgSantaSocks1;
                    }
                    else if(tRan ==1)
                    {
                        tPool = mgSantaSocks2;
                    }
                    else
                    {
                        tPool = mgSantaSocks3;
                    }
                }
                else
                {
                    tPool = mgCandy;
                }
                break;
            case eCollectiblesState.Collectibles_Danger:
                tPool = mgDanger;
                break;
            case eCollectiblesState.Collectibles_Paddle_Expand:
                tPool = mgPaddle_Expand;
                break;
            case eCollectiblesState.Collectibles_Paddle_Contract:
                tPool = mgPaddle_Contract;
                break;
            default:
                break;
        }
        // An unknown state leaves tPool null, and nothing spawns.
        if (tPool != null)
        {
            ActiveObjects(tPool, pPosition);
        }
    }

    /// <summary>
    /// Spawning is refused while five or more children of this transform are active. Otherwise the
    /// first inactive copy in the given pool is woken; if every copy in that pool is active, the
    /// request is dropped.
    /// </summary>
    void ActiveObjects(GameObject[] pPowerUps, Vector3 pPosition)
    {
        int tCount = 0;

        foreach (Transform child in transform)
        {
            GameObject go = child.gameObject;
            if (go.activeSelf)
            {
                tCount++;
            }
            if (tCount > 4)
            {
                return;
            }
        }

        for (int i = 0; i < pPowerUps.Length; i++)
        {
            if (pPowerUps[i].activeSelf == false)
            {
                pPowerUps[i].SetActive(true);
                // The position is set before the impulse is applied in instantateCollectibles.
                pPowerUps[i].transform.position = pPosition;
                instantateCollectibles(pPowerUps[i], pPosition); 
                break;
            }
        }

    }

    /// <summary>
    /// Deactivates active children only; unlike ClearAllPowerUps, it leaves the level-end shower
    /// running.
    /// </summary>
    public void ResetPowerUps()
    {
        foreach (Transform child in transform)
        {
            GameObject go = child.gameObject;
            if (go.activeSelf)
            {
                go.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Velocity is zeroed first so a reused copy does not keep the speed it had when it was last
    /// deactivated. The sideways impulse is random in 0 to 1 and flipped negative when spawning at
    /// x above 0.5; for example, x = 3 with a roll of 0.4 gives -0.4. The upward part is a fixed
    /// 0.3, and the signed roll is passed on to SetCollectibleID.
    /// </summary>
    void instantateCollectibles(GameObject pCollectible, Vector3 pPosition)
    {
        pCollectible.transform.parent = transform;
        float tRan = Random.Range(0f, 1f);
		if (pPosition.x > 0.5f)
		{
			tRan = -tRan;
		}
        pCollectible.rigidbody.velocity = Vector3.zero;
        pCollectible.rigidbody.AddRelativeForce(tRan, 0.3f, 0, ForceMode.Impulse);
        pCollectible.GetComponent<Collectibles>().SetCollectibleID(_Paddle, tRan);

    }

    public void SetPowerUpControl(bool state)
    {
        mbControl = state;
    }

    /// <summary>
    /// Besides deactivating every child, this cancels the level-end shower and zeroes its counters,
    /// which ResetPowerUps does not do.
    /// </summary>
    public void ClearAllPowerUps()
    {
        foreach (Transform child in transform)
        {
            child.gameObject.SetActive(false);
            mbStartFallingCandies = false;
            miGotCandies = 0;
            miCandyCount = 0;
            mfDelayTime = 0;
        }
    }

	public void AfterNonHitObstaclePowerUp ()
	{
        // Every fifth call starts a random drop from above the top boundary, with the counter at
        // 4, then set to -1 and bumped back to 0. The x position stays 1 unit inside each screen edge.
        if(miBallNotHitObsCount >= 4)
        {
            miBallNotHitObsCount = -1;
            Vector3 tPos = new Vector3(Random.Range(-(mvScreenSize.x - 1), mvScreenSize.x - 1), _TopBoundryCollider.position.y + 2, 0f);
            GameObject[] tPool = null;
            // Eight equally likely pools; any roll not matched earlier, which is only 7, gives
            // ball contract.
            int tRan = Random.Range(0, 8);
            if (tRan == 0)
            {
                tPool = mgPaddle_Contract;
            }
            else if (tRan == 1)
            {
                tPool = mgDanger;
            }
            else if (tRan == 2)
            {
                tPool = mgBall_Heavy;
            }
            else if (tRan == 3)
            {
                tPool = mgBall_Acid;
            }
            else if (tRan == 4)
            {
                tPool = mgPaddle_Expand;
            }
            else if (tRan == 5)
            {
                tPool = mgCandy;
            }
            else if (tRan == 6)
            {
                tPool = mgBall_Fast;
            }
            else
            {
                tPool = mgBall_Contract;
            }
            // This drop passes through the same five-active cap, so it may not appear; the counter
            // still restarts from zero below.
            ActiveObjects(tPool, tPos);
        }
        miBallNotHitObsCount++;
	}

    void Update()
    {
        // Each tick waits the current random delay, then either drops one candy or, once the tick
        // count reaches the requested total, ends the shower. The delay starts at 0, so the first
        // tick fires on the first frame. Example: with 3 requested, ticks 1 and 2 drop candy and
        // tick 3 ends the shower, so N requested gives N minus 1 candies, and 0 or 1 gives none.
        if (mbStartFallingCandies)
        {
            mfCandyFallgDCount += Time.deltaTime;
            if (mfCandyFallgDCount >= mfDelayTime)
            {
                mfCandyFallgDCount = 0;
                miCandyCount++;
                mfDelayTime = Random.Range(0f, 0.1f);
                if (miCandyCount >= miGotCandies)
                {
                    mbStartFallingCandies = false;
                    miGotCandies = 0;
                    miCandyCount = 0;
                    mfDelayTime = 0;

                        // Buttons are disabled only when the current GUI object's name contains
                        // GUIGameplay.
                        if (_screenMag.mcurGUIItemsManager.gameObject.name.Contains("GUIGameplay"))
                        {
                            _screenMag.mcurGUIItemsManager.gameObject.GetComponent<GUIGameplayMag>().DisableAllButtons();
                        }
                        // The level-complete page opens 3 seconds after the final tick.
                        StartCoroutine(ShowLevelCompletePage(3.0f));
                    
                }
                else
                {
                    Vector3 tPos = new Vector3(Random.Range(-(mvScreenSize.x - 1), mvScreenSize.x - 1), _TopBoundryCollider.position.y + 2, 0f);
                    SagurCrushFalling(mgCandy, tPos);
                }
            }
        }
    }


    /// <summary>
    /// Works like ActiveObjects but without the five-active cap, so the shower can fill the screen;
    /// a drop is skipped only when all 60 candies are active.
    /// </summary>
    void SagurCrushFalling(GameObject[] pPowerUps, Vector3 pPosition)
    {
        for (int i = 0; i < pPowerUps.Length; i++)
        {
            if (pPowerUps[i].activeSelf == false)
            {
                pPowerUps[i].SetActive(true);
                pPowerUps[i].transform.position = pPosition;
                instantateCollectibles(pPowerUps[i], pPosition);
                break;
            }
        }
    }


    /// <summary>
    /// Sets only the flag and total; the timer and tick count keep their current values, which are
    /// zero after a finished or cleared shower.
    /// </summary>
    public void SetAfterLevelCompleteFallingCandy(int tNumCandy)
    {
        mbStartFallingCandies = true;
        miGotCandies = tNumCandy;
    }


    IEnumerator ShowLevelCompletePage(float secToWait)
    {
        // WaitForSeconds follows Time.timeScale, so the wait is in scaled game time.
        yield return new WaitForSeconds(secToWait);
        _levelComplete.LevelCompleted();       
    }

    /// <summary>
    /// Clearing both counters makes the next acid drop and the next two multi-ball drops real
    /// again.
    /// </summary>
    public void resetPowerUpCount()
    {
        miMultiCount = 0;
        miAcidCount = 0;
    }
}
