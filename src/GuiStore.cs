/*
 * Store screen that lists coin packs, sells them through the external in-app request, credits
 * coins on success and returns to the screen it was opened from. Start saves the caller in
 * CommonClass._StoreGUIUserDataForFreeCoins unless userdata already reads GuiStore, which is the
 * value set before moving to the free-coins screen. Home and Back load that saved name, so a
 * detour through free coins keeps the original way back. A bottom banner is shown on entry and
 * hidden when leaving.
 */
using UnityEngine;

public class GuiStore : GUIItemsManager 
{
	public GUIItemText[] _TextObjectArray;
	public GUIText _TotalCandies;
	public GameObject _RemoveAds;
	public GameObject _RateUs;
	public GUIText[] _MoneyValuse;

	void Start () 
	{
		ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Show_Banner_Bottom_Ads, string.Empty, null);

		Init();
		_TotalCandies.text = string.Empty + CurrencyHandler.Instance.Currency;
		// The remove-ads item stays visible until a successful purchase sets the removedAds key.
		if(!PlayerPrefs.HasKey("removedAds"))
		{
			_RemoveAds.SetActive(true);
		}
		else
		{	
			_RemoveAds.SetActive(false);	
		}	
		if(PlayerPrefs.HasKey("IsRateAPPDone"))
		{	
			_RateUs.SetActive(false);
		}
		
		// The saved caller survives the free-coins round trip, because that screen comes back with
		// userdata still set to GuiStore.
		if(_screenManager.userdata != "GuiStore")
		{
			CommonClass._StoreGUIUserDataForFreeCoins = _screenManager.userdata;
		}
		SetMoneyValue();
	}

	void SetMoneyValue()
	{
		// Index 0 to 5 take the prices that the analytics labels in OnPurchaseComplete give packs
		// 1 to 6, so the array needs at least six entries.
		_MoneyValuse[0].text = "$0.99";
		_MoneyValuse[1].text = "$1.99";
		_MoneyValuse[2].text = "$2.99";
		_MoneyValuse[3].text = "$3.99";
		_MoneyValuse[4].text = "$4.99";
		_MoneyValuse[5].text = "$9.99";
		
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
	        if(item.name == "Buy1")
	        {
				// The pack id string is passed with the request and comes back as strRequestedData
				// in OnPurchaseComplete.
				ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.InAppConsumable, "1", OnPurchaseComplete);
	        }
	        else if(item.name == "Buy2")
	        {
				ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.InAppConsumable, "2", OnPurchaseComplete);
	        }
	        else if(item.name == "Buy3")
	        {
				ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.InAppConsumable, "3", OnPurchaseComplete);
	        }
	        else if(item.name == "Buy4")
	        {
				ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.InAppConsumable, "4", OnPurchaseComplete);
	        }
	        else if(item.name == "Buy5")
	        {
				ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.InAppConsumable, "5", OnPurchaseComplete);
	        }
	        else if(item.name == "Buy6")
	        {
				ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.InAppConsumable, "6", OnPurchaseComplete);
	        }
	        else if(item.name == "RateUs")
	        {
				ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.RateApplication, "0", callBackRate);
	        }
			
			if(item.name == "Home")
			{
				ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Hide_Banner_Ads, string.Empty, null);
				// The check reads userdata, but the screen loaded is the name saved in Start.
				// Clearing userdata afterwards means the next store visit saves a fresh caller.
				if(_screenManager.userdata != string.Empty)
				{
					_screenManager.LoadScreen(CommonClass._StoreGUIUserDataForFreeCoins);

					if(CommonClass._StoreGUIUserDataForFreeCoins != "GUIContinue" && _screenManager.userdata != "GUIUnlockPerLevel")
						MenuHandler._instance.SetPageFromStoreHome();

					_screenManager.userdata = string.Empty;
				}
			}
			else if(item.name == "FreeCoins")
			{
				ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.GoogleAnalyticsEvent, "Offers_GetFreeCoins_StorePg", null);
				// Setting userdata to GuiStore tells GuiFreeCoins where its Back goes, and stops
				// Start from overwriting the saved caller when the player returns.
				_screenManager.userdata = "GuiStore";
				_screenManager.LoadScreen("GuiFreeCoins");
			}
		}
    }
	
	void callBackRate(eEXTERNAL_REQ_TYPE eRequestType, string strRequestedData, string result)
	{
		// The callback result is not read; the pref key alone decides whether the rate button
		// hides.
		if(PlayerPrefs.HasKey("IsRateAPPDone"))
		{	
			_RateUs.SetActive(false);
		}
	}

	void OnPurchaseComplete(eEXTERNAL_REQ_TYPE eRequestType, string strRequestedData, string result)
	{
		// Only the exact string "true" counts as success. For example, strRequestedData "3"
		// credits 25000 and logs the 2.99 pack.
		if(result == "true")
		{
			switch (eRequestType)
			{
			case eEXTERNAL_REQ_TYPE.InAppConsumable:
				ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Send_Flurry, "Puchased " + strRequestedData, null);
				// An unknown id credits nothing but still refreshes the label below.
				switch (strRequestedData)
				{
				case "1":
					CurrencyHandler.Instance.AddCurrency(5000);
					ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.GoogleAnalyticsEvent, "InApp_Purchase_Pack 5000_0.99", null);
					break;
				
				case "2":
					CurrencyHandler.Instance.AddCurrency(15000);
					ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.GoogleAnalyticsEvent, "InApp_Purchase_Pack 15000_1.99", null);
					break;
					
				case "3":
					CurrencyHandler.Instance.AddCurrency(25000);
					ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.GoogleAnalyticsEvent, "InApp_Purchase_Pack 25000_2.99", null);
					break;
					
				case "4":
					CurrencyHandler.Instance.AddCurrency(50000);
					ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.GoogleAnalyticsEvent, "InApp_Purchase_Pack 50000_3.99", null);
					break;
					
				case "5":
					CurrencyHandler.Instance.AddCurrency(100000);
					ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.GoogleAnalyticsEvent, "InApp_Purchase_Pack 100000_4.99", null);
					break;
				case "6":
					CurrencyHandler.Instance.AddCurrency(250000);
					ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.GoogleAnalyticsEvent, "InApp_Purchase_Pack 250000_9.99", null);
					break;				
				}
				_TotalCandies.text = string.Empty + CurrencyHandler.Instance.Currency;
				break;
	
			case eEXTERNAL_REQ_TYPE.InAppNonConsumable:
				break;
			}
			// Any purchase removes all ads
			PlayerPrefs.SetInt("removedAds", 1);
			_RemoveAds.SetActive(false);
		}
	}	

    public override void OnBackButton(string pString)
    {
		if (meState == GUIItemsManager.eGUI_ITEMS_MANAGER_STATE.Settled && _screenManager != null)
		{
			ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Hide_Banner_Ads, string.Empty, null);
			if(_screenManager.userdata != string.Empty)
			{
				_screenManager.LoadScreen(CommonClass._StoreGUIUserDataForFreeCoins);
				
				// Returning to GUIContinue skips SetPageFromStoreHome; every other saved target
				// calls it.
				if(CommonClass._StoreGUIUserDataForFreeCoins != "GUIContinue")
					MenuHandler._instance.SetPageFromStoreHome();
				
				_screenManager.userdata = string.Empty;
			}
	    }
    }
}
