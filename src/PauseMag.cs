using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class GUIHoler
{
	public GUIItem _HolderItem;
	public GUIItem[] _Items = new GUIItem[0];
	public void DoEntryAnimation()
	{
		if(_HolderItem!=null)
		{
			_HolderItem.gameObject.SetActive(true);
		}
		for(int i=0;i<_Items.Length;i++)
		{
			// Every item needs a MenuItemEntryAnim component, or this call throws. Exit needs
			// MenuItemExitAnim in the same way.
			_Items[i].GetComponent<MenuItemEntryAnim>().beginAnimationWithCallBack(null);
		}

	}

	public void DoExitAnimation()
	{
		for(int i=0;i<_Items.Length;i++)
		{
			_Items[i].GetComponent<MenuItemExitAnim>().beginAnimationWithCallBack(null);
		}
	}
}
public class PauseMag : GUIItemsManager 
{
	//-- ipad video about its animaton
	bool tbIsIpad = false;
	public GUIHoler[] _HolderList;

	//-- offline setting
	public GameObject _login;//for login btn game obj
	public GameObject _Share;//for share btn game obj
	public GameObject _Invite;//for invite btn game obj

	//-- online score
	public GameObject _TableView;
	GameObject mTableview;
	bool mbButtonClicked = false;
	
	//-- about screen
	public GUIText _LevlNum;
	public GUIText _LevlNumShadow;

	//-- no internet text in online
	public GameObject[] _NoInternet;
	//-- loading..
	public GameObject[] _FBloading;

