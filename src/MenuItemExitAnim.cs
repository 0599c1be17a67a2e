using UnityEngine;

/// <summary>
/// Takes its item out: the item shrinks to nothing and is hidden. An item already hidden has
/// nothing to play, so it calls back at once.
/// </summary>
public class MenuItemExitAnim : MenuItemAnim
{
	protected override void Begin()
	{
		Stop(GetComponent<MenuItemEntryAnim>());
		if(!gameObject.activeSelf)
			Finish();
	}

	protected override float ScaleAt(float pProgress)
	{
		return 1 - pProgress;
	}

	protected override void Finish()
	{
		gameObject.SetActive(false);
		base.Finish();
	}
}
