/*
 * End-of-level results screen. Start records progress in PlayerPrefs, fills the score and candy
 * texts, plays one entry animation per star earned, and sends the stored high score to the server.
 * ScoreSavedCallBack chains the replies: a finished score update asks for the top 5 ranking, and
 * that result fills a newly instantiated table view. No-connection replies instead show the
 * no-internet markers or a popup. Restart, Home and back set mbButtonClicked and destroy the table
 * before leaving, so ranking replies that arrive later build nothing.
 */
using UnityEngine;
using System.Collections;

public class GameOverMag : GUIItemsManager 
{
	/// <summary>
	/// stars and starsBlur are indexed together, so they must be the same length. Start animates
	/// the first _StarsInlevel entries of each, and the exit paths animate all of them.
	/// </summary>
	public GameObject[] stars = new GameObject[3] ;
	public GameObject[] starsBlur  = new GameObject[3] ;

	public GameObject _login;
	public GameObject _Share;
	public GameObject _TableView;
	public GUIText _Score;
	public GUIText _HighScore;
	public GUIText _CandyCollected;
	public GUIText _CandiesCollectedInlevels;
	public GUIText _LevlNum;
	public GUIText _LevlNumShadow;
	public GameObject _NewHighScore;

	public GameObject[] _NoInternet;
	public GameObject[] _FBloading;

	private GameObject mTableview;

	/// <summary>
	/// Once true, ranking replies no longer build a table view.
	/// </summary>
	private bool mbButtonClicked = false;

