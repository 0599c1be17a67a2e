/*
 * Sells the unlock of the currently selected level for coins: 650 up to level 20 and 1000 above.
 * Start records "GuiLevelSelection" in the screen manager's userdata as the screen to return to.
 * Every exit that doesn't go to a coin screen loads that value and then clears it. If Ok finds too
 * few coins, the Ok/Cancel/Next row is swapped for Skip, Buy and free-coin buttons. Buy, Next and
 * free coins overwrite userdata with "GUIUnlockPerLevel" before opening the store or free-coins
 * screen.
 */
using UnityEngine;

public class GUIUnlockPerticularLevel : GUIItemsManager
{
	public GUIItemButton _Skip;
    public GUIItemButton _Buy;
    public GUIItemButton _FreeCoins;
    public GUIItemButton _OkButton;
	public GUIItemButton _CancelButton;
	public GUIItemButton _NextButton;
	public GUIItemText  _TextItem;

    /// <summary>
    /// Set on a shortage, so LateUpdate stops rewriting the price text over the shortage message.
    /// </summary>
    private bool mbAgreed;
    /// <summary>
    /// Found by name in Start. Without it the text stays empty and the price stays at its 1000
    /// default.
    /// </summary>
    private ButtonHandler mButtonHandler;

    private int miCurrencyRequired = 1000;
    
    void Start()
    {
        // Must be set before any exit below, because they all read it as the return screen.
        _screenManager.userdata = "GuiLevelSelection";

        _TextItem.guiText.text = string.Empty;

        _NextButton.setDisabled(true);
        _OkButton.setDisabled(false);
        _CancelButton.setDisabled(false);
        
        GameObject ob = GameObject.Find("LevelButtonHandler");

        if (ob != null) 
        {
            mButtonHandler = ob.GetComponent<ButtonHandler>();
    
            CheckCandyRequired();
        }

		Init();

        // Hidden after Init, so the screen opens without them.
        _Buy.gameObject.SetActive(false);
        _FreeCoins.gameObject.SetActive(false);
        _Skip.gameObject.SetActive(false);
	}

	public override void OnSelectedEvent(GUIItem item)
    {
        if (meState != eGUI_ITEMS_MANAGER_STATE.Exiting)
        {
            SoundManager.Instance.PlaySFX("Click");

            if (item.name == "OkButton")
            {
                if (CurrencyHandler.Instance.Currency < miCurrencyRequired)
                {
                    mbAgreed = true;
                    _TextItem.guiText.text = "You don't have\nenough Coins.\n";
                    // Next is re-enabled but then hidden with Ok and Cancel, leaving only Skip,
                    // Buy and free coins visible.
                    _NextButton.setDisabled(false);
                    _OkButton.setDisabled(true);
                    _CancelButton.setDisabled(false);
                    _NextButton.gameObject.SetActive(false);
                    _OkButton.gameObject.SetActive(false);
                    _CancelButton.gameObject.SetActive(false);
                    _Skip.gameObject.SetActive(true);
                    _Buy.gameObject.SetActive(true);
                    _FreeCoins.gameObject.SetActive(true);
                }
                else
                {
                    int level = CommonClass._LevelSelectedButton;

                    ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.GoogleAnalyticsEvent , "Unlock_LevelBuyCoins_Level" + level);
                    // Coins are taken before the button handler unlocks the level. The stored
                    // return screen is then loaded and userdata cleared.
                    CurrencyHandler.Instance.DeductCurrency(miCurrencyRequired);
                    
                    mButtonHandler.UnlockSelectedLevel();

                    // The screen name is read from userdata, so clearing it first would lose the
                    // return screen.
                    _screenManager.LoadScreen(_screenManager.userdata);
                    _screenManager.userdata = string.Empty;
                }
            }
            else if (item.name == "NextButton")
            {
                _screenManager.userdata = "GUIUnlockPerLevel";
                _screenManager.LoadScreen("GuiStore");
            }
            else if (item.name == "NoButton")
            {
                _screenManager.LoadScreen(_screenManager.userdata);
                _screenManager.userdata = string.Empty;
            }
            else if (item.name == "BuyButton")
            {
                // The flag is cleared before leaving for a coin screen, and userdata points the
                // store back at this unlock screen.
                MenuHandler._instance.isLastCosedPageIsMenu = false;
                _screenManager.userdata = "GUIUnlockPerLevel";
                _screenManager.LoadScreen("GuiStore");
            }
            else if (item.name == "FreeCoinButton")
            {
                MenuHandler._instance.isLastCosedPageIsMenu = false;
                _screenManager.userdata = "GUIUnlockPerLevel";
                _screenManager.LoadScreen("GuiFreeCoins");
            }
            else if (item.name == "SkipButton")
            {
                _screenManager.LoadScreen(_screenManager.userdata);
                _screenManager.userdata = string.Empty;
            }
        }
    }

    void LateUpdate()
    {
        CheckCandyRequired();
    }

    private void CheckCandyRequired()
    {
        if (meState != eGUI_ITEMS_MANAGER_STATE.Exiting && mButtonHandler != null && !mbAgreed)
        {
            int level = CommonClass._LevelSelectedButton;

            // Reset to 650 on every call, so the price follows the selected level. For example,
            // level 20 costs 650 coins and level 21 costs 1000.
            miCurrencyRequired = 650;

            if(level > 20)
            {
                miCurrencyRequired = 1000;
            }

            _TextItem.guiText.text = "Unlock level " + level + "\nnow for\n" + miCurrencyRequired + " coins";
        }
    }

    public override void OnBackButton( string pString )
    {
        if(meState == eGUI_ITEMS_MANAGER_STATE.Settled && _screenManager != null)
        {
            // Back returns to the stored screen in the same order as No: load first, then clear
            // userdata.
            _screenManager.LoadScreen(_screenManager.userdata);
            _screenManager.userdata = string.Empty;
        }
    }
}
