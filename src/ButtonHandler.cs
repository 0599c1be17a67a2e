/*
 * Builds the level-selection grid and turns taps into screen changes. Start instantiates forty
 * Icon objects with ids 1 to 40, parents them here and then hides the parent object. Update
 * watches mouse press and release through rayCasting, which casts again on every call and leaves
 * the hit in mgSelectedIcon. A tap on an icon opens the rank screen or the per-level unlock
 * screen. Taps on the two pack buttons open a confirmation or the store, depending on the balance.
 * UnlockLevels and the two pack methods write unlock status to PlayerPrefs and refresh the
 * matching icons.
 */
using UnityEngine;

public class ButtonHandler : MonoBehaviour {
	
	public 	GameObject 	_ButtonInstance;
	public 	ScreenManager _screenMag;
	
	private GameObject mgSelectedIcon;
	private GameObject mdMouseDownObject;
	private int miTotalButton = 0;
	private Vector3 mvPos;
	private Vector3 mvButtonInitPos;
	private int miCurrent = 0;
	private Camera mcMainCamera;
	private Ray rayDown = new Ray(Vector3.zero,Vector3.zero);
	private RaycastHit hit;
	/// <summary>
	/// Holds the Icon objects at slot id minus one, filled in Start. CheckLevelUnlocked reads them
	/// by that index.
	/// </summary>
	private GameObject[] mgIcons = new GameObject[40];
	public GameObject _TableView;
	private GameObject mTableview = null;
	private GameObject IconSelected;
	// Use this for initialization
	void Start () 
	{
		Application.targetFrameRate = 60;
		mcMainCamera = Camera.main;
		
		miTotalButton = 40;
		mvButtonInitPos = new Vector3(-2,2,0);
		mvPos = mvButtonInitPos;
		int iRow = 0;
		// Each block of 20 is four rows of five, one unit apart. A row drops by 1 at i%10==5 and
		// by 1.5 at i%10==0. For example, i=5 goes to (-2,1), i=10 to (-2,-0.5), and i=20 starts
		// the second block at (5,2).
		for (int i = 0; i < miTotalButton; i++) 
		{
			if(i != 0)
			{
				if(i % 20 == 0)
				{
					iRow++; 
					mvPos = mvButtonInitPos;
					mvPos.x = mvPos.x + 7.0f * iRow ;
				}
				
				else if((i % 5 == 0))
				{
					mvPos.x = mvPos.x + (-4);
					if((i%10 == 0))
					{
						mvPos.y = mvPos.y +(-1.5f);
					}
					else
					{
						mvPos.y = mvPos.y +(-1);
					}
				}
				else
				{
					mvPos.x = mvPos.x + 1;
				}
			}
			GameObject gObj = Instantiate(_ButtonInstance, mvPos, transform.rotation) as GameObject;
			// SetId runs in the same frame as Instantiate, before the icon's Start uses its id to
			// load status.
			gObj.GetComponent<Icon>().SetId(i+1);
			gObj.name = "Icon" + (i+1) ;
			gObj.transform.parent = transform;
			mgIcons[i] = gObj;
		}
		
		transform.parent.gameObject.SetActive(false);
	}
	
	public bool CheckLevelUnlocked(int min , int max)
	{
		// Ids are 1-based, so min 1 and max 20 scan slots 0 to 19. Returns true at the first
		// locked icon, and false only when all of them are open.
		for (int i = min -1 ; i < max; i++)
		{
			if(!mgIcons[i].GetComponent<Icon>().isIconActive())
			{
				return true;
			}
		}
		return false;
	}
	
	
	public void UnlockLevels(int tFrom , int tTo)
	{
		
		for (int i = tFrom; i < tTo+1; i++)
		{
			PlayerPrefs.SetInt("levelStatus"+i,(int)eLevelStatus.UNLOCKED);
		}

		// Only icons with ids from tFrom to tTo reload from the prefs just written, so their lock
		// and stars change at once.
		foreach (Transform child in transform)
		{
			  if(child.GetComponent<Icon>().GetId() >= tFrom && child.GetComponent<Icon>().GetId() <= tTo )
			  {
				  child.GetComponent<Icon>().refreshIcon();
			  }
		}
	}