	GUIHoler mCurHolder;
	// Use this for initialization
	void Awake () 
	{
		//-- if fist time change text
		if(PlayerPrefs.HasKey("firstlogin") == false)
		{
			for(int n=0; n < _NoInternet.Length;n++)
			{
				// This text is changed only while the login reward has not been granted yet.
				_NoInternet[n].GetComponent<GUIText>().text = "Compete with your friends online.\nLogin and earn +1000 coins free";
			}
		}

		//-- offline/online max 1 don't show more
		int lCurHolderCount = PlayerPrefs.GetInt("instructionCount");
		// Each pause shows the next holder in turn, wrapping to 0. With 3 holders and a stored 2,
		// this shows index 0 and stores 0. On the very first pause the stored value defaults to 0,
		// so index 1 is shown first. With an empty list the count stays 0 and no holder is used.
		lCurHolderCount++;
		if(lCurHolderCount >= _HolderList.Length)
			lCurHolderCount = 0;
		PlayerPrefs.SetInt("instructionCount",lCurHolderCount);
		if(_HolderList.Length>0)
		{
			mCurHolder = _HolderList[lCurHolderCount];
			mCurHolder.DoEntryAnimation();
		}
		else
		{
			mCurHolder = null;
		}

		GameplayHandler.Instance.OnPopUp();
		//--  set level number
		_LevlNum.text += CommonClass._LevelSelectedButton;
		_LevlNumShadow.text = _LevlNum.text;
		
		//-- common below for both online and offline
		//--ipad video size will differ
		tbIsIpad = false;
		float orignalRatio = 0.75f;
		float curRatio = (float)Screen.width/Screen.height;
		float dif = Mathf.Abs(curRatio - orignalRatio);
		// The aspect must be within 0.01 of 0.75. For example, 1536x2048 gives 0.75 and counts.
		if(dif <= 0.01f)
			tbIsIpad = true;
		
		
		SoundManager.Instance.GamePaused();
		//-- loading...
		for(int i=0; i<_FBloading.Length;i++)
		{
			_FBloading[i].SetActive(true);
		}
		//--googol analytic report
		ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.GoogleAnalyticsEvent,"Levels_Paused_Level" + CommonClass._LevelSelectedButton);
		
		ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Show_Banner_Bottom_Ads);

		// Full-screen ads appear only from level 3 upward. Levels 1 and 2 get the banner alone.
		if(CommonClass._LevelSelectedButton > 2)
		{
			ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Show_FullScreen_Ads);
		}
		//-- online score of that level pack
		OnlineInterfaceHandler.Instance.SendRequest(eONLINE_REQ_TYPE.GET_TOP_N_RANKING_LIST, "5",ScoreSavedCallBack,"PSCLevelScore"+CommonClass._LevelSelectedButton);
	
		//-- for login or not if not login then onlye show login button and diable others
		if(OnlineSocialHandler.Instance.GetIsLoggedIn() == true)
		{
			_login.SetActive(false);//for login btn game obj
			_Share.SetActive(true);//for share btn game obj
			_Invite.SetActive(true);//for invite btn game obj
		}
		else
		{
			_login.SetActive(true);//for login btn game obj
			_Share.SetActive(false);//for share btn game obj
			_Invite.SetActive(false);//for invite btn game obj
		}
		
		
	}
	
	void Start()
    {
		Init();
	}

	public void OnSubScreenSelectedEvent(GUIItem item)
	{
		if(meState != eGUI_ITEMS_MANAGER_STATE.Settled )
		{
			return;//Ignore
		}
		
	}
	//====================================================================
	//----------- On Selected Event - start -------------------
	//====================================================================
	public override void OnSelectedEvent(GUIItem item)
	{
		// Selections are ignored until the manager state is Settled.
		if(meState != eGUI_ITEMS_MANAGER_STATE.Settled )
		{
			return;
		}
		
		if( _screenManager != null)
		{
			SoundManager.Instance.PlaySFX("Click");
			// These strings must match the item GameObject names in the scene exactly. An
			// unmatched name only plays the click sound.
			if ( item.name == "Resume") // of start from 0 index
			{
				
				if(mCurHolder!=null)
				{
					mCurHolder.DoExitAnimation();
				}
				if(mTableview != null)
				{
					Destroy(mTableview);
				}
				
				mbButtonClicked = true;
				//-- reset loading when going back
				ResetFBloading();
				ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Hide_Banner_Ads);
				
				//-- to tell puase to not  do exit animation since sceen pause going back to game more coz only one item going
				CommonClass._backFromPause = true;
				_screenManager.LoadScreen("GUICountDown");
			}
			else if (item.name == "Restart") 
			{
				//--googol analytic report
				ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.GoogleAnalyticsEvent,"Levels_Replay_Level" + CommonClass._LevelSelectedButton);
				GUIHandler._instance.resetPowerUps();
				if(mCurHolder!=null)
				{
					mCurHolder.DoExitAnimation();
				}
				if(mTableview != null)
				{
					Destroy(mTableview);
				}
				mbButtonClicked = true;
				//-- reset loading when going back
				ResetFBloading();

				//-- hide banner ads to show loading screen
				ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Hide_Banner_Ads);
				
				// The time scale is set back to 1 before the gameplay screen reloads, whatever
				// value it had while paused.
				Time.timeScale = 1;
				GUIHandler._instance.SetCollectiblePowerUpCountReset();
				GameplayHandler.Instance.OnRestart();
				_screenManager.LoadScreen("GUIGameplay");
				GUIHandler._instance.SetLevel();
			}
			else if (item.name == "LevelPage") 
			{
				//googol analyticsf
				ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Send_Flurry,"Attempt_"+CommonClass._LevelSelectedButton);
				ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.GoogleAnalyticsEvent,"LevelAttempt_LevelNumber"+CommonClass._LevelSelectedButton);

				//-- level page load so resesd count for continue and back
				if(mCurHolder!=null)
				{
					mCurHolder.DoExitAnimation();
				}
				if(mTableview != null)
				{
					Destroy(mTableview);
				}

				mbButtonClicked = true;
				//-- reset loading when going back
				ResetFBloading();
				PlayerPrefs.SetInt("ContinueCount",1);

				//-- hide banner ads to show loading screen
				ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Hide_Banner_Ads);
			
				Time.timeScale = 1;
				GameplayHandler.Instance.OnMenu();
				GUIHandler._instance.SetLoadingScreenActive(true);
				
				//-- set open level panel active
				CommonClass._OpenGUIScreenMagInt = 1;
				
				// The screen flag must be set before this call, because loading scene 0 replaces
				// this scene.
				Application.LoadLevel(0);
			}
			else if(item.name == "FbInvite")
			{
				ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Send_Flurry,"FBInvite");
				ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.GoogleAnalyticsEvent,"Social_FbInvite");
				Invite ();
			}
			else if(item.name == "FbShare")
			{
				// The share reward is granted once per stored key. It is given before the share
				// request is sent, whatever the share's result.
				if(!PlayerPrefs.HasKey("ShareGame1KCandy"))
				{
					PlayerPrefs.SetInt("ShareGame1KCandy",1);
					//-- added 1000 coins
					CurrencyHandler.Instance.AddCurrency(1000);
				}
				ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Send_Flurry,"FBShare");
				ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.GoogleAnalyticsEvent,"Social_FBShare");
				Share ();
			}
			else if(item.name == "login")
			{
				ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.GoogleAnalyticsEvent,"Social_FbLogIn_PausePg");
				GUIHandler._instance.FB_LogIn(EnableAllButtons);
			}
		}
	}
	
	void Invite ()
	{
		string topic = "Invitation";
		string message = "Check out this cool game, Paddle Shock Breakout, I found on the AppStore!";
		// The filter is JSON array text, stored as a plain string field.
		string filters = "[\"app_non_users\"]";
		string data = "";
		string maxRecipients = "10";
		string recipientIDs = "";
		
		FBKit.JSONObject lObj = new FBKit.JSONObject();
		lObj.AddField("message", message);
		lObj.AddField("filters", filters);
		lObj.AddField("maxRecipients", maxRecipients);
		lObj.AddField("title", topic);
		lObj.AddField("data", data);
		lObj.AddField("id", recipientIDs);
		// Invite replies go to ScoreSavedCallBack, so its "InviteNotConnected" result reaches the
		// popup branch there.
		OnlineInterfaceHandler.Instance.SendRequest(eONLINE_REQ_TYPE.INVITE_FRIENDS, lObj.print(),ScoreSavedCallBack);
	}

	void ResetFBloading()
	{
		for(int i=0; i<_FBloading.Length;i++)
		{
			_FBloading[i].SetActive(false);
		}
	}

	/// <summary>
	/// This is the login callback. The state switches screen input on or off. The button swap and
	/// score refetch run only when the user is logged in.
	/// </summary>
	void EnableAllButtons(bool state)
	{
		if(state == true)
			_screenManager.EnableInput();
		else
			_screenManager.DisableInput();
		
		
		//-- for login or not if not login then onlye show login button and diable others
		if(OnlineSocialHandler.Instance.GetIsLoggedIn() == true)
		{
			// The login reward shares the "firstlogin" key with the invitation text set in Awake.
			// After this runs, that text is no longer set.
			if(PlayerPrefs.HasKey("firstlogin")==false)
			{
				PlayerPrefs.SetInt("firstlogin",1);
				CurrencyHandler.Instance.AddCurrency(1000);
			}
			
			_login.SetActive(false);//for login btn game obj
			_Share.SetActive(true);//for share btn game obj
			_Invite.SetActive(true);//for invite btn game obj
			for(int i=0; i<_NoInternet.Length;i++)
			{
				_NoInternet[i].SetActive(false);
			}
			//-- loading...
			for(int i=0; i<_FBloading.Length;i++)
			{
				_FBloading[i].SetActive(true);
			}
			//-- online score of that level pack
			OnlineInterfaceHandler.Instance.SendRequest(eONLINE_REQ_TYPE.GET_TOP_N_RANKING_LIST, "5",ScoreSavedCallBack,"PSCLevelScore"+CommonClass._LevelSelectedButton);
		}
	}
	void Share ()
	{
		string link = "https://play.google.com/store/apps/details?id=com.dumadugames.brickbreakerblitz";
		string name = "Brick Breaker Blitz";
		string caption = "Check out this cool Game on the AppStore!!";
		string description = "Its free, try it out now!";
		
		FBKit.JSONObject lObj = new FBKit.JSONObject();
		lObj.AddField("link", link);
		lObj.AddField("linkName", name);
		lObj.AddField("linkCaption", caption);
		lObj.AddField("linkDescription", description);
		
		OnlineInterfaceHandler.Instance.SendRequest(eONLINE_REQ_TYPE.SHARE_ON_WALL,lObj.print(),CallBack);
	}
	
	//-------------------------------------
	/*CallBack*/
	void CallBack (string  strResult, eONLINE_REQ_TYPE eRequestType, IList<UserData> data = null)
	{
		if(eRequestType == eONLINE_REQ_TYPE.NO_INTERNET_CONNECTION)
		{
			if(strResult == "LoginNotConnected")
			{
				ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.ShowPopup,"Connection Failed_Could not connect to server");
			}
			else if(strResult =="InviteNotConnected" || strResult == "ShareNotConnected")
			{
				ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.ShowPopup,"Connection Failed_You have not logged into facebook");
			}
		}
	}
	
	/*ScoreSavedCallBack*/
	void ScoreSavedCallBack(string  strResult, eONLINE_REQ_TYPE eRequestType, IList<UserData> data = null)
	{
		if(eRequestType == eONLINE_REQ_TYPE.GET_TOP_RANKING_LIST || eRequestType == eONLINE_REQ_TYPE.GET_TOP_N_RANKING_LIST)
		{
			// mbButtonClicked is set before leaving the screen, so a ranking reply that arrives
			// after Resume, Restart, Level page or Back builds no table.
			if(strResult == "GetScoreCompleted" && !mbButtonClicked)
			{
				//-- if already loaded destroy before loading
				if(mTableview != null)
				{
					Destroy(mTableview);
					mTableview = null;
				}

				if(mTableview == null)
				{
					mTableview = (GameObject) GameObject.Instantiate(_TableView);
				}
				FBKit.JSONObject lObj = new FBKit.JSONObject();
				
				lObj.type = FBKit.JSONObject.Type.ARRAY;
				// With null data an empty table is still created, and the loading indicators stay
				// on.
				if(data!=null)
				{
					for(int i=0; i<_FBloading.Length;i++)
					{
						_FBloading[i].SetActive(false);
					}
					for(int n=0; n < _NoInternet.Length;n++)
					{
						_NoInternet[n].SetActive(false);
					}
					for(int n = 0; n < data.Count;n++)
					{
						FBKit.JSONObject tObj = new FBKit.JSONObject();
						tObj.AddField("Name",data[n]._UserName);
						tObj.AddField("Image",data[n]._UserImageURL.ToString());
						tObj.AddField("Rank",data[n]._UserRank.ToString());
						tObj.AddField("Score",data[n]._UserScore.ToString());
						tObj.AddField("Installed", true);
						lObj.list.Add(tObj);
					}
					//-- load score
					mTableview.GetComponent<FBTableViewDelegate>().FillTableViewWithData(lObj.print(),0);
				}
			}
		}
		if(eRequestType == eONLINE_REQ_TYPE.NO_INTERNET_CONNECTION)
		{
			// With no connection the loading indicators give way to the no-internet text, so the
			// two are never left showing together.
			if(strResult == "UpdateNotConnected" || strResult == "GetTopNRankNotConnected")
			{
				//--no internet show. hide loading
				for(int i=0; i<_FBloading.Length;i++)
				{
					_FBloading[i].SetActive(false);
				}
				for(int i=0; i<_NoInternet.Length;i++)
				{
					_NoInternet[i].SetActive(true);
				}
			}
			else if(strResult == "LoginNotConnected")
			{
				ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.ShowPopup,"Connection Failed_Could not connect to server");
			}
			else if(strResult == "InviteNotConnected" || strResult == "ShareNotConnected")
			{
				ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.ShowPopup,"Connection Failed_You have not logged into facebook");
			}
		}
	}
	public void DestroyTableView()
	{
		// The reference is cleared here so a later score reply can create a new table.
		if(mTableview!=null)
		{
			Destroy(mTableview);
			mTableview = null;
		}
	}
	
	public override void OnBackButton (string pString)
	{
		if(meState == eGUI_ITEMS_MANAGER_STATE.Settled && _screenManager != null)
		{
			//-- on back button go back to game
			if(mTableview != null)
			{
				Destroy(mTableview);
			}
			 
			mbButtonClicked = true;
			//-- reset loading when going back
			ResetFBloading();
			
			//-- hide banner ads to show loading screen
			ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Hide_Banner_Ads);

			//-- to tell puase to not  do exit animation since sceen pause going back to game more coz only one item going
			CommonClass._backFromPause = true;
			_screenManager.LoadScreen("GUICountDown");
		}
	}
	
}
