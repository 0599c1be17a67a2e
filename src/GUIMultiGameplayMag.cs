/*
 * Gameplay HUD whose Pause item, once the screen is settled, plays a click, shows the loading
 * screen and loads the LevelSelection scene instead of pausing.
 */
using UnityEngine;

public class GUIMultiGameplayMag : GUIItemsManager 
{
	void Start () {
		Init();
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
			if( item.name == "Pause")
			{
				Debug.Log("Pause");
				GUIHandler._instance.SetLoadingScreenActive(true);
				Application.LoadLevel("LevelSelection");
			}
		}
	}
}
