/*
 * Runs the main menu: tab buttons, social login, sharing and navigation to the other screens.
 * Start begins a login with its flag set to true when the stored LoggedInStatus is 2 and no
 * session exists. It then shows one of three states: a first-time login prompt, a regular login
 * button, or the share button plus an extra-reward badge until the share bonus is claimed.
 * EnableAllButtons takes the login result and pays a one-time 1000 coins keyed on "firstlogin".
 * The FbShare branch pays a separate one-time 1000 coins keyed on "ShareGame1KCandy".
 */
using UnityEngine;
using FBKit;
using SponsorPay;

public class MainMenuMag : GUIItemsManager 
{
	private SponsorPayPlugin sponsorPayPlugin;
	bool IsSponsorPayStart = false;
	
	public GameObject _loginFirstTime;
	public GameObject _Share;
	public GameObject _login;
	public GameObject _OneKExtra;
	
	void Start()
	{		
		Init();
		setAsTabButton("Play");
		setAsTabButton("FB_LogIn");
		setAsTabButton("FB_LogOut");
		setAsTabButton("MoreGames");
		setAsTabButton("Settings");
		setAsTabButton("GameCenter");
		if(PlayerPrefs.GetInt("LoggedInStatus")==2 && !OnlineSocialHandler.Instance.GetIsLoggedIn())
			MenuHandler._instance.FB_LogIn(EnableAllButtons,true);
		
		// LogInStatus runs before the four widgets are hidden, so the checks below decide _login
		// in the end.
		LogInStatus();
		_loginFirstTime.SetActive(false);
		_Share.SetActive(false);
		_OneKExtra.SetActive(false);
		_login.SetActive(false);
		if(!OnlineSocialHandler.Instance.GetIsLoggedIn())
		{
			if(!PlayerPrefs.HasKey("firstlogin"))
			{
				_loginFirstTime.SetActive(true);
			}
			else
			{
				_login.SetActive(true);
			}
		}
		else
		{
			_Share.SetActive(true);
			if(!PlayerPrefs.HasKey("ShareGame1KCandy"))
			{
				_OneKExtra.SetActive(true);
			}
		}
	}
	/// <summary>
	/// Login callback: enables or disables input by state. On a first-ever login it pays the bonus
	/// and swaps the first-time prompt for share and the badge; on later logins it only refreshes
	/// the login button.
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
			if(!PlayerPrefs.HasKey("firstlogin"))
			{
				PlayerPrefs.SetInt("firstlogin",1);
				CurrencyHandler.Instance.AddCurrency(1000);
				MenuHandler._instance.SetCurrencyCandies();
				_loginFirstTime.SetActive(false);
				_Share.SetActive(true);
				_OneKExtra.SetActive(true);
			}
			else
			{
				LogInStatus();
			}
		}
	}
	void LogInStatus()
	{
		if(OnlineSocialHandler.Instance.GetIsLoggedIn())
		{
			_login.SetActive(false);
		}
		else
		{
			_login.SetActive(true);
		}
	}
	public void OnSubScreenSelectedEvent(GUIItem item)
	{
		if(meState!=eGUI_ITEMS_MANAGER_STATE.Settled)
			return;
	}
	
	public override void OnSelectedEvent(GUIItem item)
	{
		// Unlike the back button, presses are accepted in any state except Exiting.
		if (meState != eGUI_ITEMS_MANAGER_STATE.Exiting && _screenManager != null )
		{				
			SoundManager.Instance.PlaySFX("Click");
			if(item.name == "Play")
			{
				_screenManager.LoadScreen("GuiLevelSelection");
				MenuHandler._instance.SetPage(0,1);
			}
			else if(item.name == "FB_LogIn")
			{
				ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.GoogleAnalyticsEvent,"Social_FbLogIn_HomePg",null);
				MenuHandler._instance.FB_LogIn(EnableAllButtons,false);
			}
			else if(item.name == "MoreGames")
			{
				Application.OpenURL("https://games.example/more-games");
			}
			else if(item.name == "GameCenter")
			{
				ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Show_Achievement,string.Empty,null);
			}
			else if(item.name == "Store")
			{
				MenuHandler._instance.isLastCosedPageIsMenu = true;
				_screenManager.userdata = "GuiMainMenu";
				_screenManager.LoadScreen("GuiStore");
			}
			else if(item.name == "Settings")
			{
				_screenManager.LoadScreen("GuiSetting");
				MenuHandler._instance.SetPage(0,0);
			}
			else if(item.name == "FbShare")
			{
				ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Send_Flurry,"FBShare",null);
				ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.GoogleAnalyticsEvent,"Social_FBShare",null);
				// The share bonus is paid right after the share request is sent, without waiting
				// for its result, and only if a session exists and the key is unset.
				Share();
				if(OnlineSocialHandler.Instance.GetIsLoggedIn())
				{
					if(!PlayerPrefs.HasKey("ShareGame1KCandy"))
					{		
						PlayerPrefs.SetInt("ShareGame1KCandy",1);
						CurrencyHandler.Instance.AddCurrency(1000);
						MenuHandler._instance.SetCurrencyCandies();
						
						_Share.SetActive(false);
						_OneKExtra.SetActive(false);
					}
				}
			}
			else if(item.name == "FB_LogInFirstTime")
			{
				ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.GoogleAnalyticsEvent,"Social_FbLogIn_HomePg",null);
				MenuHandler._instance.FB_LogIn(EnableAllButtons,false);
			}
			else if(item.name == "FreeCoins")
			{
				MenuHandler._instance.isLastCosedPageIsMenu = true;
				MenuHandler._instance.SetPage(0,0);
				ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.GoogleAnalyticsEvent,"Offers_GetFreeCoins_HomePg",null);	
				_screenManager.userdata = "GuiMainMenu";
				_screenManager.LoadScreen("GuiFreeCoins");
			}
		}
	}
	
	/// <summary>
	/// Packs link, name, caption and description into a JSON object and sends a wall-share request
	/// whose result goes to CallBack.
	/// </summary>
	void Share ()
    {
        string link = "https://play.google.com/store/apps/details?id=com.example.brickbreakerblitz";
        string linkName = "Brick Breaker Blitz";
        string linkCaption = "Check out this cool Game on the AppStore!!";
        string linkDescription = "Its free, try it out now!";

        FBKit.JSONObject inputData = new FBKit.JSONObject();
        inputData.AddField("link", link);
        inputData.AddField("linkName", linkName);
        inputData.AddField("linkCaption", linkCaption);
        inputData.AddField("linkDescription", linkDescription);

        OnlineInterfaceHandler.Instance.SendRequest (
            eONLINE_REQ_TYPE.SHARE_ON_WALL, 
            inputData.print (), CallBack, null);
    }

    /// <summary>
    /// Reacts only to not-connected invite or share results, by showing a popup; other results are
    /// ignored.
    /// </summary>
    void CallBack ( 
        string strResult, 
        eONLINE_REQ_TYPE eRequestType, 
        System.Collections.Generic.IList<UserData> data = null)
    {
		if(eRequestType == eONLINE_REQ_TYPE.NO_INTERNET_CONNECTION)
		{
			if(strResult == "InviteNotConnected" ||
					strResult == "ShareNotConnected")
			{
				ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.ShowPopup,"Connection Failed_You have not logged into facebook",null);		
			}
		}
    }
	/// <summary>
	/// Back on the main menu sets _AppQuit and opens the confirmation screen instead of leaving at
	/// once.
	/// </summary>
	public override void OnBackButton(string pString)
	{
		if ( meState == eGUI_ITEMS_MANAGER_STATE.Settled && _screenManager != null )
		{
			CommonClass._AppQuit = true;
			_screenManager.LoadScreen("GuiAreusure");
		}
	}
}
