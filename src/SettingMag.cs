/*
 * Runs the settings screen: on start it shows a bottom banner, marks the two control buttons as
 * tabs, applies the saved control scheme, shows logout only when logged in, then calls Init.
 * Button presses arrive in OnSelectedEvent and are matched by item name, but only while the
 * manager is Settled and has a screen manager. The control scheme lives in the PlayerPrefs key
 * TapControl and in isDragControl, which SetPlayerControls flips after each apply. Leaving through
 * Back or the device back button plays exit animations on the hand hints and loads either the
 * tutorial or the main menu.
 */
using UnityEngine;

public class SettingMag : GUIItemsManager
{
    public GameObject _logout;
    public GameObject DragCtrl;
    public GameObject TapCtrl;
    /// <summary>
    /// After each SetPlayerControls call this holds the opposite of the active scheme, so it names
    /// the scheme the next call will apply.
    /// </summary>
    bool isDragControl;
    public GUIItem _HandMove;
    public GUIItem _HandMove2;
    public GUIItem _HandTouch;
    public GUIItemText[]  _TextObjectArray;
    /// <summary>
    /// Set by the MrsFrost buttons; decides whether leaving loads the tutorial instead of the main
    /// menu.
    /// </summary>
    bool mbTutorialOn = false;

    void Start()
    {
        ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Show_Banner_Bottom_Ads, string.Empty, null);
        setAsTabButton("DargControlTD");
        setAsTabButton("TapTD");
        // Any value but 1, including the missing-key default of 0, selects drag.
        if (PlayerPrefs.GetInt("TapControl") == 1)
            isDragControl = false;
        else
            isDragControl = true;

        // Applies the saved scheme: e.g. TapControl 1 sets the flag false, so the tap branch runs,
        // rewrites 1 and leaves the flag true. This also sends the control-change analytics events
        // on every open.
        SetPlayerControls();

        if (OnlineSocialHandler.Instance.GetIsLoggedIn())
            _logout.SetActive(true);
        else
            _logout.SetActive(false);

        Init();
    }

    public void OnSubScreenSelectedEvent(GUIItem item)
    {
        if (meState == eGUI_ITEMS_MANAGER_STATE.Settled)  // Only when the menu is settled can you respond to the selected events.
        {

        }
    }

    //===============================================
    override public void OnSelectedEvent(GUIItem item)
    {
        if (meState == eGUI_ITEMS_MANAGER_STATE.Settled && _screenManager != null)  // Only when the menu is settled can you respond to the selected events.
        {
            SoundManager.Instance.PlaySFX("Click");
            if (item.name == "Back")
            {
                ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Hide_Banner_Ads, string.Empty, null);
                MenuHandler._instance.SetPage(1, 0);
                // Hides all three hand hints regardless of which scheme is showing.
                _HandMove.GetComponent<MenuItemExitAnim>().beginAnimationWithCallBack(null);
                _HandMove2.GetComponent<MenuItemExitAnim>().beginAnimationWithCallBack(null);
                _HandTouch.GetComponent<MenuItemExitAnim>().beginAnimationWithCallBack(null);
                if (mbTutorialOn)
                {
                    _screenManager.LoadScreen("GUITutorial1");
                    ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Send_Flurry, "TutorialOn", null);
                    ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.GoogleAnalyticsEvent, "TutorialOn", null);
                }
                else
                    _screenManager.LoadScreen("GuiMainMenu");
            }
            else if (item.name == "musicOff")
            {
                SoundManager.Instance.mBGMusicPlayer.SetMute(true);
            }
            else if (item.name == "musicOn")
            {
                SoundManager.Instance.mBGMusicPlayer.SetMute(false);
            }
            else if (item.name == "SfxOff")
            {
                SoundManager.Instance.mSoundFXPlayer.SetMute(true);
            }
            else if (item.name == "SfxOn")
            {
                SoundManager.Instance.mSoundFXPlayer.SetMute(false);
            }
            else if (item.name== "MrsFrostOn")
            {
                mbTutorialOn = true;
            }
            else if (item.name == "MrsFrostOff")
            {
                mbTutorialOn = false;
            }
            else if (item.name == "DargControlTD")
            {
                // The flag being true means tap is active, so only then does this switch to drag;
                // pressing the already active tab does nothing.
                if (isDragControl)
                    SetPlayerControls();
            }
            else if (item.name == "TapTD")
            {
                // Mirror case: a false flag means drag is active.
                if (!isDragControl)
                    SetPlayerControls();
            }
            else if (item.name=="logout")
            {
                // Input stays off until FB_LogOut calls EnableAllButtons back; with true it also
                // hides the logout button.
                EnableAllButtons(false);
                MenuHandler._instance.FB_LogOut(EnableAllButtons);
            }
        }
    }
    


    void SetPlayerControls()
    {
        if (isDragControl)
        {
            ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Send_Flurry, "ControlChanged", null);
            ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.GoogleAnalyticsEvent, "ControlChange_Drag", null);
            // Persisted before the flag flips so the next Start reads the scheme just shown.
            PlayerPrefs.SetInt("TapControl", 0);
            // Swap the hints: the touch hand exits and both move hands enter.
            _HandTouch.GetComponent<MenuItemExitAnim>().beginAnimationWithCallBack(null);
            _HandMove.GetComponent<MenuItemEntryAnim>().beginAnimationWithCallBack(null);
            _HandMove2.GetComponent<MenuItemEntryAnim>().beginAnimationWithCallBack(null);
        }
        else
        {
            ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Send_Flurry, "ControlChanged", null);
            ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.GoogleAnalyticsEvent, "ControlChange_Tap", null);
            PlayerPrefs.SetInt("TapControl", 1);
            _HandTouch.GetComponent<MenuItemEntryAnim>().beginAnimationWithCallBack(null);
            _HandMove.GetComponent<MenuItemExitAnim>().beginAnimationWithCallBack(null);
            _HandMove2.GetComponent<MenuItemExitAnim>().beginAnimationWithCallBack(null);
        }
        // The flip makes the flag point at the other scheme, which the tab handlers rely on.
        isDragControl = !isDragControl;
    }

    void EnableAllButtons(bool state)
    {
        if(state)
        {
            _logout.SetActive(false);
            _screenManager.EnableInput();
        }
        else
        {
            _screenManager.DisableInput();
        }
        
    }
    /// <summary>
    /// Same exit path as the Back button in OnSelectedEvent, including the guard.
    /// </summary>
    override public void OnBackButton(string pString)
    {
        if (meState == eGUI_ITEMS_MANAGER_STATE.Settled && _screenManager != null)  // Only when the menu is settled can you respond to the selected events.
        {
            ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Hide_Banner_Ads, string.Empty, null);
            MenuHandler._instance.SetPage(1, 0);
            _HandMove.GetComponent<MenuItemExitAnim>().beginAnimationWithCallBack(null);
            _HandMove2.GetComponent<MenuItemExitAnim>().beginAnimationWithCallBack(null);
            _HandTouch.GetComponent<MenuItemExitAnim>().beginAnimationWithCallBack(null);
            if (mbTutorialOn)
            {
                _screenManager.LoadScreen("GUITutorial1");
                ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Send_Flurry, "TutorialOn", null);
                ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.GoogleAnalyticsEvent, "TutorialOn", null);
            }
            else
                _screenManager.LoadScreen("GuiMainMenu");
        }
    }
}
