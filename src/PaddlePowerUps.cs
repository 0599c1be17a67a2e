/*
 * Reacts to objects entering the paddle's trigger. A fire blast starts the paddle shake and is
 * destroyed. A collectible is routed by its ID: to the ball manager for ball effects, to
 * Paddle.SetPowerUp for size and shake, or to score, a random sound and the gameplay handler's
 * collected counts. Collectibles no case claims are identified by the name their Block or
 * Collectibles component reports. The first qualifying power-up sends an achievement request once
 * and saves that in player prefs, and each collectible is deactivated at the end.
 */
using System;
using UnityEngine;
public class PaddlePowerUps : MonoBehaviour
{
	public GameObject _BallMag;

	public LevelMag _LevelMag;

	private BallManager _BallMgScript;

	/// <summary>
	/// Cached from player prefs; GetInt returns 0 for a missing key, so a new player starts at 0.
	/// </summary>
	private int miFirstPowerUp;

	/// <summary>
	/// Set when a case in OnTriggerEnter handles the object; cleared at the start of each trigger
	/// so unmatched collectibles reach the name fallback.
	/// </summary>
	private bool checkAlreadyAssign;

	private void Start()
	{
		this.miFirstPowerUp = PlayerPrefs.GetInt("FirstPowerUp");
		this._BallMgScript = this._BallMag.GetComponent<BallManager>();
	}

	/// <summary>
	/// Forwards paddle-affecting types to the Paddle on the same object with state true; candy and
	/// other types do nothing here.
	/// </summary>
	public void SetPaddleCollectible(eCollectiblesState state)
	{
		switch (state)
		{
		case eCollectiblesState.Collectibles_Candy:
			break;
		case eCollectiblesState.Collectibles_Paddle_Expand:
			base.gameObject.GetComponent<Paddle>().SetPowerUp(state, true);
			break;
		case eCollectiblesState.Collectibles_Paddle_Contract:
			base.gameObject.GetComponent<Paddle>().SetPowerUp(state, true);
			break;
		case eCollectiblesState.Collectibles_Paddle_Freeze:
			base.gameObject.GetComponent<Paddle>().SetPowerUp(state, true);
			break;
		case eCollectiblesState.Collectibles_Danger:
			base.gameObject.GetComponent<Paddle>().SetPowerUp(state, true);
			break;
		default:
			return;
		}
	}

	private void ResetAllPowerUps()
	{
		Paddle paddle = base.GetComponent<Paddle>();
		paddle.SetPowerUp(eCollectiblesState.Collectibles_Paddle_Contract, false);
		paddle.SetPowerUp(eCollectiblesState.Collectibles_Paddle_Expand, false);
		paddle.SetPowerUp(eCollectiblesState.Collectibles_Paddle_Freeze, false);
		paddle.SetPowerUp(eCollectiblesState.Collectibles_Danger, false);
	}

