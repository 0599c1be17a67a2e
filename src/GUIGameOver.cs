/*
 * Shows an end-of-game message over three Next presses and then opens the "GUIGameGompletes"
 * screen. Back opens that screen at once, once the state is Settled.
 */
using UnityEngine;

public class GUIGameOver : GUIItemsManager
{
	public GUIItemButton _OkButton;
	public GUIItemButton _CancelButton;
	public GUIItemButton _NextButton;

	public GUIItemText  _TextItem;

    /// <summary>
    /// Counts selections, and the third one leaves the screen. Ok and Cancel stay disabled, so Next
    /// is the button that advances it.
    /// </summary>
    private int miIndex;
	
    void Start()
    {
        _TextItem.guiText.text = "Yay !!! You\n have completed\nthe game";

        _NextButton.setDisabled(false);
        _OkButton.setDisabled(true);
        _CancelButton.setDisabled(true);
		Init();
	}

	public override void OnSelectedEvent(GUIItem item)
    {
        if (meState != eGUI_ITEMS_MANAGER_STATE.Exiting)
        {
            // Incremented before the name check, so any other selected item also uses up a step.
            miIndex++;
            if (item.name == "NextButton")
            {
                switch(miIndex)
                {
                    case 1 :
                        _TextItem.guiText.text = "But don't worry\nThere is more\nComing soon";
                        break;

                    case 2 :
                        _TextItem.guiText.text = "Stay tuned\nfor more updates";
                        break;

                    case 3 :
                        _screenManager.LoadScreen("GUIGameGompletes");
                        break;
                }
            }
        }
    }

    public override void OnBackButton( string pString )
    {
        if(meState == eGUI_ITEMS_MANAGER_STATE.Settled && _screenManager != null)
        {
            _screenManager.LoadScreen("GUIGameGompletes");
        }
    }

}
