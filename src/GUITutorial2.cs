/*
 * Continues the tutorial after a gift is collected. It records "CollectedFirstGift" and then asks
 * over Next steps whether to play a game. Ok or No at step 3 sets mbRequestDeclined, and the Next
 * at step 4 either starts level 1 or returns to the main menu. Skip and back mark "Tutorial" done
 * and go to the main menu.
 */
using UnityEngine;

public class GUITutorial2 : GUIItemsManager
{
	public GUIItemButton _OkButton;
	public GUIItemButton _CancelButton;
	public GUIItemButton _NextButton;
	public GUIItemText  _TextItem;

    private int miIndex;
    /// <summary>
    /// Set by the Ok or No answer at step 3 and read by the Next press at step 4.
    /// </summary>
    private bool mbRequestDeclined;
	
    void Start()
    {
        // The key is set on the first visit only, so later visits show the "already collected"
        // text instead.
        if(!PlayerPrefs.HasKey("CollectedFirstGift"))
        {
            _TextItem.guiText.text = "Great you have\njust collected your\nfirst gift";
            PlayerPrefs.SetInt("CollectedFirstGift" , 1); 
        }
        else
        {
            _TextItem.guiText.text = "Looks like you've\nalready collected\nyour first gift";
        }

        _OkButton.setDisabled(true);
        _CancelButton.setDisabled(true);

		Init();
	}

	public override void OnSelectedEvent(GUIItem item)
    {
        if (meState != eGUI_ITEMS_MANAGER_STATE.Exiting)
        {
            // Every press advances the step, so the first Next is step 1 and the yes/no answer has
            // to be the third press.
            miIndex++;

            if (item.name == "NextButton")
            {
                switch(miIndex)
                {
                    case 1 :
                        _TextItem.guiText.text = "And you've got\nsome coins as\nwell !!!";
                        break;

                    case 2 :
                        _TextItem.guiText.text = "How about we\nPlay a game";
                        _OkButton.setDisabled(false);
                        _CancelButton.setDisabled(false);
                        // Next is disabled here, so the third press has to be Ok or Cancel.
                        _NextButton.setDisabled(true);
                        break;

                    case 4 : 
                        if(!mbRequestDeclined)
                        {
                            // The selected level is set first, the menu screen manager is closed,
                            // and then the menu handler is asked for gameplay.
                            CommonClass._LevelSelectedButton = 1;
                            _screenManager.closeScreenManager();
                            MenuHandler._instance.GoToGamePlay();
                        }
                        else
                        {
                            _screenManager.LoadScreen("GuiMainMenu");
                        }
                        break;

                    default :
                        break;
                }
            }
            else if (item.name == "OkButton")
            {
                switch(miIndex)
                {
                    case 3 :
                        // A yes clears the flag and re-enables only Next, whose press at step 4
                        // then starts the game.
                        mbRequestDeclined = false;
                        _TextItem.guiText.text = "Thats great\nI'm so excited";
                        _OkButton.setDisabled(true);
                        _CancelButton.setDisabled(true);
                        _NextButton.setDisabled(false);
                        break;

                    default :
                        break;
                }
            }
            else if (item.name == "NoButton")
            {
                switch(miIndex)
                {
                    case 3 :
                        // A no sets the flag, so the step-4 Next goes back to the main menu
                        // instead of gameplay.
                        mbRequestDeclined = true;
                        _TextItem.guiText.text = "Alright I'll be\nwaiting there\nfor you";
                        _OkButton.setDisabled(true);
                        _CancelButton.setDisabled(true);
                        _NextButton.setDisabled(false);
                        break;

                    default :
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
