/*
 * Runs the level-complete screen. Start records the finished level: it sends analytics and ad
 * requests, shows the run's score and the stored high score and currency, keeps the best star
 * count and increments a completion counter. It also animates the stars and posts the stored high
 * score to the server. ScoreSavedCallBack chains the online steps: a finished update asks for the
 * top five, and the ranking reply becomes a JSON array that fills a newly instantiated table view.
 * Every leaving button and the back button set mbButtonClicked, so a late ranking reply can't
 * build a table after the screen is left.
 */
using UnityEngine;
using System.Collections;

public class LevelCompletsMag : GUIItemsManager
{
    public GameObject _login, _Share, _Invite, _TableView;
    /// <summary>
    /// Scene instance cloned from _TableView for each ranking reply; it is destroyed before a
    /// replacement is made and when the screen is left.
    /// </summary>
    private GameObject mTableview;
	public GUIText  _Score, _HighScore, _CandyCollected,_CandiesCollectedInlevels,_LevlNum,_LevlNumShadow;
	public GameObject _NewHighScore;
    public GameObject[] _NoInternet, _FBloading;
    public GameObject _CollectGift, _GiftBox, _FreeCoins;
    /// <summary>
    /// stars, starsEmpty and starsBlur are indexed in parallel: loops run over the length of one
    /// and index the other two, so all three must have the same length.
    /// </summary>
    public GameObject[] stars = new GameObject[3];
    public GameObject[] starsEmpty = new GameObject[3];
    public GameObject[] starsBlur = new GameObject[3];

    /// <summary>
    /// Set true by each leaving action; ScoreSavedCallBack then stops building the table view.
    /// </summary>
    private bool mbButtonClicked = false;
    /// <summary>
    /// Counts finished filled-star animations; StarAnimated uses it to pick a sound.
    /// </summary>
    private int starSFXCount = 0;

