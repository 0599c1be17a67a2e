/*
 * Base GUI item storing its manager, item type and exiting flag.
 */
using UnityEngine;

public class GUIItem : MonoBehaviour
{
    [HideInInspector]
    public GUIItemsManager _guiItemsManager;
    protected eGUI_ITEM_TYPE meGUIItemType;
    [HideInInspector]
    public bool mbExiting=false;
}
