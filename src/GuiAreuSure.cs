/*
 * Confirmation dialog whose Yes and No answers depend on the shared CommonClass._AppQuit flag.
 * When the flag is set, Yes sends the quit request and No clears the flag and returns to the main
 * menu. Otherwise, Yes unlocks 20 or 40 levels, chosen by CommonClass.twentyLevelUnlock, and both
 * answers go to level selection. The hardware back button acts the same as No.
 */
using UnityEngine;

public class GuiAreuSure : GUIItemsManager 
{
	void Start () 
	{
		Init();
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

	        if(item.name == "Yes")
	        {
				if (CommonClass._AppQuit == true)
				{	
					ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.ApplicationQuit, string.Empty, null);
				}
				else
				{
					if(CommonClass.twentyLevelUnlock == true)
					{	
						MenuHandler._instance.Unlock20Levels();
					}else{
					
						MenuHandler._instance.Unlock40Levels();
					}
					_screenManager.LoadScreen("GuiLevelSelection");
				}
	        }
	        else if(item.name == "No")
	        {
				if (CommonClass._AppQuit == true)
				{	
					// Clearing the flag here means a later visit to this dialog is not read as a
					// quit prompt.
					CommonClass._AppQuit = false;
					_screenManager.LoadScreen("GuiMainMenu");
				}
				else
				{
					_screenManager.LoadScreen("GuiLevelSelection");
				}
			}
		}	
    }

    public override void OnBackButton(string pString)
    {
        if (meState == GUIItemsManager.eGUI_ITEMS_MANAGER_STATE.Settled && _screenManager != null)
		{
			if (CommonClass._AppQuit == true)
			{	
				CommonClass._AppQuit = false;
				_screenManager.LoadScreen("GuiMainMenu");
			}
			else
			{
				_screenManager.LoadScreen("GuiLevelSelection");
			}
		}	
    }

}
