/*
 * Tracks per-level collectable counts and the score, and turns them into stored totals and
 * achievements. Start subscribes to GameEventHandler's next-level, game-over, restart and menu
 * events. The next-level, restart and menu handlers add the counters to running totals in
 * PlayerPrefs and send any achievement whose threshold is reached through
 * ExternalInterfaceHandler, then zero the counters. Game over runs only OnPopUp, which stores
 * candy and credits it to CurrencyHandler. Score changes are pushed to _ScoreUpdate listeners.
 */
using UnityEngine;

// manages various scoring for the player

public class GameplayHandlerImplementation : MonoBehaviour
{
	public delegate void DestroyCallBack();

	public DestroyCallBack _DestroyCallBack = null;

	public delegate void ScoreUpdated(int pScore);

	public ScoreUpdated 	_ScoreUpdate	= null;

	// current cumulative score the player has
	private int 			miScore 		= 0;
	private int 			miCandy 		= 0;
	private int 			miCoin 			= 0;
	private int 			miSocks 		= 0;
	private int 			miSantaCap      = 0;
	private int 			miHitBulb		= 0;
	/// <summary>
	/// Set once the event handlers are attached, so they are not added a second time.
	/// </summary>
	private bool 			mbRegisteredEvent;


	// ===================================  PROPERTIES  ==============================

	public int Score
	{
		get { return miScore; }
	}

	void Start()
	{
		// Instance builds the event object if none exists yet, so subscribing here also creates
		// it.
		if( GameEventHandler.Instance != null && !mbRegisteredEvent )
		{
			GameEventHandler.Instance._NextLevel 				+= OnNextLevel;
			GameEventHandler.Instance._GameOver  				+= OnGameOver;
			GameEventHandler.Instance._GameRestart  			+= OnRestart;
			GameEventHandler.Instance._GotoMenu  				+= OnMenu;
			mbRegisteredEvent = true;
		}
	}

	/// <summary>
	/// Counts one pickup of the given type for the current level; a type without a case is ignored.
	/// </summary>
	public void CollectedObjectType( eCollectableType pType )
	{
		switch( pType )
		{
		case eCollectableType.Collectable_Candy:
			
			miCandy++;

			break;
		case eCollectableType.Collectable_Coin:
			
			miCoin++;
			
			break;
		case eCollectableType.Collectable_Socks:

			miSocks++;
			
			break; 
		case eCollectableType.Collectable_SantaCap:
			
			miSantaCap++;
			
			break; 
		case eCollectableType.Hit_bulb:
			
			miHitBulb++;
			
			break; 
		}
	}
	
	/// <summary>
	/// Adds the level's candy to the stored total first, then credits it as currency. miCandy is
	/// zeroed only when the currency branch runs, and CountCandies must run before that because it
	/// reads miCandy.
	/// </summary>
	public void OnPopUp ()
	{
		CountCandies();
		if(CurrencyHandler.Instance.Currency >= 0)
		{
			CurrencyHandler.Instance.AddCurrency(miCandy);
			miCandy = 0;
		}
	}

	public void OnNextLevel()
	{
		// do something on exiting the current level and entering the new one
		CheckAchievements();
		// miCandy is not reset here; candy is cleared only through OnPopUp.
		miCoin 					= 0;
		miSocks 				= 0;
		miSantaCap 				= 0;
		miScore 				= 0;
		miHitBulb				= 0;
	}

	public void OnGameOver()
	{
		OnPopUp();
	}

	public void OnLevelFailed()
	{
		OnPopUp();
		
	}
	public void OnRestart()
	{
		CheckAchievements();
		miCoin 					= 0;
		miSocks 				= 0;
		miSantaCap 				= 0;
		miScore 				= 0;
		miHitBulb				= 0;
	}
	
	public void OnMenu()
	{
		CheckAchievements();
		miCoin 					= 0;
		miSocks 				= 0;
		miSantaCap 				= 0;
		miScore 				= 0;
		miHitBulb				= 0;
	}

	public void AddScore( int pScore )
	{
		// A change that would take the score below zero is dropped, yet listeners are still told
		// the current score. Example: a score of 5 with pScore -10 stays 5, and 5 is sent.
		if( ( miScore + pScore ) >= 0 )
			miScore   += pScore; 
	
		if( _ScoreUpdate != null )
			_ScoreUpdate( miScore );
	}

