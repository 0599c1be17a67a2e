using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Base of every screen. Init takes the screen's active items and plays their entry animations;
/// the screen is Settled once none is still entering. ScreenManager hands it taps while it is the
/// current screen, and on leaving it plays the items' exit animations, then the screen is
/// destroyed.
/// </summary>
public class GUIItemsManager : MonoBehaviour
{
	/// <summary>
	/// Lets screens write GUIItemsManager.eGUI_ITEMS_MANAGER_STATE.Settled; the values are those of
	/// the global enum that meState holds.
	/// </summary>
	public static class eGUI_ITEMS_MANAGER_STATE
	{
		public const global::eGUI_ITEMS_MANAGER_STATE Enter		= global::eGUI_ITEMS_MANAGER_STATE.Enter;
		public const global::eGUI_ITEMS_MANAGER_STATE Settled		= global::eGUI_ITEMS_MANAGER_STATE.Settled;
		public const global::eGUI_ITEMS_MANAGER_STATE Exiting		= global::eGUI_ITEMS_MANAGER_STATE.Exiting;
		public const global::eGUI_ITEMS_MANAGER_STATE ExitComplete	= global::eGUI_ITEMS_MANAGER_STATE.ExitComplete;
	}

	[HideInInspector]
	public global::eGUI_ITEMS_MANAGER_STATE meState = global::eGUI_ITEMS_MANAGER_STATE.Enter;
	[HideInInspector]
	public ScreenManager _screenManager;

	private bool mbInitDone = false;
	private bool mbButtonsEnabled = true;

	/// <summary>
	/// Items that a screen already animates before Init keep their own animation.
	/// </summary>
	protected void Init()
	{
		foreach(Transform tChild in GetItems(true))
		{
			GUIItem tItem = tChild.GetComponent<GUIItem>();
			if(tItem != null)
			{
				tItem._guiItemsManager = this;
				MenuItemEntryAnim tEntry = tChild.GetComponent<MenuItemEntryAnim>();
				MenuItemExitAnim tExit = tChild.GetComponent<MenuItemExitAnim>();
				if(tEntry != null && !tEntry.mbAnimating && (tExit == null || !tExit.mbAnimating))
				{
					tEntry.beginAnimationWithCallBack(null);
				}
			}
		}
		mbInitDone = true;
	}

	/// <summary>
	/// A tab button is answered as soon as the screen has entered, before it is Settled.
	/// </summary>
	protected void setAsTabButton(string pName)
	{
		foreach(Transform tChild in GetItems(false))
		{
			GUIItemButton tButton = tChild.GetComponent<GUIItemButton>();
			if(tButton != null && tChild.name == pName)
			{
				tButton.mbTabButton = true;
			}
		}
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
	/// The enabled button under the given screen point that this screen would answer now, or null.
	/// </summary>
	public GUIItemButton GetButtonAt(Vector3 pScreenPosition)
	{
		if(!mbButtonsEnabled)
			return null;
		foreach(Transform tChild in GetItems(true))
		{
			GUIItemButton tButton = tChild.GetComponent<GUIItemButton>();
			if(tButton != null && !tButton.mbDisabled
				&& (meState == global::eGUI_ITEMS_MANAGER_STATE.Settled || (tButton.mbTabButton && meState == global::eGUI_ITEMS_MANAGER_STATE.Enter && mbInitDone)))
			{
				GUIElement tElement = tChild.GetComponent<GUITexture>();
				if(tElement == null)
					tElement = tChild.GetComponent<GUIText>();
				if(tElement != null && tElement.HitTest(pScreenPosition))
					return tButton;
			}
		}
		return null;
	}

	/// <summary>
	/// Called by ScreenManager when this screen is left. A screen that never started goes at once.
	/// </summary>
	public void BeginExit()
	{
		meState = global::eGUI_ITEMS_MANAGER_STATE.Exiting;
		if(!mbInitDone)
		{
			gameObject.SetActive(false);
			Destroy(gameObject);
			return;
		}
		foreach(Transform tChild in GetItems(true))
		{
			GUIItem tItem = tChild.GetComponent<GUIItem>();
			if(tItem != null)
			{
				tItem.mbExiting = true;
				MenuItemExitAnim tExit = tChild.GetComponent<MenuItemExitAnim>();
				if(tExit != null)
					tExit.beginAnimationWithCallBack(null);
			}
		}
	}

	protected void Update()
	{
		if(meState == global::eGUI_ITEMS_MANAGER_STATE.Enter && mbInitDone && !IsAnimating(true))
		{
			meState = global::eGUI_ITEMS_MANAGER_STATE.Settled;
			OnEntryAnimationCompleted();
		}
		else if(meState == global::eGUI_ITEMS_MANAGER_STATE.Exiting && !IsAnimating(false))
		{
			meState = global::eGUI_ITEMS_MANAGER_STATE.ExitComplete;
			OnExitAnimationCompleted();
			// A screen closed by closeScreenManager stays current until the scene changes.
			if(_screenManager == null || _screenManager.mcurGUIItemsManager != this)
			{
				gameObject.SetActive(false);
				Destroy(gameObject);
			}
		}
	}

	private bool IsAnimating(bool pEntry)
	{
		foreach(Transform tChild in GetItems(true))
		{
			if(pEntry)
			{
				MenuItemEntryAnim tEntry = tChild.GetComponent<MenuItemEntryAnim>();
				if(tEntry != null && tEntry.mbAnimating)
					return true;
			}
			else
			{
				MenuItemExitAnim tExit = tChild.GetComponent<MenuItemExitAnim>();
				if(tExit != null && tExit.mbAnimating)
					return true;
			}
		}
		return false;
	}

	private List<Transform> GetItems(bool pActiveOnly)
	{
		List<Transform> tList = new List<Transform>();
		AddChildren(transform, tList, pActiveOnly);
		return tList;
	}

	private void AddChildren(Transform pParent, List<Transform> pList, bool pActiveOnly)
	{
		foreach(Transform tChild in pParent)
		{
			if(!pActiveOnly || tChild.gameObject.activeSelf)
			{
				pList.Add(tChild);
				AddChildren(tChild, pList, pActiveOnly);
			}
		}
	}
}
