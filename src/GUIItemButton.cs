using UnityEngine;

public class GUIItemButton : GUIItem
{
	/// <summary>
	/// A disabled button ignores taps.
	/// </summary>
	[HideInInspector]
	public bool mbDisabled = false;

	// Use this for initialization
	void Start()
	{
		// Marks this item as a button.
		meGUIItemType = eGUI_ITEM_TYPE.Button;
	}

	public void setDisabled(bool pDisabled)
	{
		mbDisabled = pDisabled;
	}
}