	void Update () 
	{	
		// Taps are ignored while any of these four overlay screens is the current one.
		if(!_screenMag.mcurGUIItemsManager.gameObject.name.Contains("GuiAreusure") &&
			!_screenMag.mcurGUIItemsManager.gameObject.name.Contains("GuiStore") &&
			!_screenMag.mcurGUIItemsManager.gameObject.name.Contains("GUIUnlockPerLevel") &&
			!_screenMag.mcurGUIItemsManager.gameObject.name.Contains("GuiFreeCoins"))
		{
			if(Input.GetMouseButtonDown(0))
			{
				if(rayCasting("Icon"))
				{	
					mdMouseDownObject = mgSelectedIcon;
					if(mdMouseDownObject.tag == "Icon")
					{
						mdMouseDownObject.GetComponent<Icon>().textFromIcon().color = Color.gray;
					}
				}
			}	
			
			else if(Input.GetMouseButtonUp(0))
			{
				if(mdMouseDownObject != null && mdMouseDownObject.tag == "Icon")
				 mdMouseDownObject.GetComponent<Icon>().textFromIcon().color = Color.white;
				
				
				if(rayCasting("Icon"))
				{
					// A click counts only when the press and the release hit the same icon.
					if(mgSelectedIcon != null && mdMouseDownObject == mgSelectedIcon)
					{
						if(mgSelectedIcon.GetComponent<Icon>())
						{
							Icon scIcon = mgSelectedIcon.GetComponent<Icon>();
								
							if(scIcon.isIconActive())
							{
								SoundManager.Instance.PlaySFX("Click");
								CommonClass._LevelSelectedButton = scIcon.GetId();
								_screenMag.LoadScreen("GuiCurrentRank");
								MenuHandler._instance.SetPage(0,0);
							}
							else
							{
								_screenMag.userdata = "GuiLevelSelection";  
								_screenMag.LoadScreen("GUIUnlockPerLevel");
								CommonClass._LevelSelectedButton = scIcon.GetId();
							}
						}
					}
				}
				
				// Each rayCasting call casts again and replaces mgSelectedIcon, so these checks do
				// not depend on the icon test above.
				if(rayCasting("Ul20"))
				{
					int currencyCost = CurrencyHandler.Instance.Currency;
					
					// At 4500 or more, the confirmation screen opens, and twentyLevelUnlock tells
					// it which pack was chosen. Below that, the store opens with userdata naming
					// this screen.
					if(currencyCost >= 4500)
					{
						CommonClass.twentyLevelUnlock = true;
						_screenMag.LoadScreen("GuiAreusure");
					}
					else
					{
						MenuHandler._instance.isLastCosedPageIsMenu = false;
						_screenMag.userdata = "GuiLevelSelection";
						_screenMag.LoadScreen("GuiStore");
						CommonClass.dontChangeCamPos = true;
					}
				}
				else if(rayCasting("Ul40"))
				{
					int currencyCost = CurrencyHandler.Instance.Currency;
					
					if(currencyCost >= 9000)
					{
						CommonClass.twentyLevelUnlock = false;
						_screenMag.LoadScreen("GuiAreusure");
					}
					else
					{
						MenuHandler._instance.isLastCosedPageIsMenu = false;
						_screenMag.userdata = "GuiLevelSelection";
						_screenMag.LoadScreen("GuiStore");
						CommonClass.dontChangeCamPos = true;
					}
				}
				// The press ends here, so a later press that misses every icon is not taken for it.
				mdMouseDownObject = null;
			}
		}
	}
	
	
	public void UnlockSelectedLevel()
	{	
		if(IconSelected != null)
		{
			IconSelected.GetComponent<Icon>().UnlockThisLevel();
		}
	}
	
	public void twentyLevelsUnlock()
	{
		ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.GoogleAnalyticsEvent, "Unlock_LevelPack_Level 1-20", null);
		PlayerPrefs.SetInt("unlock20Levels",1);
		UnlockLevels(1,20);
		
		// Deducts without checking the balance here. Update opens the confirmation only when
		// Currency is at least 4500 (9000 for the second pack).
		CurrencyHandler.Instance.DeductCurrency(4500);
		MenuHandler._instance.SetCurrencyCandies();
	}
	
	public void fortyLevelsUnlock()
	{
		ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.GoogleAnalyticsEvent, "Unlock_LevelPack_Level 21-40", null);
		PlayerPrefs.SetInt("unlock40Levels",1);
		UnlockLevels(21,40);
		
		CurrencyHandler.Instance.DeductCurrency(9000);
		MenuHandler._instance.SetCurrencyCandies();
	}
	
	
	public void afterClickedLevelIcon()
	{
		Application.LoadLevel("GamePlay");
	}
	
	void CameraMovement()
	{
		
	}
	
	private bool rayCasting(string tagName)
	{
		rayDown = mcMainCamera.ScreenPointToRay(Input.mousePosition );
		// Only the first collider within 100 units counts. If that collider has another tag, this
		// returns false and clears mgSelectedIcon.
		if( Physics.Raycast(rayDown,out hit, 100f) && hit.collider.tag == tagName )
		{
			mgSelectedIcon = hit.collider.gameObject;
			if(hit.collider.tag == "Icon")
			{
				// IconSelected keeps the last icon hit even after later misses, and
				// UnlockSelectedLevel acts on it.
				IconSelected = hit.collider.gameObject;
			}
			return true;
		}
		mgSelectedIcon = null;
		return false;
	}
	
	
	public void DestroyTableView()
	{
		if(mTableview != null)
		{
			Destroy(mTableview);
			mTableview = null;
		}
	}
}
