/*
 * Offers a paid continue after the player loses the ball, priced at 50 coins times the selected
 * level times the number of the continue being bought in this level. Start picks one of three
 * openings from PlayerPrefs: a one-time introduction walked through with Next, the price offer
 * with a count-up counter, or a refusal once three continues have been bought. OnSelectedEvent
 * then routes each button. Ok pays and resumes gameplay. No, Skip, back and the refusal end in
 * LevelFailed, which resets the stored continue count to 1. Buy and free-coin buttons leave for
 * the store screens, with this screen's name in userdata.
 */
using UnityEngine;

public class GUIContinue : GUIItemsManager
{
	public GUIItemButton _OkButton;
	public GUIItemButton _CancelButton;
	public GUIItemButton _NextButton;
    public GUIItemButton _Skip;
    public GUIItemButton _GetLife;
    public GUIItemButton _Buy;
    public GUIItemButton _FreeCoins;

	public GUIItemText  _TextItem;

    public GUIItemImage _ContinueCandy;

    public GUIItemText  _CounterText;
    public GUIItemImage _CounterImage;

    /// <summary>
    /// Counts every selection on this screen, whatever the button, and picks the step of the
    /// Next-driven introduction.
    /// </summary>
    private int miIndex;
    private int miCandiesRequired = 100;
    /// <summary>
    /// Copy of the stored "ContinueCount". It is 1 before any paid continue in the current level
    /// and rises by one with each.
    /// </summary>
    private int miContinues = 1;

    private bool mFirstContinue;
    /// <summary>
    /// Once set, Ok no longer tries to charge, and the player is left with Skip, Buy and free
    /// coins.
    /// </summary>
    private bool mNotEnoughCandies;
    private bool mNoMoreContinues;

    public GUIItemText _CandyCount;
    public GUIItemText _CandyCountShadow;
	
    void Start()
    {
        _Buy.gameObject.SetActive(true);
        _FreeCoins.gameObject.SetActive(true);

        _CandyCount.guiText.text        = string.Empty + CurrencyHandler.Instance.Currency;
        _CandyCountShadow.guiText.text  = string.Empty + CurrencyHandler.Instance.Currency;

        // Seeding the key with 1 makes the first price in each level 50 times the level.
        if (!PlayerPrefs.HasKey("ContinueCount"))
        {
            PlayerPrefs.SetInt("ContinueCount" , 1);
        }

        miContinues = PlayerPrefs.GetInt("ContinueCount");
        bool bFirstContinue = false;

        // The "FirstContinue" key is written once and never removed here, so this introduction
        // shows only the first time a continue is offered.
        if (!PlayerPrefs.HasKey("FirstContinue"))
        {
            PlayerPrefs.SetInt("FirstContinue" , 1);
            bFirstContinue = true;
            // OnSelectedEvent recomputes the price on every selection, so this value is replaced
            // before any Ok is handled.
            miCandiesRequired = 10;
            mFirstContinue = true;
            _TextItem.guiText.text = "Oh on!!! Looks \nlike you lost\nthe ball";

            _NextButton.setDisabled(false);
            _OkButton.setDisabled(true);
            _CancelButton.setDisabled(true);
        }
        else if (miContinues < 4)
        {
            // Counts 1 to 3 allow a purchase. For example, level 4 on the second continue costs 50
            // * 4 * 2 = 400 coins.
            miCandiesRequired = 50 * CommonClass._LevelSelectedButton * miContinues;

            _TextItem.guiText.text = "Get Extra life\nto Continue \n       " + miCandiesRequired;
            _CounterText.GetComponent<MenuItemEntryAnim>().beginAnimationWithCallBack(null);
            _CounterImage.GetComponent<MenuItemEntryAnim>().beginAnimationWithCallBack(null);
            // The counter's count-up gets LevelFailed as its callback. Ok, No, Skip and back pause
            // that count before they leave.
            _CounterText.GetComponent<PostEntryCountUp>()._CallBack = LevelFailed;
            _ContinueCandy.gameObject.SetActive(true);

            _NextButton.setDisabled(true);
            _OkButton.setDisabled(false);
            _CancelButton.setDisabled(false);

            miCandiesRequired = 50 * CommonClass._LevelSelectedButton * miContinues;
            // When the player can't afford the price, the Next/Ok/Cancel row is hidden and GetLife
            // and Skip are offered instead.
            if(CurrencyHandler.Instance.Currency < miCandiesRequired)
            {
                _NextButton.gameObject.SetActive(false);
                _OkButton.gameObject.SetActive(false);
                _CancelButton.gameObject.SetActive(false);
                _GetLife.gameObject.SetActive(true);
                _Skip.gameObject.SetActive(true);
            }
        }
        else
        {
            // Reached when the count is 4 or more, after three paid continues. Only Next stays
            // usable, and its first press fails the level.
            _TextItem.guiText.text = "Oops!! You can't\ncontinue a level\nmore than 3 times";
            mNoMoreContinues = true;
            _NextButton.setDisabled(false);
            _OkButton.setDisabled(true);
            _CancelButton.setDisabled(true);
            _ContinueCandy.gameObject.SetActive(false);
        }

        Init();

        // Buy and FreeCoins were switched on at the top of Start and are hidden only after Init(),
        // so they begin hidden until a shortage shows them.
        _Buy.gameObject.SetActive(false);
        _FreeCoins.gameObject.SetActive(false);

        if (bFirstContinue)
        {
            // On the first-continue path the candy image is hidden here the same way, after
            // Init().
            _ContinueCandy.gameObject.SetActive(false);
        }
    }