	/// <summary>
	/// Keeps the best score per level under a key such as levelScore3. A missing key counts as 0
	/// and only a higher score overwrites the stored one, so a score of 0 is never written.
	/// </summary>
	public void SaveScoreForLevel( int pLevelNumber )
	{
		int tiScore = 0;

		if( PlayerPrefs.HasKey( "levelScore" + pLevelNumber ) )
			tiScore = PlayerPrefs.GetInt( "levelScore" + pLevelNumber );

		if( tiScore < miScore )
			PlayerPrefs.SetInt( "levelScore" + pLevelNumber, miScore );
	}
	/// <summary>
	/// Adds this level's candy to the stored candyFromPaddle total. The branches form an else-if
	/// chain, so one call sends at most one achievement: the first whose threshold is met and whose
	/// key is absent.
	/// </summary>
	void CountCandies()
	{
		int count = 0;
		if(PlayerPrefs.HasKey("candyFromPaddle")) count = PlayerPrefs.GetInt("candyFromPaddle");
		count = count + miCandy;
		PlayerPrefs.SetInt("candyFromPaddle", count);
		if(count >= 1 && !PlayerPrefs.HasKey("Ach1"))
		{
			ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Send_Achievement,"1");
			PlayerPrefs.SetInt("Ach1",1);
		}
		else if(count >= 300 && !PlayerPrefs.HasKey("Ach4"))
		{
			ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Send_Achievement,"4");
			PlayerPrefs.SetInt("Ach4",1);
		}
		else if(count >= 500 && !PlayerPrefs.HasKey("Ach8"))
		{
			ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Send_Achievement,"8");
			PlayerPrefs.SetInt("Ach8",1);
		}
		else if(count >= 5000 && !PlayerPrefs.HasKey("Ach23"))
		{
			ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Send_Achievement,"23");
			PlayerPrefs.SetInt("Ach23",1);
		}
		else if(count >= 10000 && !PlayerPrefs.HasKey("Ach24"))
		{
			ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Send_Achievement,"24");
			PlayerPrefs.SetInt("Ach24",1);
		}
	}
		
	/// <summary>
	/// Same pattern for hit bulbs: the total is stored under bulb, Ach3 is checked at 300 and, if
	/// that branch is skipped, Ach22 at 5000.
	/// </summary>
	void CountBulbs()
	{
		int count = 0;
		if(PlayerPrefs.HasKey("bulb")) count = PlayerPrefs.GetInt("bulb");
		count = count + miHitBulb;
		PlayerPrefs.SetInt("bulb", count);
		if(count >= 300 && !PlayerPrefs.HasKey("Ach3"))
		{
			ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Send_Achievement,"3");
			PlayerPrefs.SetInt("Ach3",1);
		}else if(count >= 5000 && !PlayerPrefs.HasKey("Ach22"))
		{
			ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Send_Achievement,"22");
			PlayerPrefs.SetInt("Ach22",1);
		}
	}
	/// <summary>
	/// Santa caps follow the same else-if pattern: Ach6 at 200, otherwise Ach7 at 500.
	/// </summary>
	void CountCap()
	{
		int count = 0;
		if(PlayerPrefs.HasKey("cap")) count = PlayerPrefs.GetInt("cap");
		count = count + miSantaCap;
		PlayerPrefs.SetInt("cap", count);
		if(count >= 200 && !PlayerPrefs.HasKey("Ach6"))
		{
			ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Send_Achievement,"6");
			PlayerPrefs.SetInt("Ach6",1);
		}else if(count >= 500 && !PlayerPrefs.HasKey("Ach7"))
		{
			ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Send_Achievement,"7");
			PlayerPrefs.SetInt("Ach7",1);
		}
	}
	/// <summary>
	/// Coins are only added to the stored total; no achievement is tied to them here.
	/// </summary>
	void CountCoin()
	{
		int count = 0;
		if(PlayerPrefs.HasKey("coin")) count = PlayerPrefs.GetInt("coin");
		count = count + miCoin;
		PlayerPrefs.SetInt("coin", count);
	
	}
	
	void CountSocks()
	{
		int count = 0;
		if(PlayerPrefs.HasKey("socks")) count = PlayerPrefs.GetInt("socks");
		count = count + miSocks;
		PlayerPrefs.SetInt("socks", count);
		// Ach9 is sent once, when the stored socks total reaches 300.
		if(count >= 300)
		{
			if(!PlayerPrefs.HasKey("Ach9"))
			{
				ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Send_Achievement,"9");
				PlayerPrefs.SetInt("Ach9",1);
			}
		}
	}
	/// <summary>
	/// Each Count method reads its per-level counter, so this must run before the callers zero
	/// those counters.
	/// </summary>
	void CheckAchievements()
	{
		CountBulbs();
		CountCap();
		CountCoin();
		CountSocks();
	}
	// ==================================================  INTERNAL  ================= 

	void OnDestroy()
	{
		// notify anyone that might want to know this
		if( _DestroyCallBack != null )
			_DestroyCallBack();
	}
}
