/*
 * Offers to deliver the pending gift at once for coins, priced from the time left on the scene's
 * "TimeCountDown" countdown. CheckCandyRequired reprices and rewrites the text in Start and then
 * every LateUpdate, until the player is found short of coins. Ok either charges and delivers or
 * switches to a "buy more" prompt whose Next opens the store. No, back and an expired countdown
 * return to the main menu.
 */
using UnityEngine;

public class GUISpeedUpDelivery : GUIItemsManager
{
	public GUIItemButton _OkButton;
	public GUIItemButton _CancelButton;
	public GUIItemButton _NextButton;
	public GUIItemText  _TextItem;

    /// <summary>
    /// Set when Ok finds too few coins. It stops the repricing, so the shortage text stays on
    /// screen.
    /// </summary>
    private bool mbAgreed;
    private WaitForBonus mTimer;

    /// <summary>
    /// Overwritten by CheckCandyRequired once the countdown object is found; the start text shows
    /// this price until then.
    /// </summary>
    private int miCurrencyRequired = 1000;
    
    void Start()
    {
        _TextItem.guiText.text = "Have the gift\ndelivered to you\nnow for " + miCurrencyRequired + " coins";

        _NextButton.setDisabled(true);
        _OkButton.setDisabled(false);
        _CancelButton.setDisabled(false);
        
        // Without this object the price stays at 1000 and Ok neither charges nor delivers.
        GameObject ob = GameObject.Find("TimeCountDown");

        if (ob != null) 
        {
            mTimer = ob.GetComponent<WaitForBonus>();
    
            CheckCandyRequired();
        }

		Init();
	}

	public override void OnSelectedEvent(GUIItem item)
    {
        if (meState != eGUI_ITEMS_MANAGER_STATE.Exiting)
        {
            SoundManager.Instance.PlaySFX("Click");

            if (item.name == "OkButton")
            {
                // The comparison uses the price from the latest LateUpdate, so it matches the
                // figure currently shown.
                if (CurrencyHandler.Instance.Currency < miCurrencyRequired)
                {
                    mbAgreed = true;
                    _TextItem.guiText.text = "You don't have\nenough coins.\nBuy More ?";
                    _NextButton.setDisabled(false);
                    _OkButton.setDisabled(true);
                    _CancelButton.setDisabled(false);
                }
                else if (mTimer != null)
                {
                    CurrencyHandler.Instance.DeductCurrency(miCurrencyRequired);
                    // The screen stays open after paying, because nothing here loads another
                    // screen.
                    mTimer.DeliverGift();
                }
            }
            else if (item.name == "NextButton")
            {
                // userdata tells the store which screen sent the player.
                _screenManager.userdata = "GUIDeliverySpeedUp";
                MenuHandler._instance.SetisLastCosedPageIsMenu(true);
                _screenManager.LoadScreen("GuiStore");
            }
            else if (item.name == "NoButton")
            {
                _screenManager.LoadScreen("GuiMainMenu");
            }
        }
    }

    void LateUpdate()
    {
        // Runs each frame, so the price falls as the countdown runs down.
        CheckCandyRequired();
    }

    private void CheckCandyRequired()
    {
        if (meState != eGUI_ITEMS_MANAGER_STATE.Exiting && mTimer != null && !mbAgreed)
        {
            int time = mTimer.TimeRemaining();

            // A finished countdown has nothing left to speed up, so the player is sent to the main
            // menu.
            if (time <= 0)
            {
                _screenManager.LoadScreen("GuiMainMenu");
            }
            else
            {
                // Whole minutes left times 10, with a floor of 10. For example, 185 seconds gives
                // 3 minutes and 30 coins, and 45 seconds gives 0 minutes and the 10-coin floor.
                int minutes = time / 60;

                if (minutes > 0)
                {
                    miCurrencyRequired = minutes * 10;
                }
                else
                {
                    miCurrencyRequired = 10;
                }
            }

            _TextItem.guiText.text = "Have the gift\ndelivered to you\nnow for " + miCurrencyRequired + " coins";
        }
    }

    public override void OnBackButton( string pString )
    {
        if(meState == eGUI_ITEMS_MANAGER_STATE.Settled && _screenManager != null)
        {
            _screenManager.LoadScreen("GuiMainMenu");
        }
    }

}
