/*
 * Runs the level-failed screen. On start it shows the score, the stored high score and the coins
 * gathered this level, sends ad and analytics requests, and asks the online layer for the top five
 * scores on this level's board. ScoreSavedCallBack turns that answer into a JSON array and feeds a
 * fresh copy of the table view. When the request cannot connect, it shows the no-internet labels
 * instead. Each button that leaves the screen sets mbButtonClicked and destroys the table view, so
 * a ranking answer that arrives late is ignored. Logging in from here pays a one-time 1000-coin
 * bonus, keyed on the "firstlogin" preference, and fetches the ranking again.
 */
using UnityEngine;
using System;
using FBKit;

public class LevelFailedMag : GUIItemsManager
{
	public GameObject _login;
	public GameObject _Invite;
	public GameObject _TableView;
	/// <summary>
	/// Live clone of _TableView. It is null until the first ranking answer and is replaced on each
	/// later answer.
	/// </summary>
	GameObject mTableview = null;
	public GUIText _Score;
	public GUIText _HighScore;
	public GUIText _CandyCollected;
	public GUIText _CandiesCollectedInlevels;
	public GUIText _LevlNum;
	public GUIText _LevlNumShadow;
	public GameObject[] _NoInternet;
	public GameObject[] _FBloading;
	public GameObject _CollectGift;
	public GameObject _GiftBox;
	public GameObject _FreeCoins;
	/// <summary>
	/// Set by leaving actions; once it is true, ScoreSavedCallBack ignores ranking results.
	/// </summary>
	bool mbButtonClicked;
	
