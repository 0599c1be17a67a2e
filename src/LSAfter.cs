/*
 * Drives the ranking screen for the selected level. Start shows the no-rank placeholders, appends
 * the level number to both labels, asks for the level's top six ranking entries, and chooses the
 * login or invite buttons from the login state and the "firstlogin" key. ScoreSavedCallBack
 * handles ranking replies and no-connection results, filling the player rows with scores and star
 * ratings. Button presses go through OnSelectedEvent, which acts only when the manager is Settled.
 * A finished login reaches EnableAllButtons, which grants a one-time currency bonus and asks for
 * the ranking again.
 */
using UnityEngine;
using System.Collections;

public class LSAfter : GUIItemsManager
{
    public GameObject _login, _Thousandlogin,_Invite, _InviteText;
    public GUIText[] _NameList, _ScoreList;
	public GUIText _LevlNum, _LevlNumShadow;
    public GameObject[] _NoInternet,_NoRank;
    private bool tbIsIpad = false;
    /// <summary>
    /// Rows that show ranking entries; entry i of a reply goes to row i, and entries past the
    /// array's length are dropped.
    /// </summary>
    public LevelSelectPlayerData[] _PlayerData = new LevelSelectPlayerData[0];
    private void Start()
    {
        tbIsIpad = false;
        // Checks for a 3:4 screen within a 0.01 tolerance; a 768x1024 screen gives exactly 0.75
        // and sets tbIsIpad to true.
        float fExpectedRatio = 0.75f;
        // Width is cast to float before dividing, because integer division of 768 by 1024 would
        // give 0.
        float fScreenRatio = (float)Screen.width / Screen.height;
        float fRatioDifference = Mathf.Abs(fScreenRatio - fExpectedRatio);
        if (fRatioDifference <= 0.01)
        {
            tbIsIpad = true;
        }

        // Placeholders stay visible until a ranking reply arrives; ScoreSavedCallBack then either
        // hides them or rewrites their text.
        for (int i = 0; i < _NoRank.Length; i++)
        {
            _NoRank[i].SetActive(true);
        }
		// Appends to the text already set in the scene, so that text acts as a prefix before the
		// level number; the shadow label gets the same suffix so both stay aligned.
		_LevlNum.text+= CommonClass._LevelSelectedButton;
		_LevlNumShadow.text+= CommonClass._LevelSelectedButton;

        // The score key is built from the level number, so level 4 gives "PSCLevelScore4"; "6" is
        // the entry count, matching up to six rows.
        OnlineInterfaceHandler.Instance.SendRequest(eONLINE_REQ_TYPE.GET_TOP_N_RANKING_LIST, "6", ScoreSavedCallBack, "PSCLevelScore" + CommonClass._LevelSelectedButton);

        // Once logged in, both login buttons give way to the invite button and its text.
        if (OnlineSocialHandler.Instance.GetIsLoggedIn())
        {
            _login.SetActive(false);
            _Thousandlogin.SetActive(false);
            _Invite.SetActive(true);
            _InviteText.SetActive(true);
        }
        else
        {
            _login.SetActive(true);
            _Invite.SetActive(false);
            _InviteText.SetActive(false);
            // "firstlogin" is only written by EnableAllButtons after a successful login, so until
            // then the bonus-login button replaces the plain login button.
            if (!PlayerPrefs.HasKey("firstlogin"))
            {
                _Thousandlogin.SetActive(true);
                _login.SetActive(false);
            }
            else
            {
                _Thousandlogin.SetActive(false);
                _login.SetActive(true);
            }
        }

        Init();
    }

    public void OnSubScreenSelectedEvent(GUIItem item)
    {
        if (meState != eGUI_ITEMS_MANAGER_STATE.Settled)
        {
            return;
        }
    }

