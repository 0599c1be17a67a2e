using UnityEngine;

public class GUIItemImage : GUIItem
{
    // Use this for initialization
    void Start()
    {
        // Marks this item as an image.
        meGUIItemType = eGUI_ITEM_TYPE.Image;
    }
}
