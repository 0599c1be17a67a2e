using UnityEngine;

/// <summary>
/// Brings its item in: the item is shown and grows from nothing to its own scale.
/// </summary>
public class MenuItemEntryAnim : MenuItemAnim
{
	protected override void Begin()
	{
		Stop(GetComponent<MenuItemExitAnim>());
		transform.localScale = Vector3.zero;
		gameObject.SetActive(true);
	}

	protected override float ScaleAt(float pProgress)
	{
		return pProgress;
	}
}
