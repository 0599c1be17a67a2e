using UnityEngine;

public class GUIItemText : GUIItem
{
	
	// Use this for initialization
	void Start ()
    {
        // Marks this item as text.
        meGUIItemType = eGUI_ITEM_TYPE.Text;
	}
}
