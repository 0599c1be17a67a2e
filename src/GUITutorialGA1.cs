/*
 * Runs the in-game tutorial as seven Next steps that show messages and play entry and exit
 * animations on three hand pointers in turn. Step 6 already stores "Tutorial" as done, and step 7
 * loads "GUIGameplay". Skip or back store the same key and load gameplay at once.
 */
using UnityEngine;

public class GUITutorialGA1 : GUIItemsManager
{
	public GUIItemButton _OkButton;
	public GUIItemButton _CancelButton;
	public GUIItemButton _NextButton;
	public GUIItemText  _TextItem;
    public GUIItem HandAnimation1;
    public GUIItem HandAnimation2;
    public GUIItem HandAnimation3;
    /// <summary>
    /// Advanced on every press before the switch, so the first Next is step 1.
    /// </summary>
    private int miIndex;
	
    void Start()
    {
        _TextItem.guiText.text = "Here we are\n....!!!";

        // Only Next and Skip act here, and Ok and Cancel stay disabled throughout.
        _OkButton.setDisabled(true);
        _CancelButton.setDisabled(true);
		Init();
	}

	public override void OnSelectedEvent(GUIItem item)
    {
        if (meState != eGUI_ITEMS_MANAGER_STATE.Exiting)
        {
            miIndex++;
            if (item.name == "NextButton")
            {
                switch(miIndex)
                {
                    case 1 :
                        _TextItem.guiText.text = "All you have\nto do is use\nthis paddle";
                        HandAnimation1.GetComponent<MenuItemEntryAnim>().beginAnimationWithCallBack(null);
                        break;

                    case 2 :
                        _TextItem.guiText.text = "Launch the ball\nin the direction\nyou need";
                        // Each step sends the previous hand out before bringing the next one in,
                        // so only one pointer is entering at a time.
                        HandAnimation1.GetComponent<MenuItemExitAnim>().beginAnimationWithCallBack(null);
                        HandAnimation2.GetComponent<MenuItemEntryAnim>().beginAnimationWithCallBack(null);
                        break;

                    case 3 :
                        _TextItem.guiText.text = "And hit all\nthese objects";
                        HandAnimation2.GetComponent<MenuItemExitAnim>().beginAnimationWithCallBack(null);
                        HandAnimation3.GetComponent<MenuItemEntryAnim>().beginAnimationWithCallBack(null);
                        break;

                    case 4 :
                        _TextItem.guiText.text = "Some objects\nhave magic\nin them";
                        HandAnimation3.GetComponent<MenuItemExitAnim>().beginAnimationWithCallBack(null);
                        break;

                    case 5 :
                        _TextItem.guiText.text = "Collect them to\nactivate interesting\nAbilities";
                        HandAnimation3.GetComponent<MenuItemExitAnim>().beginAnimationWithCallBack(null);
                        break;

                    case 6 :
                        _TextItem.guiText.text = "Do well and\nget rewarded";
                        // Written at step 6, so finishing with step 7 or leaving by Skip or back
                        // leaves the same stored flag.
                        PlayerPrefs.SetInt("Tutorial" , 1);
                        HandAnimation3.GetComponent<MenuItemExitAnim>().beginAnimationWithCallBack(null);
                        break;

                    case 7 :
                        // The tutorial closes into gameplay rather than a menu, matching the Skip
                        // and back paths.
                        _screenManager.LoadScreen("GUIGameplay");
                        break;
                    default :
                        break;
                }
            }
			else if (item.name == "SkipButton")
            {
                PlayerPrefs.SetInt("Tutorial" , 1);
                _screenManager.LoadScreen("GUIGameplay");
            }
        }
    }

    public override void OnBackButton( string pString )
    {
        if(meState == eGUI_ITEMS_MANAGER_STATE.Settled && _screenManager != null)
        {
            PlayerPrefs.SetInt("Tutorial" , 1);
            _screenManager.LoadScreen("GUIGameplay");
        }
    }
}
