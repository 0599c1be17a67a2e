using UnityEngine;

/// <summary>
/// Loads screens by name from _Screens (each prefab is named after its screen) and passes taps and
/// the back key to the current one. The new screen is current at once; the old one exits and then
/// removes itself.
/// </summary>
public class ScreenManager : MonoBehaviour
{
	public GameObject[] _Screens = new GameObject[0];

	[HideInInspector]
	public GUIItemsManager mcurGUIItemsManager;
	/// <summary>
	/// Free for the screens: most set it to the name of the screen to come back to.
	/// </summary>
	[HideInInspector]
	public string userdata = string.Empty;

	private bool mbInputEnabled = true;
	private GUIItemButton mPressedButton;

	public void LoadScreen(string pScreenName)
	{
		for(int i = 0; i < _Screens.Length; i++)
		{
			if(_Screens[i].name == pScreenName)
			{
				if(mcurGUIItemsManager != null)
					mcurGUIItemsManager.BeginExit();

				GameObject tScreen = Instantiate(_Screens[i]) as GameObject;
				// Screens are told apart by their object's name, so the clone keeps the plain name.
				tScreen.name = pScreenName;
				mcurGUIItemsManager = tScreen.GetComponent<GUIItemsManager>();
				mcurGUIItemsManager._screenManager = this;
				return;
			}
		}
	}

	public void EnableInput()
	{
		mbInputEnabled = true;
	}

	public void DisableInput()
	{
		mbInputEnabled = false;
	}

	/// <summary>
	/// Ends input and lets the current screen exit before a scene change; the screen stays current
	/// until the scene goes.
	/// </summary>
	public void closeScreenManager()
	{
		DisableInput();
		mcurGUIItemsManager.BeginExit();
	}

	/// <summary>
	/// A tap is a press and a release on the same button of the current screen.
	/// </summary>
	void Update()
	{
		if(!mbInputEnabled)
		{
			mPressedButton = null;
			return;
		}
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			mcurGUIItemsManager.OnBackButton(string.Empty);
		}
		if(Input.GetMouseButtonDown(0))
		{
			mPressedButton = mcurGUIItemsManager.GetButtonAt(Input.mousePosition);
		}
		if(Input.GetMouseButtonUp(0))
		{
			GUIItemButton tButton = mcurGUIItemsManager.GetButtonAt(Input.mousePosition);
			if(tButton != null && tButton == mPressedButton)
			{
				mcurGUIItemsManager.OnSelectedEvent(tButton);
			}
			mPressedButton = null;
		}
	}
}