	private void OnTriggerEnter(Collider coll)
	{
		string fallObjectName = string.Empty;
		this.checkAlreadyAssign = false;
		if (coll.tag == "fireBlast")
		{
			this.checkAlreadyAssign = true;
			SoundManager.Instance.PlaySFX("paddleshakes");
			this.SetPaddleCollectible(eCollectiblesState.Collectibles_Danger);
			UnityEngine.Object.Destroy(coll.gameObject);
		}
		if (coll.tag == "collectibles")
		{
			eCollectiblesState collectibleID = coll.gameObject.GetComponent<Collectibles>().GetCollectibleID();
			// Plain collectibles and None do not count toward the first-power-up
			// achievement, which is sent once and saved in player prefs.
			if (this.miFirstPowerUp == 0 && collectibleID != eCollectiblesState.Collectibles_Candy && collectibleID != eCollectiblesState.None && collectibleID != eCollectiblesState.Collectibles_SantaHat && collectibleID != eCollectiblesState.Collectibles_SantaSocks)
			{
				Debug.Log("First PowerUp");
				ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Send_Achievement, "2", null);
				PlayerPrefs.SetInt("FirstPowerUp", 1);
				this.miFirstPowerUp = 1;
			}
			switch (collectibleID)
			{
			case eCollectiblesState.Collectibles_Ball_Acid:
				this._LevelMag.EffectsOnDestroy(2, coll.transform.position);
				this._LevelMag.SetScore(25);
				this.checkAlreadyAssign = true;
				SoundManager.Instance.PlaySFX("acidBallCollecting");
				this._BallMgScript.SetBallPowerUp(collectibleID);
				break;
			case eCollectiblesState.Collectibles_Ball_Multiple:
				// Marked handled even while the ball is on the paddle, so the pickup is used up
				// without any effect.
				this.checkAlreadyAssign = true;
				if (base.gameObject.GetComponent<Paddle>().isBallLanched())
				{
					this._LevelMag.EffectsOnDestroy(2, coll.transform.position);
					this._LevelMag.SetScore(25);
					SoundManager.Instance.PlaySFX("collectMultiple balls");
					this._BallMgScript.SetBallPowerUp(collectibleID);
				}
				break;
			case eCollectiblesState.Collectibles_Ball_Heavy:
				this._LevelMag.EffectsOnDestroy(2, coll.transform.position);
				this._LevelMag.SetScore(25);
				this.checkAlreadyAssign = true;
				SoundManager.Instance.PlaySFX("bigBallCollect");
				this._BallMgScript.SetBallPowerUp(collectibleID);
				break;
			case eCollectiblesState.Collectibles_Ball_Slow:
				// The slow ball shows the effect but adds no score or sound.
				this._LevelMag.EffectsOnDestroy(2, coll.transform.position);
				this.checkAlreadyAssign = true;
				this._BallMgScript.SetBallPowerUp(collectibleID);
				break;
			case eCollectiblesState.Collectibles_Ball_Contract:
				// Only a sound, no score or effect.
				this.checkAlreadyAssign = true;
				SoundManager.Instance.PlaySFX("acidBallWallHit");
				this._BallMgScript.SetBallPowerUp(collectibleID);
				break;
			case eCollectiblesState.Collectibles_Ball_Fast:
				this.checkAlreadyAssign = true;
				SoundManager.Instance.PlaySFX("fast ball power up");
				this._BallMgScript.SetBallPowerUp(collectibleID);
				break;
			case eCollectiblesState.Collectibles_Candy:
				// Candy and both Santa items score 25, play a random collection sound and report
				// the matching collected type.
				this._LevelMag.EffectsOnDestroy(2, coll.transform.position);
				this._LevelMag.SetScore(25);
				this.checkAlreadyAssign = true;
				this.SetCollectionSfx();
				GameplayHandler.Instance.CollectedObjectType(eCollectableType.Collectable_Candy);
				break;
			case eCollectiblesState.Collectibles_Danger:
				this.checkAlreadyAssign = true;
				SoundManager.Instance.PlaySFX("paddleshakes");
				this.SetPaddleCollectible(collectibleID);
				break;
			case eCollectiblesState.Collectibles_Paddle_Expand:
				this._LevelMag.EffectsOnDestroy(2, coll.transform.position);
				this._LevelMag.SetScore(25);
				this.checkAlreadyAssign = true;
				SoundManager.Instance.PlaySFX("PaddleExpand");
				this.SetPaddleCollectible(collectibleID);
				break;
			case eCollectiblesState.Collectibles_Paddle_Contract:
				this.checkAlreadyAssign = true;
				SoundManager.Instance.PlaySFX("paddleContract");
				this.SetPaddleCollectible(collectibleID);
				break;
			case eCollectiblesState.Collectibles_SantaHat:
				this._LevelMag.EffectsOnDestroy(2, coll.transform.position);
				this._LevelMag.SetScore(25);
				this.checkAlreadyAssign = true;
				this.SetCollectionSfx();
				GameplayHandler.Instance.CollectedObjectType(eCollectableType.Collectable_SantaCap);
				break;
			case eCollectiblesState.Collectibles_SantaSocks:
				this._LevelMag.EffectsOnDestroy(2, coll.transform.position);
				this._LevelMag.SetScore(25);
				this.checkAlreadyAssign = true;
				this.SetCollectionSfx();
				GameplayHandler.Instance.CollectedObjectType(eCollectableType.Collectable_Socks);
				break;
			}
			// Only IDs no case handles reach here; a Block also gets DestroyOnFallyObject, and the
			// name picks the collected type.
			if (!this.checkAlreadyAssign)
			{
				if (coll.gameObject.GetComponent<Block>())
				{
					fallObjectName = coll.gameObject.GetComponent<Block>().GetFallObjectID();
					coll.gameObject.GetComponent<Block>().DestroyOnFallyObject();
				}
				else if (coll.gameObject.GetComponent<Collectibles>())
				{
					fallObjectName = coll.gameObject.GetComponent<Collectibles>().Getname();
				}
				// The sound plays even when the name matches none of the four.
				this.SetCollectionSfx();
				if (fallObjectName == "candy")
				{
					this._LevelMag.EffectsOnDestroy(2, coll.transform.position);
					this._LevelMag.SetScore(25);
					GameplayHandler.Instance.CollectedObjectType(eCollectableType.Collectable_Candy);
				}
				else if (fallObjectName == "socks")
				{
					this._LevelMag.EffectsOnDestroy(2, coll.transform.position);
					this._LevelMag.SetScore(25);
					GameplayHandler.Instance.CollectedObjectType(eCollectableType.Collectable_Socks);
				}
				else if (fallObjectName == "cap")
				{
					this._LevelMag.EffectsOnDestroy(2, coll.transform.position);
					this._LevelMag.SetScore(25);
					GameplayHandler.Instance.CollectedObjectType(eCollectableType.Collectable_SantaCap);
				}
				else if (fallObjectName == "coin")
				{
					// Coin is reported as candy in the collected counts.
					this._LevelMag.EffectsOnDestroy(2, coll.transform.position);
					this._LevelMag.SetScore(25);
					GameplayHandler.Instance.CollectedObjectType(eCollectableType.Collectable_Candy);
				}
			}
			// Unity's null comparison also treats a destroyed object as null, which keeps
			// SetActive off destroyed objects.
			if (coll.gameObject != null)
			{
				coll.gameObject.SetActive(false);
			}
		}
	}

	private void SetCollectionSfx()
	{
		// Range with ints excludes the upper bound, so pick is 1 to 6 and each sound has equal
		// odds.
		int pick = UnityEngine.Random.Range(1, 7);
		if (pick == 1)
		{
			SoundManager.Instance.PlaySFX("gift collection");
		}
		else if (pick == 2)
		{
			SoundManager.Instance.PlaySFX("collection 1");
		}
		else if (pick == 3)
		{
			SoundManager.Instance.PlaySFX("collection 2");
		}
		else if (pick == 4)
		{
			SoundManager.Instance.PlaySFX("collection 3");
		}
		else if (pick == 5)
		{
			SoundManager.Instance.PlaySFX("collection 4");
		}
		else
		{
			if (pick != 6)
			{
				return;
			}
			SoundManager.Instance.PlaySFX("collection 5");
		}
	}
}
