/*
 * In-game HUD screen. The Pause item and the back button both block paddle and ball input, load
 * the pause screen and stop time. A top banner is requested only on tall screens and hidden again
 * when the exit animation ends.
 */
using UnityEngine;

public class GUIGameplayMag : GUIItemsManager 
{

	private bool mbIsTopBannerAdsDisplay = false;
	void Start () {
		float fRatio = Screen.width*1.0f/Screen.height;
		// fRatio is now height over width. A 1080x1920 screen gives about 1.78, which shows the
		// banner; 1080x1440 gives 1.33, which does not.
		fRatio = 1/fRatio;
		if( fRatio >= 1.5f)
		{
			mbIsTopBannerAdsDisplay = true;
			ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Show_Banner_Top_Ads,string.Empty,null);
		}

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
				GUIHandler._instance.SetPaddleBallInputs(false); 
				_screenManager.LoadScreen("GUIPause");
				Time.timeScale = 0;
			}
		}
	}

	public override void OnExitAnimationCompleted()
	{
		if( mbIsTopBannerAdsDisplay)
		ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Hide_Banner_Ads,string.Empty,null);
	}

	public override void OnBackButton( string pString)
	{
		if( meState == eGUI_ITEMS_MANAGER_STATE.Settled && _screenManager != null)
		{
			GUIHandler._instance.SetPaddleBallInputs(false); 
			_screenManager.LoadScreen("GUIPause");
			Time.timeScale = 0;
		}
	}
}
