/*
 * Runs the level-selection screen and its two candy-priced unlock buttons, for ranges 1–20 and
 * 21–40. Start makes a button eligible only when MenuHandler reports its range unlocked and its
 * unlock preference is absent. SetUnlockLevels is called on start and registered with MenuHandler,
 * and shows a button only when its page flag is 1 and it is eligible. An unlock press opens the
 * confirmation screen when the balance covers the price; otherwise it opens the store.
 */
using UnityEngine;
using FBKit;

public class LevelSelectionGuiMag : GUIItemsManager
{
	public GameObject _TwentyLevels;
	public GameObject _FortyLevels;
	/// <summary>
	/// Eligibility flags, fixed in Start and combined with the page flags in SetUnlockLevels.
	/// </summary>
	bool mbTwentUnlock;
	bool mbFortyUnlock;
	void Start()
	{
		Init();
		bool b20Active = MenuHandler._instance.CheckLevelUnlocked(1,20);
		bool b40Active = MenuHandler._instance.CheckLevelUnlocked(21,40);
		if(_screenManager.userdata!="Started")
		{
			_screenManager.userdata = "Started";			
		}
		if(!PlayerPrefs.HasKey("unlock20Levels") && b20Active)
		{
			_TwentyLevels.SetActive(true);
			mbTwentUnlock = true;
		}
		else
		{
			mbTwentUnlock = false;
			_TwentyLevels.SetActive(false);
		}
		if(!PlayerPrefs.HasKey("unlock40Levels") && b40Active)
		{
			_FortyLevels.SetActive(true);
			mbFortyUnlock = true;
		}
		else
		{
			_FortyLevels.SetActive(false);
			mbFortyUnlock = false;
		}	
		MenuHandler._instance.SetUnlockCallBack(SetUnlockLevels);	
		// Camera page 0 allows only the 20-level button, page 1 only the 40-level button, and any
		// other page neither.
		int camPage = MenuHandler._instance.CurrentCamPage();
		if(camPage == 0)
		{
			SetUnlockLevels(1,0);
		}
		else if(camPage == 1)
		{
			SetUnlockLevels(0,1);
		}
		else
		{
			SetUnlockLevels(0,0);
		}
	}
	public void OnSubScreenSelectedEvent(GUIItem item)
	{
		if(meState!=eGUI_ITEMS_MANAGER_STATE.Settled)
			return;
	}
	/// <summary>
	/// On1 and On2 are page flags. For example, (1,0) can show the 20-level button and always hides
	/// the 40-level one.
	/// </summary>
	public void SetUnlockLevels(int On1,int On2)
	{
		if(_TwentyLevels!=null)
		{
			if(On1 ==1 && mbTwentUnlock)
			{
				_TwentyLevels.SetActive(true);
			}
			else
			{
				_TwentyLevels.SetActive(false);
			}
		}
		if(_FortyLevels!=null)
		{
			if(On2 ==1 && mbFortyUnlock)
			{
				_FortyLevels.SetActive(true);
			}
			else
			{
				_FortyLevels.SetActive(false);
			}
		}
	}
	public override void OnSelectedEvent(GUIItem item)
	{
		if (meState == eGUI_ITEMS_MANAGER_STATE.Settled && _screenManager != null)
		{
			SoundManager.Instance.PlaySFX("Click");
			if(item.name == "Home")
			{
				_screenManager.LoadScreen("GuiMainMenu");
				MenuHandler._instance.SetPage(1,0);
			}
			else if(item.name == "UnlockLevel20")
			{
				int candies = CurrencyHandler.Instance.Currency;
				// Needs at least 4500 candies. twentyLevelUnlock is set true here and false for
				// the 40-level unlock, which needs 9000, before the same GuiAreusure screen loads.
				if(candies>=4500)
				{
					CommonClass.twentyLevelUnlock = true;
					_screenManager.LoadScreen("GuiAreusure");
				}
				else
				{
					// Not enough candies: opens the store with userdata naming this screen and
					// dontChangeCamPos set.
					MenuHandler._instance.isLastCosedPageIsMenu = false;
					_screenManager.userdata = "GuiLevelSelection";
					_screenManager.LoadScreen("GuiStore");
					CommonClass.dontChangeCamPos = true;
				}
			}
			else if(item.name == "UnlockLevel40")
			{				
				int candies = CurrencyHandler.Instance.Currency;
				if(candies>=9000)
				{
					CommonClass.twentyLevelUnlock = false;
					_screenManager.LoadScreen("GuiAreusure");
				}
				else
				{
					MenuHandler._instance.isLastCosedPageIsMenu = false;
					_screenManager.userdata = "GuiLevelSelection";
					_screenManager.LoadScreen("GuiStore");
					CommonClass.dontChangeCamPos = true;
				}
			}
			else if(item.name == "FreeCoins")
			{
				MenuHandler._instance.isLastCosedPageIsMenu = false;
				MenuHandler._instance.SetPage(0,0);
				ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.GoogleAnalyticsEvent,"Offers_GetFreeCoins_HomePg",null);	
				_screenManager.userdata = "GuiLevelSelection";
				_screenManager.LoadScreen("GuiFreeCoins");
			}
		}
	}
	
	/// <summary>
	/// Back returns to the main menu with page (1,0), the same as the Home button.
	/// </summary>
	public override void OnBackButton(string pString)
	{
		if ( meState == eGUI_ITEMS_MANAGER_STATE.Settled && _screenManager != null )
		{
			_screenManager.LoadScreen("GuiMainMenu");
			MenuHandler._instance.SetPage(1,0);
		}
	}
}