    private void Start()
    {
        // Before the first login, the no-internet panels carry a login-bonus prompt instead of
        // their scene text.
        if (!PlayerPrefs.HasKey("firstlogin"))
        {
            for (int i = 0; i < _NoInternet.Length; i++)
            {
                _NoInternet[i].GetComponent<GUIText>().text = "Compete with your friends online.\nLogin and earn +1000 coins free";
            }
        }
        // Coins gained this level are the absolute difference between current currency and the
        // amount at level start: starting at 200 and ending at 350 gives 150, so level 4 sends
        // "CoinsGotInLevel_4_150".
        int candiesCollected = Mathf.Abs(CurrencyHandler.Instance.Currency - GUIHandler._instance.GetCandiesLevelStarts());
        ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.GoogleAnalyticsEvent,"CoinsGotInLevel_" + CommonClass._LevelSelectedButton + "_" + candiesCollected);
        ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Show_Banner_Bottom_Ads);
        // Full-screen ads start from level 3; levels 1 and 2 only get the bottom banner.
        if (CommonClass._LevelSelectedButton > 2)
            ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Show_FullScreen_Ads);
        ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Send_Flurry, "Finish_" + CommonClass._LevelSelectedButton);
		ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.GoogleAnalyticsEvent, "Levels_Completed_Level" + CommonClass._LevelSelectedButton);
        GameplayHandler.Instance.OnPopUp();
        PlayerPrefs.SetInt("ContinueCount", 1);
        SoundManager.Instance.PlaySFX("levelcomplete");
        _LevlNum.text += CommonClass._LevelSelectedButton;
        // Assigned, not appended, so the shadow copies the main label after the level number is
        // added.
        _LevlNumShadow.text = _LevlNum.text;
        GameplayHandler.Instance.OnGameOver();
        GUIHandler._instance.SetCollectiblePowerUpCountReset();
        _Score.text = CommonClass._CurrentLevelScore.ToString();

        // GetInt returns 0 for a missing key, so a level with no stored score compares against 0.
        int highScore = PlayerPrefs.GetInt("levelScore" + CommonClass._LevelSelectedButton);
        _HighScore.text = highScore.ToString();
        _CandiesCollectedInlevels.text = Mathf.Abs(CurrencyHandler.Instance.Currency - GUIHandler._instance.GetCandiesLevelStarts()).ToString();
        _CandyCollected.text = CurrencyHandler.Instance.Currency.ToString();
        // Uses >=, so a score equal to the stored high score also shows the new-high-score badge.
        if (CommonClass._CurrentLevelScore >= highScore)
        {
            _NewHighScore.SetActive(true);
        }
        else
        {
            _NewHighScore.SetActive(false);
        }
        // The stored star count only rises: stored 2 and earned 3 saves 3, while stored 3 and
        // earned 1 keeps 3.
        int highStarCount = PlayerPrefs.GetInt("StarCount" + CommonClass._LevelSelectedButton);
        if (CommonClass._StarsInlevel > highStarCount)
        {
            PlayerPrefs.SetInt("StarCount" + CommonClass._LevelSelectedButton, CommonClass._StarsInlevel);
        }
        // From here the star animation uses this run's stars, not the stored best; earning 1
        // animates only the first star.
        highStarCount = CommonClass._StarsInlevel;


        
        // Running total of completed levels, stored across sessions and incremented on each
        // showing of this screen.
        int lCount =PlayerPrefs.GetInt("levelCompletedCount");
        lCount++;
        PlayerPrefs.SetInt("levelCompletedCount",lCount);

        // Loading indicators stay on until a ranking reply or a no-connection result hides them,
        // or a leaving button resets them.
        for (int i = 0; i < _FBloading.Length; i++)
        {
            _FBloading[i].SetActive(true);
        }
        // Posts the stored high score under the level key, e.g. "PSCLevelScore4"; its UPDATE reply
        // leads ScoreSavedCallBack to request the ranking.
        OnlineInterfaceHandler.Instance.SendRequest(eONLINE_REQ_TYPE.UPDATE_VALUE_TO_SERVER,highScore.ToString(), ScoreSavedCallBack, "PSCLevelScore" + CommonClass._LevelSelectedButton);

        if (OnlineSocialHandler.Instance.GetIsLoggedIn())
        {
            _login.SetActive(false);
            _Share.SetActive(true);
            _Invite.SetActive(true);
        }
        else
        {
            _login.SetActive(true);
            _Share.SetActive(false);
            _Invite.SetActive(false);
        }
        // The gift controls stay hidden and the free-coins button shows until BonusReady swaps
        // them.
        _CollectGift.SetActive(false);
        _GiftBox.SetActive(false);
        _FreeCoins.SetActive(true);
        Init();
        // WaitForBonus on the same object calls BonusReady when its wait completes.
        GetComponent<WaitForBonus>()._WaitCompleteCallBack = BonusReady;
        // For each slot the empty star always animates; the filled and blurred stars animate only
        // below the earned count. With 2 stars, slots 0 and 1 fill and slot 2 stays empty. Each
        // filled star reports to StarAnimated for its sound.
        for (int i = 0; i < starsEmpty.Length; i++)
        {
            
            if (i < highStarCount)
            {
		       	stars[i].GetComponent<MenuItemEntryAnim>().beginAnimationWithCallBack(StarAnimated);	
                starsBlur[i].GetComponent<MenuItemEntryAnim>().beginAnimationWithCallBack();
            }
            starsEmpty[i].GetComponent<MenuItemEntryAnim>().beginAnimationWithCallBack();
		}
    }

    /// <summary>
    /// Replaces the free-coins button with the gift box and collect button and plays their entry
    /// animations.
    /// </summary>
    public void BonusReady()
    {
        _FreeCoins.SetActive(false);
        _CollectGift.SetActive(true);
        _GiftBox.SetActive(true);
        _CollectGift.GetComponent<MenuItemEntryAnim>().beginAnimationWithCallBack();
        _GiftBox.GetComponent<MenuItemEntryAnim>().beginAnimationWithCallBack();
    }
    public void OnSubScreenSelectedEvent(GUIItem item)
    {
        if (meState != eGUI_ITEMS_MANAGER_STATE.Settled)
        {
            return;
        }
    }

    /// <summary>
    /// Dispatches on the item name once the manager is Settled. Each leaving branch hides the
    /// loading indicators, sets mbButtonClicked, destroys the table view and plays the star exit
    /// animations.
    /// </summary>
    public override void OnSelectedEvent(GUIItem item)
    {
        if (meState == eGUI_ITEMS_MANAGER_STATE.Settled && _screenManager != null)
        {
            SoundManager.Instance.PlaySFX("Click");
            if (item.name == "NextLevel")
            {
                // Power-ups and gameplay are reset before moving on, as in Restart.
                GUIHandler._instance.resetPowerUps();
				GameplayHandler.Instance.OnRestart();
                ResetFBloading();
				ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Hide_Banner_Ads);
                CommonClass._CountForRateGame++;
					mbButtonClicked = true;
					GameplayHandler.Instance.OnNextLevel();
						if (mTableview != null)
						{
							GameObject.Destroy(mTableview);
						}
                        // Advances the shared level number, so later keys and labels built from it
                        // refer to the next level.
                        CommonClass._LevelSelectedButton++;
						GUIHandler._instance.SetLevel();
					
					for (int i = 0; i < stars.Length; i++)
					{
						stars[i].GetComponent<MenuItemExitAnim>().beginAnimationWithCallBack();	
			        	starsBlur[i].GetComponent<MenuItemExitAnim>().beginAnimationWithCallBack();
                        starsEmpty[i].GetComponent<MenuItemExitAnim>().beginAnimationWithCallBack();
					}
					// Loads the gameplay screen after the exit animations have started.
					_screenManager.LoadScreen("GUIGameplay");

            }
            else if (item.name == "Restart")
            {
				ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.GoogleAnalyticsEvent,"Levels_Replay_Level"+ CommonClass._LevelSelectedButton);
                 GUIHandler._instance.resetPowerUps();
                GameplayHandler.Instance.OnRestart();
                ResetFBloading();
				ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Hide_Banner_Ads);
                 mbButtonClicked = true;
						if (mTableview != null)
						{
							GameObject.Destroy(mTableview);
						}
						_screenManager.LoadScreen("GUIGameplay");
						GUIHandler._instance.SetLevel();
                     
					for (int i = 0; i < stars.Length; i++)
					{
						stars[i].GetComponent<MenuItemExitAnim>().beginAnimationWithCallBack();	
			        	starsBlur[i].GetComponent<MenuItemExitAnim>().beginAnimationWithCallBack();
                        starsEmpty[i].GetComponent<MenuItemExitAnim>().beginAnimationWithCallBack();
					}                    
            }
            else if (item.name == "Home")
            {
                // Returns to scene index 0 behind the loading screen; _OpenGUIScreenMagInt is set
                // to 1 before the reload.
                GameplayHandler.Instance.OnRestart();
                ResetFBloading();
				ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Hide_Banner_Ads);
                 mbButtonClicked = true;
						if (mTableview != null)
						{
							GameObject.Destroy(mTableview);
						}
						GUIHandler._instance.SetLoadingScreenActive(true);
					for (int i = 0; i < stars.Length; i++)
					{
						stars[i].GetComponent<MenuItemExitAnim>().beginAnimationWithCallBack();	
			        	starsBlur[i].GetComponent<MenuItemExitAnim>().beginAnimationWithCallBack();
                        starsEmpty[i].GetComponent<MenuItemExitAnim>().beginAnimationWithCallBack();
					}
						CommonClass._OpenGUIScreenMagInt = 1;
						Application.LoadLevel(0);
            }
            else if (item.name == "CollectGift")
            {
				ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.GoogleAnalyticsEvent,"Gift_Collect_LevelCompletePg_100");
                GameplayHandler.Instance.OnRestart();
                ResetFBloading();
				ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Hide_Banner_Ads);
                 mbButtonClicked = true;
						if (mTableview != null)
						{
							GameObject.Destroy(mTableview);
						}
						GUIHandler._instance.SetLoadingScreenActive(true);
					for (int i = 0; i < stars.Length; i++)
					{
						stars[i].GetComponent<MenuItemExitAnim>().beginAnimationWithCallBack();	
			        	starsBlur[i].GetComponent<MenuItemExitAnim>().beginAnimationWithCallBack();
                        starsEmpty[i].GetComponent<MenuItemExitAnim>().beginAnimationWithCallBack();
					}
                        Application.LoadLevel(0);
            }
            else if(item.name =="FbShare"){
                // The first share grants 1000 currency once, guarded by the "ShareGame1KCandy"
                // key. The grant happens before the share request is sent, whatever its outcome,
                // and the currency label is refreshed at once.
                if (!PlayerPrefs.HasKey("ShareGame1KCandy"))
                {
                    PlayerPrefs.SetInt("ShareGame1KCandy", 1);
                    CurrencyHandler.Instance.AddCurrency( 1000);
                    _CandyCollected.text = CurrencyHandler.Instance.Currency.ToString();

                }

                ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Send_Flurry, "FBShare");
				ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.GoogleAnalyticsEvent,"Social_FBShare");
               Share();
            }
            else if (item.name == "FbInvite")
            {
                ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Send_Flurry, "FBInvite");
				ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.GoogleAnalyticsEvent,"Social_FbInvite");
                Invite();

            }
            else if (item.name == "login")
            {
				ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.GoogleAnalyticsEvent,"Social_FbLogIn_LevelCompletePg");
                // This login goes through GUIHandler, with EnableAllButtons as the callback.
                GUIHandler._instance.FB_LogIn(EnableAllButtons);
            }
            else if (item.name == "FreeCoins")
            {
                 // Leaves for the free-coins screen without resetting gameplay or hiding the
                 // banner. This screen's name is stored in the screen manager's userdata first.
                 mbButtonClicked = true;
						if (mTableview != null)
						{
							GameObject.Destroy(mTableview);
						}
					for (int i = 0; i < stars.Length; i++)
					{
						stars[i].GetComponent<MenuItemExitAnim>().beginAnimationWithCallBack();	
			        	starsBlur[i].GetComponent<MenuItemExitAnim>().beginAnimationWithCallBack();
                        starsEmpty[i].GetComponent<MenuItemExitAnim>().beginAnimationWithCallBack();
					}
				ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.GoogleAnalyticsEvent,"Offers_GetFreeCoins_LevelCompletePg");
						 _screenManager.userdata = "GUILevelCompletes";
			            _screenManager.LoadScreen("GuiFreeCoins");
						
					
            }
         }
    }

    /// <summary>
    /// Login callback: sets screen input from the state. On a logged-in result it grants the
    /// one-time "firstlogin" bonus of 1000 and refreshes the labels. It then shows the loading
    /// indicators and posts the high score again, which restarts the update-then-ranking chain.
    /// </summary>
    private void EnableAllButtons(bool state)
    {
        if (state){
            _screenManager.EnableInput();       
        }
        else{
            _screenManager.DisableInput();      
        }

        if (OnlineSocialHandler.Instance.GetIsLoggedIn())
        {

            if (!PlayerPrefs.HasKey("firstlogin"))
            {
                PlayerPrefs.SetInt("firstlogin", 1);
                CurrencyHandler.Instance.AddCurrency( 1000);
                _CandyCollected.text = CurrencyHandler.Instance.Currency.ToString();

            }
            _login.SetActive(false);
            _Share.SetActive(true);
            _Invite.SetActive(true);
            int highScore = PlayerPrefs.GetInt("levelScore" + CommonClass._LevelSelectedButton);
            _HighScore.text = highScore.ToString();
            for (int i = 0; i < _NoInternet.Length; i++)
            {
                _NoInternet[i].SetActive(false);
            }
            for (int i = 0; i < _FBloading.Length; i++)
            {
                _FBloading[i].SetActive(true);
            }
            OnlineInterfaceHandler.Instance.SendRequest(eONLINE_REQ_TYPE.UPDATE_VALUE_TO_SERVER, highScore.ToString(), ScoreSavedCallBack, "PSCLevelScore" + CommonClass._LevelSelectedButton);
        }
    }

    /// <summary>
    /// Hides every loading indicator; leaving actions call it so none stays on.
    /// </summary>
    private void ResetFBloading()
    {
        for (int i = 0; i < _FBloading.Length; i++)
        {
            _FBloading[i].SetActive(false);
        }
    }

    /// <summary>
    /// Same invite payload as the ranking screen: non-users only, up to 10 recipients. An
    /// INVITE_FRIENDS reply matches no callback branch, so only InviteNotConnected has an effect.
    /// </summary>
    private void Invite()
    {
        string title = "Invitation";

        //Message
        string message = "Check out this cool game, Paddle Shock Breakout, I found on the AppStore!";

        //Filters
        string filter = "[\"app_non_users\"]";
        string data = string.Empty;
        string selfMaxRecipients = "10";
        string selfId = string.Empty;
        FBKit.JSONObject jsonObject = new FBKit.JSONObject();
        jsonObject.AddField("message", message);
        jsonObject.AddField("filters", filter);
        jsonObject.AddField("maxRecipients", selfMaxRecipients);
        jsonObject.AddField("title", title);
        jsonObject.AddField("data", data);
        jsonObject.AddField("id", selfId);
        OnlineInterfaceHandler.Instance.SendRequest(eONLINE_REQ_TYPE.INVITE_FRIENDS, jsonObject.print(), ScoreSavedCallBack);
    }
    /// <summary>
    /// The description includes the stored high score and level number: a score of 1200 on level 4
    /// gives "Try to beat my score of 1200 pts in Level 4!!". The reply goes to ScoreSavedCallBack,
    /// which reacts only to ShareNotConnected.
    /// </summary>
    private void Share()
    {
         string link = "https://play.google.com/store/apps/details?id=com.dumadugames.brickbreakerblitz";
      string name = "Brick Breaker Blitz";
      string canption = "Check out this cool Game on the AppStore!!";
      string description = "Try to beat my score of " + PlayerPrefs.GetInt("levelScore" + CommonClass._LevelSelectedButton) + " pts in Level " + CommonClass._LevelSelectedButton + "!!";
        FBKit.JSONObject jsonObject = new FBKit.JSONObject();
        jsonObject.AddField("link", link);
        jsonObject.AddField("linkName", name);
        jsonObject.AddField("linkCaption", canption);
        jsonObject.AddField("linkDescription", description);
        OnlineInterfaceHandler.Instance.SendRequest(eONLINE_REQ_TYPE.SHARE_ON_WALL, jsonObject.print(), ScoreSavedCallBack);
    }

    /// <summary>
    /// Entry point for all this screen's online replies. An UPDATE reply starts a top-five ranking
    /// request, so the table appears only after the score is posted.
    /// </summary>
    private void ScoreSavedCallBack(string strResult, eONLINE_REQ_TYPE eRequestType, System.Collections.Generic.IList<UserData> data = null)
    {
        if (eRequestType == eONLINE_REQ_TYPE.UPDATE_VALUE_TO_SERVER)
        {
            OnlineInterfaceHandler.Instance.SendRequest(eONLINE_REQ_TYPE.GET_TOP_N_RANKING_LIST, "5", ScoreSavedCallBack, "PSCLevelScore" + CommonClass._LevelSelectedButton);
        }
        else if (eRequestType == eONLINE_REQ_TYPE.GET_TOP_RANKING_LIST || eRequestType == eONLINE_REQ_TYPE.GET_TOP_N_RANKING_LIST)
        {
            //show item in ui based on the data
            if (!mbButtonClicked)
            {
                for (int i = 0; i < _FBloading.Length; i++)
                {
                    _FBloading[i].SetActive(false);
                }
                for (int i = 0; i < _NoInternet.Length; i++)
                {
                    _NoInternet[i].SetActive(false);
                }
                // Any earlier table is destroyed and cleared first, so at most one instance exists
                // after each reply.
                if (mTableview != null)
                {
                    GameObject.Destroy(mTableview);
                    mTableview = null;
                }

                if (mTableview == null)
                {
                    mTableview = (GameObject)Instantiate(_TableView);
                }
                // Each entry becomes an object with Name, Image, Rank, Score and Installed set to
                // true. The array is passed to the table view as JSON text with a second argument
                // of 0.
                FBKit.JSONObject jsonObject = new FBKit.JSONObject();
                jsonObject.type = FBKit.JSONObject.Type.ARRAY;
                for (int i = 0; i < data.Count; i++)
                {
                    FBKit.JSONObject items = new FBKit.JSONObject();
                    items.AddField("Name", data[i]._UserName);
                    items.AddField("Image", data[i]._UserImageURL.ToString());
                    items.AddField("Rank", data[i]._UserRank.ToString());
                    items.AddField("Score", data[i]._UserScore.ToString());
                    items.AddField("Installed", true);
                    jsonObject.list.Add(items);
                }
                mTableview.GetComponent<FBTableViewDelegate>().FillTableViewWithData(jsonObject.print(), 0);

            }

        }
		
		if(eRequestType == eONLINE_REQ_TYPE.NO_INTERNET_CONNECTION)
		{
			// A failure at either step of the update-then-ranking chain hides the loading
			// indicators and shows the no-internet panels.
			if(strResult == "UpdateNotConnected" || strResult == "GetTopNRankNotConnected")
			{
			 	for (int i = 0; i < _FBloading.Length; i++)
			    {
			        _FBloading[i].SetActive(false);
			    }
			    for (int i = 0; i < _NoInternet.Length; i++)
			    {
			        _NoInternet[i].SetActive(true);
			    }
			}
            else if (strResult == "LoginNotConnected")
            {
           
                ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.ShowPopup, "Connection Failed_Could not connect to server");
            }
            else if (strResult == "InviteNotConnected" || strResult == "ShareNotConnected")
            {

                ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.ShowPopup, "Connection Failed_You have not logged into facebook");
            }
		}
    }

     

    /// <summary>
    /// Destroys the table view and clears the reference, so later null checks see no table.
    /// </summary>
    public void DestroyTableView()
    {
        if (mTableview != null)
        {
            GameObject.Destroy(mTableview);
            mTableview = null;
        }
    }

    /// <summary>
    /// Sound rises with each finished star: the first plays "star1", the second "star2", and the
    /// third or any later one "star3".
    /// </summary>
    public void StarAnimated(GameObject tObj)
    {
        starSFXCount++;
        if (starSFXCount == 1)
        {
            SoundManager.Instance.PlaySFX("star1");
        }
        else if (starSFXCount == 2)
        {
            SoundManager.Instance.PlaySFX("star2");
        }
        else
        {
            SoundManager.Instance.PlaySFX("star3");
        }
    }
    /// <summary>
    /// Same exit as the Home button without the click sound: resets gameplay, destroys the table,
    /// sets _OpenGUIScreenMagInt to 1 and reloads scene 0.
    /// </summary>
    public override void OnBackButton(string pString)
    {
        if (meState == eGUI_ITEMS_MANAGER_STATE.Settled && _screenManager != null)
        {
            
                GameplayHandler.Instance.OnRestart();
                ResetFBloading();
                ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Hide_Banner_Ads);
                mbButtonClicked = true;
                if (mTableview != null)
                {
                    GameObject.Destroy(mTableview);
                }
                GUIHandler._instance.SetLoadingScreenActive(true);
                for (int i = 0; i < stars.Length; i++)
                {
                    stars[i].GetComponent<MenuItemExitAnim>().beginAnimationWithCallBack();
                    starsBlur[i].GetComponent<MenuItemExitAnim>().beginAnimationWithCallBack();
                    starsEmpty[i].GetComponent<MenuItemExitAnim>().beginAnimationWithCallBack();
                }
                CommonClass._OpenGUIScreenMagInt = 1;
                Application.LoadLevel(0);
        }
    }
}