	public override void OnSelectedEvent(GUIItem item)
    {
        // The price is rebuilt before every selection from the current selected level and the
        // count read in Start.
        miCandiesRequired = 50 * CommonClass._LevelSelectedButton * miContinues;

        if (meState != eGUI_ITEMS_MANAGER_STATE.Exiting)
        {
            // The counter advances on every button, not only Next, so the Next steps below assume
            // Next was the only button pressed.
            miIndex++;
            if (item.name == "NextButton")
            {
                switch(miIndex)
                {
                    // Step 1 either continues the introduction or, after three continues, fails
                    // the level; in the plain offer it does nothing.
                    case 1 :
                        if(mFirstContinue)
                        {
                            _TextItem.guiText.text = "Don't worry give\nme a few\n coins and...";
                        }
                        else if(mNoMoreContinues)
                        {
                            LevelFailed();
                            PlayerPrefs.SetInt("ContinueCount" , 1);
                        }
                        break;

                    case 2 :
                        if(mFirstContinue)
                        {
                            _TextItem.guiText.text = "I'll Get you\na new one";
                        }
                        break;

                    case 3 :
                        // The third Next of the introduction turns it into the normal price offer,
                        // with the same setup as the second branch of Start.
                        _TextItem.guiText.text = "Get Extra life\nto Continue \n       " + miCandiesRequired;
                        _CounterText.GetComponent<MenuItemEntryAnim>().beginAnimationWithCallBack(null);
    					_CounterImage.GetComponent<MenuItemEntryAnim>().beginAnimationWithCallBack(null);
                        _CounterText.GetComponent<PostEntryCountUp>()._CallBack = LevelFailed;
                        _ContinueCandy.gameObject.SetActive(true);

                        _NextButton.setDisabled(true);
                        _OkButton.setDisabled(false);
                        _CancelButton.setDisabled(false);

                        break;

                    case 4 :
                        break;

                }
            }
            else if (item.name == "OkButton")
            {
                // The count is paused and both counter pieces leave before the payment decision,
                // whether or not the player can pay.
                _CounterText.GetComponent<PostEntryCountUp>().PauseCount();
                _CounterText.GetComponent<MenuItemExitAnim>().beginAnimationWithCallBack(null);
                _CounterImage.GetComponent<MenuItemExitAnim>().beginAnimationWithCallBack(null);
                _ContinueCandy.gameObject.SetActive(false);

                if (!mNotEnoughCandies)
                {
                    if (CurrencyHandler.Instance.Currency >= miCandiesRequired)
                    {
                        ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.GoogleAnalyticsEvent ,  "LevelFailuar_AddLife_Level"+ CommonClass._LevelSelectedButton + "_" + miCandiesRequired);

                        CurrencyHandler.Instance.DeductCurrency(miCandiesRequired);
                        
                        _CandyCount.guiText.text        = string.Empty + CurrencyHandler.Instance.Currency;
                        _CandyCountShadow.guiText.text  = string.Empty + CurrencyHandler.Instance.Currency;
                        
                        // Storing count+1 raises the price of the next continue in this level;
                        // LevelFailed puts it back to 1.
                        PlayerPrefs.SetInt("ContinueCount" , miContinues+1);
                        ResumeLevel();
                    }
                    else
                    {
                        // Short of coins, the same buttons as the GetLife path are shown and the
                        // shortage flag blocks further charges.
                        _NextButton.gameObject.SetActive(false);
                        _OkButton.gameObject.SetActive(false);
                        _CancelButton.gameObject.SetActive(false);
                        _Skip.gameObject.SetActive(true);
                        _Buy.gameObject.SetActive(true);
                        _FreeCoins.gameObject.SetActive(true);
                        mNotEnoughCandies = true;
                        _TextItem.guiText.text = "Not Enough Coins ?";
                    }
                }
            }
            else if (item.name == "BuyButton")
            {
                // LoadStore sends its own analytics event as well, so a Buy press reports two
                // events.
                ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.GoogleAnalyticsEvent , "LevelFailuar_BuyCoins");
                LoadStore();
            }
            else if (item.name == "FreeCoinButton")
            {
                // userdata names this screen so the free-coins screen knows where the player came
                // from.
                _screenManager.userdata = "GUIContinue";
                _screenManager.LoadScreen("GuiFreeCoins");
            }
            else if (item.name == "NoButton")
            {
                _CounterText.GetComponent<PostEntryCountUp>().PauseCount();
                _CounterText.GetComponent<MenuItemExitAnim>().beginAnimationWithCallBack(null);
                _CounterImage.GetComponent<MenuItemExitAnim>().beginAnimationWithCallBack(null);
                _ContinueCandy.gameObject.SetActive(false);
                // Declining the offer pauses the count, removes the counter and fails the level at
                // once.
                LevelFailed();
            }
            else if (item.name == "SkipButton")
            {
                ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.GoogleAnalyticsEvent , "LevelFailuar_Cancel");
                _CounterText.GetComponent<PostEntryCountUp>().PauseCount();
                _Skip.gameObject.SetActive(false);
                _Buy.gameObject.SetActive(false);
                _FreeCoins.gameObject.SetActive(false);
                LevelFailed();
            }
            else if (item.name == "GetLifeButton")
            {
                // The GetLife path swaps the buttons for Skip, Buy and free coins and sets the
                // shortage flag, without charging anything.
                _NextButton.gameObject.SetActive(false);
                _OkButton.gameObject.SetActive(false);
                _CancelButton.gameObject.SetActive(false);
                _GetLife.gameObject.SetActive(false);
                _ContinueCandy.gameObject.SetActive(false);
                _Skip.gameObject.SetActive(true);
                _Buy.gameObject.SetActive(true);
                _FreeCoins.gameObject.SetActive(true);
                mNotEnoughCandies = true;
                _TextItem.guiText.text = "Not Enough Coins ?";
            }
        }
    }

    private void LoadStore()
    {
        ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.GoogleAnalyticsEvent , "InApp_StoreLink_LevelFailAddLife");

        _screenManager.userdata = "GUIContinue";
        _screenManager.LoadScreen("GuiStore");
    }

    private void ResumeLevel()
    {
        // Restores normal time scale so the paused game runs again before gameplay reloads.
        Time.timeScale = 1.0f;

        // Paddle and ball are reset only when _backFromPause is unset; the flag is cleared once
        // gameplay is loaded.
        if(!CommonClass._backFromPause)
        {
            GUIHandler._instance.ResetPaddleAndBall();
        }

        _screenManager.LoadScreen("GUIGameplay");
        SoundManager.Instance.GameResumed();
        CommonClass._backFromPause =  false;
    }

    void LevelFailed()
    {
        // No, Skip, back and the refusal path end here, so the stored continue count starts again
        // at 1.
        _screenManager.LoadScreen("GUILevelFailed");
        SoundManager.Instance.PlaySFX("level failed");
        PlayerPrefs.SetInt("ContinueCount" , 1);
    }

    public override void OnBackButton( string pString )
    {
        // Acts only in the Settled state and with a screen manager, and then does what No does.
        if(meState == eGUI_ITEMS_MANAGER_STATE.Settled && _screenManager != null)
        {
            _CounterText.GetComponent<PostEntryCountUp>().PauseCount();
            _CounterText.GetComponent<MenuItemExitAnim>().beginAnimationWithCallBack(null);
            _CounterImage.GetComponent<MenuItemExitAnim>().beginAnimationWithCallBack(null);
            _ContinueCandy.gameObject.SetActive(false);
            LevelFailed();
        }
    }

}