    /// <summary>
    /// Dispatches on the pressed item's name; presses before the manager is Settled, or without a
    /// screen manager, are ignored, click sound included.
    /// </summary>
    public override void OnSelectedEvent(GUIItem item)
    {
        if (meState == eGUI_ITEMS_MANAGER_STATE.Settled && _screenManager != null)
        {
            SoundManager.Instance.PlaySFX("Click");
            if (item.name == "Play")
            {
                // Shared counter in CommonClass that grows by one on each Play press.
                CommonClass._CountForRateGame++;
                for (int i = 0; i < _PlayerData.Length; i++)
                {
                    _PlayerData[i].HideAll();
                }
                _screenManager.closeScreenManager();
               
                 MenuHandler._instance.GoToGamePlay();
				 
            }
            else if (item.name == "Home")
            {
                for (int i = 0; i < _PlayerData.Length; i++)
                {
                    _PlayerData[i].HideAll();
                }
                // Same exit steps as OnBackButton: load level selection, reset the menu page with
                // SetPage(0, 1) and destroy the menu's table view.
                _screenManager.LoadScreen("GuiLevelSelection");
                MenuHandler._instance.SetPage(0, 1);
                MenuHandler._instance.DestroyTableView();
            }
            else if(item.name =="FbInvite")
            {
                ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Send_Flurry, "FBInvite");
				ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.GoogleAnalyticsEvent,"Social_FbInvite");
                Invite();

            }
            else if (item.name == "login")
            {
				ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.GoogleAnalyticsEvent,"Social_FbLogIn_RankingPg");
                // EnableAllButtons is the completion callback; it sets input on or off and
                // refreshes this screen if the login worked.
                MenuHandler._instance.FB_LogIn(EnableAllButtons, false);
            }
        }
    }

    /// <summary>
    /// Login callback: true enables screen input and false disables it. On a logged-in result, the
    /// first login ever writes "firstlogin" and adds 1000 currency. Later logins skip the bonus
    /// because the key exists. The placeholders and buttons are then reset and the ranking is
    /// requested again, as in Start.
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
            }
            for (int i = 0; i < _NoRank.Length; i++)
            {
                _NoRank[i].SetActive(true);
            }
            for (int i = 0; i < _NoInternet.Length; i++)
            {
                _NoInternet[i].SetActive(false);
            }
            _login.SetActive(false);
            _Thousandlogin.SetActive(false);
             _Invite.SetActive(true);
            _InviteText.SetActive(true);

            OnlineInterfaceHandler.Instance.SendRequest(eONLINE_REQ_TYPE.GET_TOP_N_RANKING_LIST, "6", ScoreSavedCallBack, "PSCLevelScore" + CommonClass._LevelSelectedButton);
        }

    }
    /// <summary>
    /// Builds the invite request as a JSON object: message, a filter limited to app non-users, up
    /// to 10 recipients, and empty data and id. The reply goes to ScoreSavedCallBack, where an
    /// INVITE_FRIENDS reply matches no branch, so only the InviteNotConnected result shows
    /// anything.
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
    public override void OnExitAnimationCompleted()
    {
    }

    public override void OnEntryAnimationCompleted()
    {
    }

    /// <summary>
    /// Handles ranking replies and no-connection results; the second check is a separate if, so the
    /// request type alone decides which block runs.
    /// </summary>
    private void ScoreSavedCallBack(string strResult, eONLINE_REQ_TYPE eRequestType, System.Collections.Generic.IList<UserData> data = null)
    {

        if (eRequestType == eONLINE_REQ_TYPE.GET_TOP_RANKING_LIST || eRequestType == eONLINE_REQ_TYPE.GET_TOP_N_RANKING_LIST)
        {
            // The level's total score is the base for the star divisor below.
            int levelScore=LevelScoreData._instance.GetlevelTotalScore(CommonClass._LevelSelectedButton);
            if(data!=null)
            {
                for(int i=0;i<data.Count;i++)
                {
                    if(_PlayerData.Length>i)
                    {
                        _PlayerData[i].SetPlayerScoreData(data[i]);
                        // Stars come from integer division by 1.25 times the level total: with a
                        // total of 1000 the divisor is 1250, so 2600 gives 2 stars, 1000 gives 0,
                        // and 5000 gives 4, capped to 3.
                        int nstar=(int)data[i]._UserScore/(int)(levelScore*1.25f);
                        if (nstar > 3)
                            nstar = 3;
                        _PlayerData[i].SetStarRating(nstar);
                    }
                }
            }

            // A "NoScore" result keeps the placeholders visible with a play prompt; any other
            // result hides them. The no-internet panels are hidden in both cases.
            if(strResult=="NoScore")
            {
                for (int i = 0; i < _NoRank.Length; i++)
                {
                    _NoRank[i].GetComponent<GUIText>().text = "Be the first,Play now!";
                }
            }
            else
            {
                for (int i = 0; i < _NoRank.Length; i++)
                {
                    _NoRank[i].SetActive(false);
                }
            }
            for (int i = 0; i < _NoInternet.Length; i++)
            {
                _NoInternet[i].SetActive(false);
            }
        }
		
		if(eRequestType == eONLINE_REQ_TYPE.NO_INTERNET_CONNECTION)
		{
            // A failed ranking request swaps the no-rank placeholders for the no-internet panels.
            if (strResult == "GetTopNRankNotConnected")
            {
                for (int i = 0; i < _NoInternet.Length; i++)
                {
                    _NoInternet[i].SetActive(true);
                }
                for (int i = 0; i < _NoRank.Length; i++)
                {
                    _NoRank[i].SetActive(false);
                }
            }
            else if (strResult == "LoginNotConnected")
            {
               
                // Login and invite failures show a popup and leave the panels unchanged.
                ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.ShowPopup, "Connection Failed_Could not connect to server");
            }
            else if (strResult == "InviteNotConnected" || strResult == "ShareNotConnected")
            {

                ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.ShowPopup, "Connection Failed_You have not logged into facebook");
            }
        }
    }

    /// <summary>
    /// Same exit as the Home button but without the click sound; it also waits for the Settled
    /// state.
    /// </summary>
    public override void OnBackButton(string pString)
    {
        if (meState == eGUI_ITEMS_MANAGER_STATE.Settled && _screenManager != null)
        {
            for (int i = 0; i < _PlayerData.Length; i++)
            {
                _PlayerData[i].HideAll();
            }

            _screenManager.LoadScreen("GuiLevelSelection");
            
            MenuHandler._instance.SetPage(0, 1);
            MenuHandler._instance.DestroyTableView();
        }
    }

}
