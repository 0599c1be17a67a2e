/*
 * Gift screen shown after a gift box: Play or Back hides the box, applies its random candy value
 * and restarts the TimeCountDown timer. It then leaves for the second tutorial screen or the main
 * menu, depending on the Tutorial pref. FbShare pays a one-time 1000 bonus, logs the share and
 * posts a wall message whose description is the text set through SetShareText.
 */
using UnityEngine;
using System.Collections;
using Prime31;

public class GuiGift : GUIItemsManager 
{
	private WaitForBonus _timer;
	public GameObject _GiftBox;
	public GUIItem _Share;
	string giftName = "Gifts" ;

	void Start () 
	{
		Init();
		// Looked up by scene object name, so an object called TimeCountDown with a WaitForBonus
		// component must exist when this screen starts.
		_timer = GameObject.Find("TimeCountDown").GetComponent<WaitForBonus>();

		// Records that the first gift has been collected as soon as the screen opens.
		if(!PlayerPrefs.HasKey("CollectedFirstGift"))
		{
			PlayerPrefs.SetInt("CollectedFirstGift",1);
		}
	}

	public void OnSubScreenSelectedEvent(GUIItem item)
    {
        if (meState != GUIItemsManager.eGUI_ITEMS_MANAGER_STATE.Settled)
            return;
		
	}

    public override void OnSelectedEvent(GUIItem item)
    {
		if( meState == GUIItemsManager.eGUI_ITEMS_MANAGER_STATE.Settled && _screenManager != null)
		{
			SoundManager.Instance.PlaySFX("Click");
	        if(item.name == "Play")
	        {

				_Share.GetComponent<MenuItemExitAnim>().beginAnimationWithCallBack(null);
				_GiftBox.SetActive(false);
				_GiftBox.GetComponent<GiftBoxRandomGift>().SetCanyValueAfterPlay();
				

				_timer.ReStartTimer();

				// GetInt returns 0 when the key is missing, so both an unset pref and a value of 0
				// send the player to the tutorial.
				if(PlayerPrefs.GetInt("Tutorial") == 0)
					_screenManager.LoadScreen("GUITutorial2");
				else
					_screenManager.LoadScreen("GuiMainMenu");
			}
			else if(item.name == "FbShare")
			{
				// The bonus is keyed on the first press, not on a successful post.
				// ScoreSavedCallBack only shows popups.
				if(!PlayerPrefs.HasKey("ShareGame1KCandy"))
				{
					PlayerPrefs.SetInt("ShareGame1KCandy",1);
					CurrencyHandler.Instance.AddCurrency(1000);
				}
				ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Send_Flurry, "FBShare", null);
				ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.GoogleAnalyticsEvent, "Social_FBShare", null);
				Share ();
			}
		}
	}
	public void SetShareText(string tGiftText)
	{
		// Stays "Gifts" if this is never called; Share reads the value at the moment it posts.
		giftName = tGiftText;
	}

	void Share()
	{
		string giftLink = "https://play.google.com/store/apps/details?id=com.dumadugames.brickbreakerblitz";
		string giftLinkName = "Brick Breaker Blitz";
		string giftLinkCaption = "Check out this cool Game on the AppStore!!";
		string giftLinkDescription = giftName;
		// The four fields are serialised to a JSON string with print() and sent as a wall-post
		// request.
		FBKit.JSONObject jsonObj = new FBKit.JSONObject();
		jsonObj.AddField("link", giftLink);
		jsonObj.AddField("linkName", giftLinkName);
		jsonObj.AddField("linkCaption", giftLinkCaption);
		jsonObj.AddField("linkDescription", giftLinkDescription);
		OnlineInterfaceHandler.Instance.SendRequest(eONLINE_REQ_TYPE.SHARE_ON_WALL, jsonObj.print(), ScoreSavedCallBack, null);
	}	


    public override void OnBackButton(string pString)
    {
        if (meState == GUIItemsManager.eGUI_ITEMS_MANAGER_STATE.Settled && _screenManager != null)
		{
			_GiftBox.SetActive(false);
			_GiftBox.GetComponent<GiftBoxRandomGift>().SetCanyValueAfterPlay();

			_timer.ReStartTimer();
			
			if(PlayerPrefs.GetInt("Tutorial") == 0)
				_screenManager.LoadScreen("GUITutorial2");
			else
				_screenManager.LoadScreen("GuiMainMenu");
		}
    }

	private void ScoreSavedCallBack(string strResult, eONLINE_REQ_TYPE eRequestType, System.Collections.Generic.IList<UserData> data = null)
	{	
		// Only the no-connection reply is handled, with a popup chosen by the reason string; every
		// other result is ignored.
		if(eRequestType == eONLINE_REQ_TYPE.NO_INTERNET_CONNECTION)
		{
			if(strResult == "LoginNotConnected")
			{
				ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.ShowPopup, "Connection Failed_Could not connect to server", null);
			}
			else if(strResult == "InviteNotConnected" || strResult == "ShareNotConnected")
			{
				ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.ShowPopup, "Connection Failed_You have not logged into facebook", null);
			}
		}
	}	
}
