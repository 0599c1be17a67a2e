/*
 * Gameplay overlay screen: once its item manager has settled, a press of the item named Pause
 * switches off paddle and ball input and loads scene 0.
 */
using UnityEngine;

public class GameplayMag : GUIItemsManager 
{
	public static GameplayMag instance;

	void Awake()
	{
		// Set in Awake, so the static is ready before any Start method reads it.
		instance = this;
	}
	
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
	        if(item.name == "Pause")
	        {
				GUIHandler._instance.SetPaddleBallInputs(false);
				Application.LoadLevel(0);
	        }
	        else if(item.name == string.Empty)
	        {
	        }
        }
    }
}
