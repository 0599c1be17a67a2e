using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Base of every screen. The screen is Settled once none of its items is still entering. While it
/// is the current screen ScreenManager hands it every tap and the back key, and the screen decides
/// in which states it answers. When left, it waits for its items' exit animations, then goes.
/// </summary>
public class GUIItemsManager : MonoBehaviour
{
	/// <summary>
	/// Lets screens write GUIItemsManager.eGUI_ITEMS_MANAGER_STATE.Settled for the global enum's value.
	/// </summary>
	public static class eGUI_ITEMS_MANAGER_STATE
	{
		public const global::eGUI_ITEMS_MANAGER_STATE Settled	= global::eGUI_ITEMS_MANAGER_STATE.Settled;
		public const global::eGUI_ITEMS_MANAGER_STATE Exiting	= global::eGUI_ITEMS_MANAGER_STATE.Exiting;
	}

	[HideInInspector]
	public global::eGUI_ITEMS_MANAGER_STATE meState = global::eGUI_ITEMS_MANAGER_STATE.Enter;
	[HideInInspector]
	public ScreenManager _screenManager;

	private bool mbButtonsEnabled = true;

	/// <summary>
	/// Screens call this in Start: their shown items learn which screen they belong to. Update
	/// settles the screen once its items have entered.
	/// </summary>
	protected void Init()
	{
		foreach(GUIItem tItem in GetItems<GUIItem>())
			tItem._guiItemsManager = this;
	}

	/// <summary>
	/// Names a tab button of the screen. Nothing in the game treats tab buttons apart from other
	/// buttons, so nothing is kept.
	/// </summary>
	protected void setAsTabButton(string pName)
	{
	}

	protected void EnableAllButtons()
	{
		mbButtonsEnabled = true;
	}

	public void DisableAllButtons()
	{
		mbButtonsEnabled = false;
	}

	public virtual void OnSelectedEvent(GUIItem item)
	{
	}

	public virtual void OnBackButton(string pString)
	{
	}

	public virtual void OnEntryAnimationCompleted()
	{
	}

	public virtual void OnExitAnimationCompleted()
	{
	}

	/// <summary>
	/// The enabled button under the given screen point, or null.
	/// </summary>
	public GUIItemButton GetButtonAt(Vector3 pScreenPosition)
	{
		if(mbButtonsEnabled)
		{
			foreach(GUIItemButton tButton in GetItems<GUIItemButton>())
			{
				if(!tButton.mbDisabled && tButton.GetComponent<GUITexture>().HitTest(pScreenPosition))
					return tButton;
			}
		}
		return null;
	}

	public void BeginExit()
	{
		meState = global::eGUI_ITEMS_MANAGER_STATE.Exiting;
		foreach(GUIItem tItem in GetItems<GUIItem>())
			tItem.mbExiting = true;
	}

	protected void Update()
	{
		if(meState == global::eGUI_ITEMS_MANAGER_STATE.Enter && !GetItems<MenuItemEntryAnim>().Exists(tAnim => tAnim.mbAnimating))
		{
			meState = global::eGUI_ITEMS_MANAGER_STATE.Settled;
			OnEntryAnimationCompleted();
		}
		else if(meState == global::eGUI_ITEMS_MANAGER_STATE.Exiting && !GetItems<MenuItemExitAnim>().Exists(tAnim => tAnim.mbAnimating))
		{
			meState = global::eGUI_ITEMS_MANAGER_STATE.ExitComplete;
			OnExitAnimationCompleted();
			// A screen closed by closeScreenManager stays current until the scene changes.
			if(_screenManager.mcurGUIItemsManager != this)
				Destroy(gameObject);
		}
	}

	/// <summary>
	/// The components of type T on the screen's shown items.
	/// </summary>
	private List<T> GetItems<T>() where T : Component
	{
		List<T> tList = new List<T>();
		AddItems(transform, tList);
		return tList;
	}

	private void AddItems<T>(Transform pParent, List<T> pList) where T : Component
	{
		foreach(Transform tChild in pParent)
		{
			if(tChild.gameObject.activeSelf)
			{
				T tComponent = tChild.GetComponent<T>();
				if(tComponent != null)
					pList.Add(tComponent);
				AddItems(tChild, pList);
			}
		}
	}
}