	void Start()
	{
		// Before the first login, the no-internet labels also prompt the player with the login
		// bonus that EnableAllButtons pays out.
		if(!PlayerPrefs.HasKey("firstlogin"))
		{
			for(int i=0;i<_NoInternet.Length;i++)
			{
				_NoInternet[i].GetComponent<GUIText>().text = "Compete with your friends online.\nLogin and earn +1000 coins free";
			}
		}
		GameplayHandler.Instance.OnPopUp();
		PlayerPrefs.SetInt("ContinueCount",1);
		
		ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Show_Banner_Bottom_Ads,string.Empty,null);
		// The bottom banner is requested for every level, but full-screen ads only for levels
		// above 2.
		if(CommonClass._LevelSelectedButton>2)
		{
			ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Show_FullScreen_Ads,string.Empty,null);
		}
		
		ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Send_Flurry,"Failed_"+CommonClass._LevelSelectedButton,null);
		ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.GoogleAnalyticsEvent,"Levels_Failed_Level"+CommonClass._LevelSelectedButton,null);
		// Appends the level number to whatever prefix the label holds in the scene, so the shadow
		// label is copied afterwards to match.
		_LevlNum.text +=CommonClass._LevelSelectedButton;
		_LevlNumShadow.text = _LevlNum.text;
		GameplayHandler.Instance.OnGameOver();
		_Score.text=CommonClass._CurrentLevelScore.ToString();
		// GetInt gives 0 when no score has been stored for this level yet.
		int highScore=PlayerPrefs.GetInt("levelScore"+CommonClass._LevelSelectedButton) ;		
		_HighScore.text=highScore.ToString();
		// Coins gained are the current balance minus the balance recorded at level start, and a
		// result of zero or less shows as "0". For example, 1200 now and 1250 at start gives -50,
		// which shows as 0.
		int collected = CurrencyHandler.Instance.Currency - GUIHandler._instance.GetCandiesLevelStarts();
		if(collected>0)
		{
			_CandiesCollectedInlevels.text = collected.ToString();
		}
		else
		{
			_CandiesCollectedInlevels.text = "0";
		}
		_CandyCollected.text = CurrencyHandler.Instance.Currency.ToString();
		// The loading indicators stay on until ScoreSavedCallBack gets data or a not-connected
		// result.
		for(int i=0;i<_FBloading.Length;i++)
		{
			_FBloading[i].SetActive(true);
		}
		// Asks for the top 5 entries of the board named after this level; the answer comes back
		// through ScoreSavedCallBack.
		OnlineInterfaceHandler.Instance.SendRequest(eONLINE_REQ_TYPE.GET_TOP_N_RANKING_LIST,"5",ScoreSavedCallBack,"PSCLevelScore"+CommonClass._LevelSelectedButton);
		
		if(OnlineSocialHandler.Instance.GetIsLoggedIn())
		{
			_login.SetActive(false);
			_Invite.SetActive(true);
		}
		else
		{
			_login.SetActive(true);			
			_Invite.SetActive(false);
		}
		
		// The gift controls stay hidden and the free-coins button stays visible until WaitForBonus
		// calls BonusReady.
		_CollectGift.SetActive(false);
		_GiftBox.SetActive(false);
		_FreeCoins.SetActive(true);
		Init();		
		// Registers BonusReady as the completion callback of the WaitForBonus component on this
		// object.
		GetComponent<WaitForBonus>()._WaitCompleteCallBack = BonusReady;
	}
	
	/// <summary>
	/// Swaps the free-coins button for the gift controls and plays their entry animations with no
	/// completion callback.
	/// </summary>
	public void BonusReady()
	{
		_FreeCoins.SetActive(false);			
		_CollectGift.SetActive(true);
		_GiftBox.SetActive(true);
		_CollectGift.GetComponent<MenuItemEntryAnim>().beginAnimationWithCallBack(null);
		_GiftBox.GetComponent<MenuItemEntryAnim>().beginAnimationWithCallBack(null);
	}
	
	public void OnSubScreenSelectedEvent(GUIItem item)
	{
		if(meState!=eGUI_ITEMS_MANAGER_STATE.Settled)
			return;
	}
	
	/// <summary>
	/// Presses count only while the screen is settled and a screen manager is attached, and each
	/// accepted press resets the time scale to 1 before branching on the item name.
	/// </summary>
	public override void OnSelectedEvent(GUIItem item)
	{
		if (meState == eGUI_ITEMS_MANAGER_STATE.Settled && _screenManager != null)
		{
			SoundManager.Instance.PlaySFX("Click");
			Time.timeScale = 1;
			// Restart resets power-ups and gameplay, hides the banner, and loads the gameplay
			// screen through the screen manager instead of reloading the scene.
			if(item.name == "Restart")
			{
				ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.GoogleAnalyticsEvent,"Levels_Replay_Level"+CommonClass._LevelSelectedButton,null);	
				GUIHandler._instance.resetPowerUps();				
				GameplayHandler.Instance.OnRestart();	
				ResetFBloading();
				ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Hide_Banner_Ads,string.Empty,null);	
				GUIHandler._instance.SetCollectiblePowerUpCountReset();
				mbButtonClicked = true;
				if(mTableview!=null)
					Destroy(mTableview);
				_screenManager.LoadScreen("GUIGameplay");
				GUIHandler._instance.SetLevel();
			}
			else if(item.name == "LevelPage")
			{		
				// Going to the level page reloads scene 0 with _OpenGUIScreenMagInt set to 1;
				// OnBackButton takes the same steps.
				GameplayHandler.Instance.OnRestart();
				ResetFBloading();
				ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Hide_Banner_Ads,string.Empty,null);	
				mbButtonClicked = true;
				if(mTableview!=null)
					Destroy(mTableview);
				GUIHandler._instance.SetLoadingScreenActive(true);
				CommonClass._OpenGUIScreenMagInt = 1;
				Application.LoadLevel(0);
				
			}
			else if(item.name == "FbInvite")
			{
				ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Send_Flurry,"FBInvite",null);		
				ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.GoogleAnalyticsEvent,"Social_FbInvite",null);
				Invite();
			}
			else if(item.name == "login")
			{
				ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.GoogleAnalyticsEvent,"Social_FbLogIn_LevelFailedPg",null);
				// The login result goes to EnableAllButtons, which also pays the first-login
				// bonus.
				GUIHandler._instance.FB_LogIn(EnableAllButtons);
			}
			else if(item.name == "CollectGift")
			{
				ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.GoogleAnalyticsEvent,"Gift_Collect_LevelFailedPg_100",null);	
				
				// Collecting the gift takes the level-page steps but reloads scene 0 without
				// setting _OpenGUIScreenMagInt.
				GameplayHandler.Instance.OnRestart();
				ResetFBloading();
				ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Hide_Banner_Ads,string.Empty,null);	
				mbButtonClicked = true;
				if(mTableview!=null)
					Destroy(mTableview);
				GUIHandler._instance.SetLoadingScreenActive(true);
				Application.LoadLevel(0);
			}
			else if(item.name == "FreeCoins")
			{
				mbButtonClicked = true;
				if(mTableview!=null)
					Destroy(mTableview);
				ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.GoogleAnalyticsEvent,"Offers_GetFreeCoins_LevelFailPg",null);	
				_screenManager.userdata = "GUILevelFailed";
				_screenManager.LoadScreen("GuiFreeCoins");
			}
		}
	}
	/// <summary>
	/// Login callback: enables or disables screen input by state. If a session now exists, it pays
	/// the first-login bonus once, swaps login for invite, hides the no-internet labels, turns the
	/// loaders back on and requests the ranking again.
	/// </summary>
	void EnableAllButtons(bool state)
	{
		if (state)
		{
			_screenManager.EnableInput();
		}
		else
		{
			_screenManager.DisableInput();
		}

		if(OnlineSocialHandler.Instance.GetIsLoggedIn())
		{
			// Once the firstlogin key is set, later logins skip the 1000 coins.
			if(!PlayerPrefs.HasKey("firstlogin"))
			{
				PlayerPrefs.SetInt("firstlogin",1);
				CurrencyHandler.Instance.AddCurrency(1000);
				_CandyCollected.text = CurrencyHandler.Instance.Currency.ToString();
			}
			_login.SetActive(false);
			_Invite.SetActive(true);
			for(int i=0;i<_NoInternet.Length;i++)
			{
				_NoInternet[i].SetActive(false);
			}
			for(int i=0;i<_FBloading.Length;i++)
			{
				_FBloading[i].SetActive(true);
			}
			OnlineInterfaceHandler.Instance.SendRequest(eONLINE_REQ_TYPE.GET_TOP_N_RANKING_LIST,"5",ScoreSavedCallBack,"PSCLevelScore"+CommonClass._LevelSelectedButton);
		}
	}
	/// <summary>
	/// Turns off every loading indicator; Restart, LevelPage, CollectGift and the back button call
	/// it.
	/// </summary>
	void ResetFBloading()
	{
		for(int i=0;i<_FBloading.Length;i++)
		{
			_FBloading[i].SetActive(false);
		}
	}
	/// <summary>
	/// Builds an invite request as a JSON object, capped at 10 recipients and filtered to
	/// app_non_users, with empty data and id fields. Its result goes to ScoreSavedCallBack, which
	/// acts only on not-connected results for invites.
	/// </summary>
	void Invite ()
    {
        string title = "Invitation";
        string message = "Check out this cool game, Paddle Shock Breakout, I found on the AppStore!";
        // The filter list is itself JSON array text, stored as a string field.
        string filters = "[\"app_non_users\"]";
        string data = string.Empty;
        string maxRecipients = "10";
        string id = string.Empty;

        FBKit.JSONObject inputData = new FBKit.JSONObject();
        inputData.AddField("message", message);
        inputData.AddField("filters", filters);
        inputData.AddField("maxRecipients", maxRecipients);
        inputData.AddField("title", title);
        inputData.AddField("data", data);
        inputData.AddField("id", id);
		
        OnlineInterfaceHandler.Instance.SendRequest (
            eONLINE_REQ_TYPE.INVITE_FRIENDS, 
            inputData.print (), 
            ScoreSavedCallBack, null);        
    }
	
	/// <summary>
	/// Shared result handler for the ranking and invite requests; it acts only on ranking results
	/// and on not-connected results.
	/// </summary>
	void ScoreSavedCallBack(string strResult,eONLINE_REQ_TYPE eRequestType,System.Collections.Generic.IList<UserData>data = null)
	{
		if(eRequestType == eONLINE_REQ_TYPE.GET_TOP_RANKING_LIST 
				|| eRequestType == eONLINE_REQ_TYPE.GET_TOP_N_RANKING_LIST)
		{
			// Ignored once a leaving button has been pressed.
			if(strResult == "GetScoreCompleted"  && !mbButtonClicked)
			{
				// Each answer replaces the previous table view with a new clone of _TableView.
				if(mTableview!=null)
				{
					Destroy(mTableview);
					mTableview = null;
				}
				if(mTableview == null)
				{
					mTableview = (GameObject)Instantiate(_TableView);
				}
				JSONObject _json = new JSONObject();
				_json.type = JSONObject.Type.ARRAY;
				// With null data, the new table view is not filled and the loading indicators stay
				// on.
				if (data != null)
				{
					for(int i=0;i<_FBloading.Length;i++)
					{
						_FBloading[i].SetActive(false);
					}
					for(int i=0;i<_NoInternet.Length;i++)
					{
						_NoInternet[i].SetActive(false);
					}
					// Each user becomes an object with Name, Image, Rank, Score and
					// Installed=true. For example, three users give a three-element array, which
					// is passed as text together with 0.
					for(int i=0;i<data.Count;i++)
					{
						JSONObject _user =new JSONObject();
						_user.AddField("Name",data[i]._UserName);
						_user.AddField("Image",data[i]._UserImageURL.ToString());
						_user.AddField("Rank",data[i]._UserRank.ToString());
						_user.AddField("Score",data[i]._UserScore.ToString());
						_user.AddField("Installed",true);
						_json.list.Add(_user);
					}
					mTableview.GetComponent<FBTableViewDelegate>().FillTableViewWithData(_json.print(),0);
				}
			}
		}
		
		// Not-connected results: ranking and update failures swap the loaders for the no-internet
		// labels, while login, invite and share failures each show a popup.
		if(eRequestType == eONLINE_REQ_TYPE.NO_INTERNET_CONNECTION)
		{
			if(strResult =="UpdateNotConnected" 
				|| strResult =="GetTopNRankNotConnected")
			{
				for(int i=0;i<_FBloading.Length;i++)
				{
					_FBloading[i].SetActive(false);
				}
				for(int i=0;i<_NoInternet.Length;i++)
				{
					_NoInternet[i].SetActive(true);
				}
			}
			else if(strResult == "LoginNotConnected")
			{
				ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.ShowPopup,"Connection Failed_Could not connect to server",null);		
			}
			else if(strResult == "InviteNotConnected" ||
					strResult == "ShareNotConnected")
			{
				ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.ShowPopup,"Connection Failed_You have not logged into facebook",null);		
			}
		}			
	}
	/// <summary>
	/// Destroys the table view if there is one and clears the reference.
	/// </summary>
	public void DestroyTableView()
	{
		if(mTableview!=null)
		{
			Destroy(mTableview);
			mTableview = null;
		}
	}
	
	/// <summary>
	/// Back does what the LevelPage button does: resets gameplay, hides the banner, blocks late
	/// ranking results, shows the loading screen and reloads scene 0 with _OpenGUIScreenMagInt = 1.
	/// </summary>
	public override void OnBackButton(string pString)
	{
		if ( meState == eGUI_ITEMS_MANAGER_STATE.Settled && _screenManager != null )
		{
			GameplayHandler.Instance.OnRestart();
			ResetFBloading();
			ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Hide_Banner_Ads,string.Empty,null);	
			mbButtonClicked = true;
			if(mTableview!=null)
				Destroy(mTableview);
			GUIHandler._instance.SetLoadingScreenActive(true);
			CommonClass._OpenGUIScreenMagInt = 1;
			Application.LoadLevel(0);
		}
	}
}