	void Start () {
		
		GameplayHandler.Instance.OnPopUp();
		
		PlayerPrefs.SetInt("ContinueCount", 1);

		ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.GoogleAnalyticsEvent, "Levels_GameCompleted_Level"+CommonClass._LevelSelectedButton,null);
		CommonClass._Is_New_High_Score = false;

		ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Show_Banner_Bottom_Ads,string.Empty,null);

		// Appends the level number to whatever text the label already holds, then copies the
		// result to the shadow label so both match.
		_LevlNum.text += CommonClass._LevelSelectedButton;
		_LevlNumShadow.text = _LevlNum.text;

		GameplayHandler.Instance.OnGameOver();

		GUIHandler._instance.SetCollectiblePowerUpCountReset();

		_Score.text = CommonClass._CurrentLevelScore.ToString();
		int  iHighScore = PlayerPrefs.GetInt("levelScore"+CommonClass._LevelSelectedButton);
		_HighScore.text = iHighScore.ToString();
		// Candies earned in this level, as the absolute difference between current currency and
		// the amount at level start. For example, 250 now and 180 at start gives 70.
		_CandiesCollectedInlevels.text = Mathf.Abs(CurrencyHandler.Instance.Currency - GUIHandler._instance.GetCandiesLevelStarts()).ToString();
		
		_CandyCollected.text = CurrencyHandler.Instance.Currency.ToString();
		//If max Score
		if(CommonClass._CurrentLevelScore >= iHighScore)
		{
			// A score that ties the stored best also counts, so 500 against a best of 500 shows
			// the new-high-score marker.
			_NewHighScore.SetActive(true);
		}
		else
		{
			_NewHighScore.SetActive(false);
		}
		
		// The stored per-level star count is only ever raised: stored 2 and earned 3 saves 3,
		// while earned 1 keeps 2. After this step the count is reset to this run's stars, which
		// drive the animations.
		int iStarCount = PlayerPrefs.GetInt("StarCount"+CommonClass._LevelSelectedButton);
		if( CommonClass._StarsInlevel > iStarCount)
			PlayerPrefs.SetInt("StarCount"+CommonClass._LevelSelectedButton,CommonClass._StarsInlevel);

		iStarCount = CommonClass._StarsInlevel;
		
		int iLevelCompleteCount = PlayerPrefs.GetInt("levelCompletedCount");
		iLevelCompleteCount += 1;
		PlayerPrefs.SetInt("levelCompletedCount",iLevelCompleteCount);

		for(int i=0; i < _FBloading.Length; i++ ){
			_FBloading[i].SetActive(true);
		}
		
		// Sends the stored high score, not this run's score, under a per-level key. The reply to
		// this request starts the ranking chain in ScoreSavedCallBack.
		OnlineInterfaceHandler.Instance.SendRequest(eONLINE_REQ_TYPE.UPDATE_VALUE_TO_SERVER,iHighScore.ToString(),ScoreSavedCallBack,"PSCLevelScore"+CommonClass._LevelSelectedButton);
		
		if( OnlineSocialHandler.Instance.GetIsLoggedIn() ){
			_login.SetActive(false);
			_Share.SetActive(true);
		}
		else {
			_login.SetActive(true);
			_Share.SetActive(false);
		}

		Init();

		for( int i=0; i < iStarCount; i++){
			stars[i].GetComponent<MenuItemEntryAnim>().beginAnimationWithCallBack(null);
			starsBlur[i].GetComponent<MenuItemEntryAnim>().beginAnimationWithCallBack(null);
		}
	}
	
	public void OnSubScreenSelectedEvent(GUIItem item)
	{
		if( meState != eGUI_ITEMS_MANAGER_STATE.Settled)
			return;
	}
	
	public override void OnSelectedEvent(GUIItem item)
	{
		if( meState == eGUI_ITEMS_MANAGER_STATE.Settled && _screenManager != null)
		{
			SoundManager.Instance.PlaySFX("Click");
			// Restart stays in this scene. It resets power-ups and gameplay, hides the banner and
			// loading markers, loads the gameplay screen and plays every star's exit animation.
			if( item.name == "Restart")
			{
				ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.GoogleAnalyticsEvent, "Levels_Replay_Level"+CommonClass._LevelSelectedButton,null);
				GUIHandler._instance.resetPowerUps();
				GameplayHandler.Instance.OnRestart();
				ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Hide_Banner_Ads,string.Empty,null);
				ResetFBloading();

				mbButtonClicked = true;
				//Destroy TableView
				if(mTableview != null)
					GameObject.Destroy(mTableview);
				
				_screenManager.LoadScreen("GUIGameplay");
				GUIHandler._instance.SetLevel();
				
				for( int i=0; i < stars.Length; i++) {
					stars[i].GetComponent<MenuItemExitAnim>().beginAnimationWithCallBack(null);
					starsBlur[i].GetComponent<MenuItemExitAnim>().beginAnimationWithCallBack(null);
				}
				
			}
			else if( item.name == "Home")
			{
				// Home and the back button follow the same steps: reset gameplay, hide loading
				// markers and banner, block ranking replies, show the loading screen, set
				// _OpenGUIScreenMagInt to 1 and load scene 0.
				GameplayHandler.Instance.OnRestart();
				ResetFBloading();
				ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Hide_Banner_Ads,string.Empty,null);
				mbButtonClicked = true;
				//Destroy TableView
				if(mTableview != null)
					GameObject.Destroy(mTableview);

				GUIHandler._instance.SetLoadingScreenActive(true);	
				
				for( int i=0; i < stars.Length; i++) {
					stars[i].GetComponent<MenuItemExitAnim>().beginAnimationWithCallBack(null);
					starsBlur[i].GetComponent<MenuItemExitAnim>().beginAnimationWithCallBack(null);
				}
				CommonClass._OpenGUIScreenMagInt = 1;
				Application.LoadLevel(0);
			}
			else if( item.name == "FbShare")
			{
				// The 1000-candy share reward is granted only while the ShareGame1KCandy key is
				// absent. The key is written on the first share, so the reward is paid once.
				if( PlayerPrefs.HasKey("ShareGame1KCandy") == false)
				{
					PlayerPrefs.SetInt("ShareGame1KCandy", 1);
					CurrencyHandler.Instance.AddCurrency(1000);
					_CandyCollected.text = CurrencyHandler.Instance.Currency.ToString();
				}

				ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Send_Flurry,"FBShare",null);
				ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.GoogleAnalyticsEvent, "Social_FBShare",null);
				
				Share();
			}
			else if( item.name == "FbInvite") {
				ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Send_Flurry,"FBInvite",null);

				ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.GoogleAnalyticsEvent, "Social_FbInvite",null);
				Invite();
			}
			else if( item.name == "login") {
				GUIHandler._instance.FB_LogIn(EnableAllButtons);
			}
		}
	}
	/// <summary>
	/// Callback for the login item. The flag turns screen input on or off. If the player is logged
	/// in, it grants a one-time 1000-candy reward keyed by firstlogin, swaps the login button for
	/// share, hides the markers and resends the high score so the ranking chain runs again.
	/// </summary>
	private void EnableAllButtons( bool state)
	{
		if( state)
		{
			_screenManager.EnableInput();
		}
		else
			_screenManager.DisableInput();

		if( OnlineSocialHandler.Instance.GetIsLoggedIn() )
		{
			if( PlayerPrefs.HasKey("firstlogin")==false)
			{
				PlayerPrefs.SetInt("firstlogin",1);
				CurrencyHandler.Instance.AddCurrency(1000);
				_CandyCollected.text = CurrencyHandler.Instance.Currency.ToString();
			}

			_login.SetActive(false);
			_Share.SetActive(true);
			int  iHighScore = PlayerPrefs.GetInt("levelScore"+CommonClass._LevelSelectedButton);
			_HighScore.text = iHighScore.ToString();

			//Dont Show Loading and Connection
			for(int i=0; i < _FBloading.Length; i++ ) {
				_FBloading[i].SetActive(false);
			}
			
			for(int i=0; i < _NoInternet.Length; i++ ) {
				_NoInternet[i].SetActive(false);
			}
			OnlineInterfaceHandler.Instance.SendRequest(eONLINE_REQ_TYPE.UPDATE_VALUE_TO_SERVER,iHighScore.ToString(),ScoreSavedCallBack,"PSCLevelScore"+CommonClass._LevelSelectedButton);
		}
	}


	private void Invite()
	{
		
		string menuTitle = "Invitation";
		string message = "Check out this cool game, Paddle Shock Breakout, I found on the AppStore!";
		string filter = "[\"app_non_users\"]";
		string data = string.Empty;
		string maxRecipiants = "10";
		string ids = string.Empty;

		// The printed JSON text is the request payload. The reply comes back to
		// ScoreSavedCallBack, where the INVITE_FRIENDS case does nothing.
		FBKit.JSONObject param = new FBKit.JSONObject ();
		param.AddField ("message", message);
		param.AddField ("filters", filter);
		param.AddField ("maxRecipients", maxRecipiants);
		param.AddField ("title", menuTitle);
		param.AddField ("data", data);
		param.AddField ("id", ids);
		
		OnlineInterfaceHandler.Instance.SendRequest(eONLINE_REQ_TYPE.INVITE_FRIENDS,param.print(),ScoreSavedCallBack,null);
	}
	
	private void Share(){
		
		string link = "https://play.google.com/store/apps/details?id=com.dumadugames.brickbreakerblitz";
		string linkName = "Brick Breaker Blitz";
		string caption = "Check out this cool Game on the AppStore!!";	
		// Quotes the stored level best, so a best of 1200 in level 5 gives "Try to beat my score
		// of 1200 pts in Level 5!!".
		string description = "Try to beat my score of " + PlayerPrefs.GetInt("levelScore"+CommonClass._LevelSelectedButton) + " pts in Level " + CommonClass._LevelSelectedButton + "!!";

		FBKit.JSONObject param = new FBKit.JSONObject ();
		param.AddField ("link", link);
		param.AddField ("linkName", linkName);
		param.AddField ("linkCaption", caption);
		param.AddField ("linkDescription", description);
		OnlineInterfaceHandler.Instance.SendRequest(eONLINE_REQ_TYPE.SHARE_ON_WALL,param.print(),ScoreSavedCallBack,null);
	}
	
	private void ResetFBloading()
	{
		for(int i=0; i < _FBloading.Length; i++ ) {
			_FBloading[i].SetActive(false);
		}
	}
	
	/// <summary>
	/// Shared reply handler for every online request this screen sends; the request type picks the
	/// branch. An UPDATE_VALUE_TO_SERVER reply issues the top-5 request with this same method as
	/// its callback.
	/// </summary>
	void ScoreSavedCallBack( string strResult, eONLINE_REQ_TYPE eRequestType, System.Collections.Generic.IList<UserData> data=null)
	{
		if( eRequestType == eONLINE_REQ_TYPE.UPDATE_VALUE_TO_SERVER)
		{
			OnlineInterfaceHandler.Instance.SendRequest(eONLINE_REQ_TYPE.GET_TOP_N_RANKING_LIST,"5",ScoreSavedCallBack,"PSCLevelScore"+CommonClass._LevelSelectedButton);
		}
		else if(  (eRequestType == eONLINE_REQ_TYPE.GET_TOP_RANKING_LIST) || (eRequestType == eONLINE_REQ_TYPE.GET_TOP_N_RANKING_LIST) )
		{
			if( !mbButtonClicked)
			{
				for(int i=0; i < _FBloading.Length; i++ ) {
					_FBloading[i].SetActive(false);
				}
				
				for(int i=0; i < _NoInternet.Length; i++ ) {
					_NoInternet[i].SetActive(false);
				}
				
				// Any earlier table, such as one from the second round started after login, is
				// destroyed first so only one exists.
				if(mTableview != null){
					GameObject.Destroy(mTableview);
					mTableview = null;
				}
				
				if(mTableview == null)
				{
					mTableview = (GameObject)GameObject.Instantiate(_TableView);
				}
				
				// Each user becomes a JSON object with name, image URL, rank, score and Installed
				// set to true. These are gathered into a JSON array whose printed text fills the
				// table.
				FBKit.JSONObject friendData = new FBKit.JSONObject(); 
				
				friendData.type = FBKit.JSONObject.Type.ARRAY;
				
				for (int i = 0; i < data.Count; i++)
				{
					FBKit.JSONObject dictionary = new FBKit.JSONObject(); 
					dictionary.AddField("Name", data[i]._UserName);
					dictionary.AddField("Image", data[i]._UserImageURL.ToString());
					dictionary.AddField("Rank", data[i]._UserRank.ToString());
					dictionary.AddField("Score", data[i]._UserScore.ToString());
					dictionary.AddField("Installed", true);
					friendData.list.Add(dictionary);
				}
				mTableview.GetComponent<FBTableViewDelegate>().FillTableViewWithData(friendData.print(),0);
			}
		}
		// The result string tells failures apart. Score update and ranking failures show the
		// inline no-internet markers and hide loading, while login, invite and share failures show
		// a popup.
		if( eRequestType == eONLINE_REQ_TYPE.NO_INTERNET_CONNECTION)
		{
			if( strResult == "UpdateNotConnected" || strResult == "GetTopNRankNotConnected" )
			{
				for(int i=0; i < _NoInternet.Length; i++ ) {
					_NoInternet[i].SetActive(true);
				}
				
				//Hide loading
				for(int i=0; i < _FBloading.Length; i++ ) {
					_FBloading[i].SetActive(false);
				}
			}
			else if( strResult == "LoginNotConnected") {
				ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.ShowPopup,"Connection Failed_Could not connect to server",null);
			}
			else if( strResult == "InviteNotConnected" || strResult == "ShareNotConnected"){
				ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.ShowPopup,"Connection Failed_You have not logged into facebook",null);
			}
		}
		if( eRequestType == eONLINE_REQ_TYPE.INVITE_FRIENDS)
		{
		}
		
		if( eRequestType == eONLINE_REQ_TYPE.SHARE_ON_WALL)
		{
		}
	}
	
	public void DestroyTableView()
	{
		if(mTableview != null){
			GameObject.Destroy(mTableview);
			mTableview = null;
		}
		
	}
	/// <summary>
	/// Runs the same steps as the Home item, and only when the screen is settled.
	/// </summary>
	public override void OnBackButton( string pString)
	{
		if( meState == eGUI_ITEMS_MANAGER_STATE.Settled && _screenManager != null)
		{
			GameplayHandler.Instance.OnRestart();
			ResetFBloading();
			ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Hide_Banner_Ads,string.Empty,null);

			mbButtonClicked = true;
			//Destroy TableView
			if(mTableview != null)
				GameObject.Destroy(mTableview);
			
			GUIHandler._instance.SetLoadingScreenActive(true);

			for( int i=0; i < stars.Length; i++) {
				stars[i].GetComponent<MenuItemExitAnim>().beginAnimationWithCallBack(null);
				starsBlur[i].GetComponent<MenuItemExitAnim>().beginAnimationWithCallBack(null);
			}
			CommonClass._OpenGUIScreenMagInt = 1;
			Application.LoadLevel(0);
		}
	}
}
