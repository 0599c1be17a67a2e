/*
 * Runs the first tutorial on the menu as a dialogue driven by a step counter that every button
 * press advances. Next at step 1 asks whether the player wants help. Ok at step 2 starts a
 * walkthrough of the coin counter and gift alarm with hand animations, while No, Skip or back mark
 * "Tutorial" done and go to the main menu. At step 6 the "CollectedFirstGift" key decides between
 * prompting the player to collect a gift and moving straight on to GUITutorial2. Step 7 opens
 * "GuiEmpty".
 */
using UnityEngine;

public class GUITutorial1 : GUIItemsManager
{
	public GUIItemButton _OkButton;
	public GUIItemButton _CancelButton;
	public GUIItemButton _NextButton;
	public GUIItemText  _TextItem;
    public GUIItem HandAnimation1;
    public GUIItem HandAnimation2;
    public GUIItem HandAnimation3;
    /// <summary>
    /// Incremented before each dispatch, so the first press is step 1. The case numbers assume the
    /// buttons are pressed in the intended order, since any press counts.
    /// </summary>
    private int miIndex;
	
    void Start()
    {
        _TextItem.guiText.text = "Hi There I'm\nFoxy";

        // Only Next is usable when the dialogue opens.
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
                        _TextItem.guiText.text = "You look like\nyou could use\na little help";
                        // Enables Ok and Cancel as the answer to the help question and disables
                        // Next, so the second press has to be one of them.
                        _OkButton.setDisabled(false);
                        _CancelButton.setDisabled(false);
                        _NextButton.setDisabled(true);
                        break;

                    case 3 :
                        _TextItem.guiText.text = "Seems like you\nalready\nhad some on you";
                        HandAnimation1.GetComponent<MenuItemExitAnim>().beginAnimationWithCallBack(null);
                        break;

                    case 4 :
                        _TextItem.guiText.text = "You get a\ngift and some\ncoins every hour";
                        HandAnimation1.GetComponent<MenuItemExitAnim>().beginAnimationWithCallBack(null);
                        HandAnimation2.GetComponent<MenuItemEntryAnim>().beginAnimationWithCallBack(null);
                        break;

                    case 5 :
                        _TextItem.guiText.text = "This alarm rings\nwhen you get\na gift";
                        break;

                    case 6 :
                        // GUITutorial2 writes this key on its first run. Without the key, the
                        // player is asked to try collecting a gift first.
                        if(!PlayerPrefs.HasKey("CollectedFirstGift"))
                        {
                            _TextItem.guiText.text = "Go ahead\ntry it out now";
                        }
                        else
                        {
                            _screenManager.LoadScreen("GUITutorial2");
                        }
                        break;

                    case 7 :
                        // Step 7 is reached only after the "try it out" prompt, because the other
                        // branch of step 6 has already left the screen.
                        _screenManager.LoadScreen("GuiEmpty");
                        break;

                    default :
                        break;
                }
            }
            else if (item.name == "OkButton")
            {
                // Ok acts only at step 2, as a yes to the help question, and re-enables Next for
                // the rest of the walkthrough.
                switch(miIndex)
                {
                    case 2 :
                        _TextItem.guiText.text = "This shows the\ncoins you have\ncollected so far";
                        _OkButton.setDisabled(true);
                        _CancelButton.setDisabled(true);
                        _NextButton.setDisabled(false);
                        HandAnimation1.GetComponent<MenuItemEntryAnim>().beginAnimationWithCallBack(null);
                        break;
                }
            }
            else if (item.name == "NoButton")
            {
                // Declining at any step ends the tutorial the same way as Skip, storing "Tutorial"
                // before leaving for the main menu.
                switch(miIndex)
                {
                    case 2 :
                        PlayerPrefs.SetInt("Tutorial" , 1);
                        _screenManager.LoadScreen("GuiMainMenu");
                        break;

                    default :
                        PlayerPrefs.SetInt("Tutorial" , 1);
                        _screenManager.LoadScreen("GuiMainMenu");
                        break;
                }
            }
            else if (item.name == "SkipButton")
            {
                PlayerPrefs.SetInt("Tutorial" , 1);
                _screenManager.LoadScreen("GuiMainMenu");
            }
        }
    }

    public override void OnBackButton( string pString )
    {
        if(meState == eGUI_ITEMS_MANAGER_STATE.Settled && _screenManager != null)
        {
            PlayerPrefs.SetInt("Tutorial" , 1);
            _screenManager.LoadScreen("GuiMainMenu");
        }
    }
}
