/*
 * Screen with no active choices: Start initialises the item manager and plays the HandAnimation2
 * entry animation with no completion callback, and selections do nothing.
 */
using UnityEngine;

public class GuiEmpty : GUIItemsManager 
{
	public GUIItemText[] _TextObjectArray;
	public GUIItem HandAnimation2;

	void Start () 
	{
		Init();
		HandAnimation2.GetComponent<MenuItemEntryAnim>().beginAnimationWithCallBack(null);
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
		}
    }
}
