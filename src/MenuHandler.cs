/*
 * Drives the scene that holds the main menu and level selection. It switches between the two pages
 * and resets the camera. In Update it routes each tap, through tag raycasts, to the store, the
 * gift timer, outside links and the social-network actions. It also passes social login and logout
 * requests through and reports their replies to a GUI callback. While a request runs, a loading
 * overlay is instantiated, and as long as it exists isLoadedFb is false and every tap except the
 * cancel button is ignored. SetGift keeps a total per gift type in PlayerPrefs and sends one-time
 * achievements.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class MenuHandler : MonoBehaviour 
{
	/// <summary>
	/// Type of the GUI callback passed to FB_LogIn and FB_LogOut. CallBack invokes it with true for
	/// every reply it handles, except a LOGIN reply of "LoginSuccess", which returns before
	/// reaching it.
	/// </summary>
	public delegate void CallBackReceiver(bool bVal);
	/// <summary>
	/// Receives a pair of 0/1 flags from SetUnlockVisibility, one for each page, derived from the
	/// page number.
	/// </summary>
	public delegate void ReciverLevelSelection(int On1 , int On2);

	/// <summary>
	/// Filled from the "levelCompletedCount" key in afterFBLogin and compared with miFbLevel to
	/// decide whether a score upload is sent.
	/// </summary>
	private int levelCompletedWithScore ;

	public static MenuHandler _instance;

	public GameObject _LoadngScreen;
	public GameObject _ButtonHandler;
	public GameObject _Menu;
	public GameObject _LevelSelection;
	public GameObject _PagerMove;
	public GameObject _SantaDeer;

	public GameObject _like1Ktext;
	
	public ScreenManager _screenMag;
	
	public WaitForBonus _WaitForBonus;
	public gift _treeGift;
	public title _title;
	
	public TextMesh _candyText;
	public GameObject _FbLoadngPrefabs;

	/// <summary>
	/// The current loading-overlay instance. While it is non-null, isLoadedFb returns false and
	/// Update blocks all taps except cancel.
	/// </summary>
	GameObject mgFbLoading;

	Camera mcMainCamera;
	/// <summary>
	/// Camera position that SetPage restores whenever a page is shown, unless
	/// CommonClass.dontChangeCamPos was set. The camera's position at scene load is not kept.
	/// </summary>
	private Vector3 mvInitCamPos;

	/// <summary>
	/// Records which page was visible when the store was opened, so that SetPageFromStoreHome can
	/// return to it.
	/// </summary>
	public bool isLastCosedPageIsMenu = false;
	
	/// <summary>
	/// GUI callback from the most recent FB_LogIn or FB_LogOut. A later call replaces it, so
	/// replies to any earlier request report to whichever callback was stored last.
	/// </summary>
	private MenuHandler.CallBackReceiver _MainMenuGuiCallBack;
	
	private int miFbLevel = 1;
	private RaycastHit hit;
	private float mfSantDeerCount = 35f;
	
	private SponsorPay.SponsorPayPlugin sponsorPayPlugin;		
	private SuperSonicHandlerImplementation mSupeSonicHandler;
	
	public CPagingIndicator _Indicator;
	
	/// <summary>
	/// True when the login was started with tIsAutoLogin. In that case CallBack skips the
	/// no-connection popups.
	/// </summary>
	private bool mbIsAutoLogin;
	/// <summary>
	/// Set through SetUnlockCallBack. It stays null until a callback is registered, and until then
	/// SetUnlockVisibility does nothing.
	/// </summary>
	private MenuHandler.ReciverLevelSelection CalBackLevelSelection;
	
	
	void Awake()
	{
		Application.targetFrameRate = 60;
		// Publishes this object as the static instance, which the tap handlers in Update also use
		// through _instance.SetPage.
		_instance = this;
	}
	
	// Use this for initialization
	void Start () 
	{
		mSupeSonicHandler = SuperSonicHandler.Instance;

		// A stored "firstlike" key means the one-time like reward was already granted, so its
		// label stays hidden.
		if (PlayerPrefs.HasKey("firstlike")) 
		{
			_like1Ktext.SetActive(false);			
		}
		ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Hide_Banner_Ads, "", null);
		SoundManager.Instance.PlayBGMusic("MenuBG");
		miFbLevel =1;
		mcMainCamera = Camera.main;
		mvInitCamPos = new Vector3(0,0,-10);

		// Show Menu, Hide LevelSelection
		SetPage(1, 0);
		
		// A value of 1 asks to open level selection directly. It is reset to 0 here so the request
		// applies only once.
		if(CommonClass._OpenGUIScreenMagInt == 1)
		{	
			// Show Levelselection, Hide Menu
			SetPage(0, 1);
			CommonClass._OpenGUIScreenMagInt=0;
			_screenMag.LoadScreen("GuiLevelSelection");
		}
		else
		{
			// If the key is absent, it is set to 0 and the tutorial is shown. A stored 0 shows the
			// tutorial again only when CommonClass._LevelSelectedButton is 1. Any other case
			// writes 1 and opens the main menu.
			if(PlayerPrefs.HasKey("Tutorial"))
			{
				if(PlayerPrefs.GetInt("Tutorial") == 0 && CommonClass._LevelSelectedButton == 1)
                {
                    _screenMag.LoadScreen("GUITutorial1");
                }
				else
				{
					PlayerPrefs.SetInt("Tutorial", 1);
					
					_screenMag.LoadScreen("GuiMainMenu");
				}
			}
			else
			{
				PlayerPrefs.SetInt("Tutorial", 0);
				_screenMag.LoadScreen("GUITutorial1");
			}
		}

		SetCandy(0);
	}
	
	
	public int CurrentCamPage()
	{
		return _Indicator.GetCurrentPage();	
	}	
	
	public bool CheckLevelUnlocked(int min, int max)
	{
		return _ButtonHandler.GetComponent<ButtonHandler>().CheckLevelUnlocked(min, max);
	}
	
	/// <summary>
	/// Each argument is a 0/1 flag: 1 shows that page and any other value hides it.
	/// CommonClass.dontChangeCamPos is a one-shot flag that the first page shown reads and clears.
	/// So with SetPage(1, 1), only the menu branch honours the flag and the level-selection branch
	/// still resets the camera.
	/// </summary>
	public void SetPage(int pMenu, int pLevelSel)
	{
		if(pMenu == 1)
		{
			
			_title.ResetAngleTile();
			
			_Menu.SetActive(true);
			
			if(!CommonClass.dontChangeCamPos)
				mcMainCamera.transform.position = mvInitCamPos;
			CommonClass.dontChangeCamPos =  false;
		}
		else
		{
			_Menu.SetActive(false);
		}
		
		if(pLevelSel == 1)
		{
			_LevelSelection.SetActive(true);
			_PagerMove.SetActive(true);
			
			if(!CommonClass.dontChangeCamPos)
				mcMainCamera.transform.position = mvInitCamPos;
			CommonClass.dontChangeCamPos =  false;
		}
		else
		{
			_LevelSelection.SetActive(false);
			_PagerMove.SetActive(false);
		}
	}

	
	/// <summary>
	/// Stores the callback and the auto-login flag, then sends a login request only if the social
	/// handler reports no session. When a session already exists, nothing is sent and the callback
	/// is not invoked from here.
	/// </summary>
	public void FB_LogIn(MenuHandler.CallBackReceiver MainMenuGuiCallBack,bool tIsAutoLogin)
	{
		_MainMenuGuiCallBack = MainMenuGuiCallBack;
		mbIsAutoLogin = tIsAutoLogin;
		//Send to facebook for login
		if(OnlineSocialHandler.Instance.GetIsLoggedIn() == false)
		{
			OnlineInterfaceHandler.Instance.SendRequest(eONLINE_REQ_TYPE.LOGIN, string.Empty, CallBack);
		}
	}

	/// <summary>
	/// Destroys any existing overlay before creating a new one, so overlays never stack. Input
	/// stays disabled until CallBack removes the overlay.
	/// </summary>
	public void LoadingScreen()
	{
		if (mgFbLoading != null)
			Destroy(mgFbLoading);

		mgFbLoading = Instantiate(_FbLoadngPrefabs) as GameObject;
		_screenMag.DisableInput();
	}


	/// <summary>
	/// A LOGIN reply of "LoginSuccess" only refreshes the overlay and returns early. A LOGIN reply
	/// with any other result reaches afterFBLogin in the else branch.
	/// </summary>
	public void CallBack(string strResult, eONLINE_REQ_TYPE eRequestType, IList<UserData> data = null)
	{
		if(eRequestType == eONLINE_REQ_TYPE.LOGIN && strResult == "LoginSuccess")
		{
			// When Login is success
			_screenMag.DisableInput();
			LoadingScreen();
			return;
		}

		// No-connection replies show a popup only for a login the user started. During auto-login
		// they fall through to the else branch like any other reply.
		if(eRequestType == eONLINE_REQ_TYPE.NO_INTERNET_CONNECTION && !mbIsAutoLogin)
		{
			_MainMenuGuiCallBack.Invoke(true);
			// When there is no connection
			if(strResult == "LoginNotConnected")
			{
				// Error trying to connect to facebook when the player is login.
				ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.ShowPopup , "Connection Failed_Could not connect to server");
			}
			else if(strResult == "LogOutNotConnected")
			{
				ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.ShowPopup , "Connection Failed_Could not connect to server");
			}					
		}
		else
		{
			// Every reply not handled above ends here. Only a LOGIN reply triggers the score
			// upload, and the GUI callback is invoked either way.
			if(eRequestType == eONLINE_REQ_TYPE.LOGIN)
				afterFBLogin();
			_MainMenuGuiCallBack.Invoke(true);
		}
		// Input is re-enabled only when an overlay exists to remove. A reply that arrives with no
		// overlay leaves the input state as it is.
		if (mgFbLoading != null)
		{
			Destroy(mgFbLoading);
			_screenMag.EnableInput();
		}

	}
	
	public bool isLoadedFb()
	{
		if(mgFbLoading == null)
			return true;
		return false;
	}

	/// <summary>
	/// Uploads the stored score for level 1, under the key "PSCLevelScore1" with the value of
	/// "levelScore1", once at least one level is completed. With a count of 0 nothing is sent. The
	/// upload's reply also comes back through CallBack.
	/// </summary>
	void afterFBLogin()
	{
		levelCompletedWithScore = PlayerPrefs.GetInt("levelCompletedCount");
		miFbLevel = 1;


		if (miFbLevel <= levelCompletedWithScore)
		{
			OnlineInterfaceHandler.Instance.SendRequest(eONLINE_REQ_TYPE.UPDATE_VALUE_TO_SERVER, PlayerPrefs.GetInt("levelScore" + miFbLevel).ToString(), CallBack, "PSCLevelScore" + miFbLevel);
		}
	}
	
	public void InviteCallBack()
	{
		// Counts invite clicks in PlayerPrefs with a cap of 15. Once the count reaches 15 it is no
		// longer written.
		int iInviteClickCount = PlayerPrefs.GetInt("inviteClickCount");
		
		if(iInviteClickCount < 15)
		{
			iInviteClickCount = iInviteClickCount + 1;
			PlayerPrefs.SetInt("inviteClickCount", iInviteClickCount);
		}
		
	}

	/// <summary>
	/// Unlike FB_LogIn, this always shows the overlay and sends the request. CallBack removes the
	/// overlay when the reply arrives.
	/// </summary>
	public void FB_LogOut(MenuHandler.CallBackReceiver MainMenuGuiCallBack)
	{
		_MainMenuGuiCallBack = MainMenuGuiCallBack;
		if(mgFbLoading !=null)
			Destroy(mgFbLoading);

		mgFbLoading = Instantiate(_FbLoadngPrefabs) as GameObject;
		_screenMag.DisableInput();

		OnlineInterfaceHandler.Instance.SendRequest(eONLINE_REQ_TYPE.LOGOUT, string.Empty, CallBack);
		
	}
	
	public void SetUnlockCallBack(MenuHandler.ReciverLevelSelection pCallBack)
	{
		CalBackLevelSelection = pCallBack;	
	}
	
	/// <summary>
	/// Translates a page index into the flag pair: page 0 gives (1, 0), page 1 gives (0, 1), and
	/// any other index gives (0, 0).
	/// </summary>
	public void SetUnlockVisibility(int PageNum)
	{		
		if(CalBackLevelSelection != null)
		{
			if(PageNum == 0)
			{
				CalBackLevelSelection.Invoke(1,0);
			}
			else if(PageNum == 1)
			{
				CalBackLevelSelection.Invoke(0, 1);
			}
			else
			{
				CalBackLevelSelection.Invoke(0, 0);
			}
		}
	}
	
	public void Unlock20Levels()
	{
		_ButtonHandler.GetComponent<ButtonHandler>().twentyLevelsUnlock();
	}
	
	public void Unlock40Levels()
	{
		_ButtonHandler.GetComponent<ButtonHandler>().fortyLevelsUnlock();
	}
	
	public void DestroyTableView()
	{
		_ButtonHandler.GetComponent<ButtonHandler>().DestroyTableView();
	}
	
	public void loadingScreenActive(bool state)
	{
		_LoadngScreen.SetActive(state);
	}
	
	/// <summary>
	/// Shows the loading screen first and starts the level through a coroutine. WaitForSeconds
	/// resumes on a later frame, so the loading screen can be drawn before afterClickedLevelIcon
	/// runs.
	/// </summary>
	public void GoToGamePlay()
	{
		_LoadngScreen.SetActive(true);
		StartCoroutine(DelayLoad(0.005f));
	}
	
	IEnumerator DelayLoad(float secToWait)
	{
		yield return new WaitForSeconds(secToWait);
		_ButtonHandler.GetComponent<ButtonHandler>().afterClickedLevelIcon();
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Taps are handled on mouse-button release. Each rayCasting call below casts a fresh ray
		// from the current pointer position.
		if(Input.GetMouseButtonUp(0))
		{						
			// bRetina is true when width/height is within 0.01 of 0.75. For example, 1536x2048
			// gives 0.75 and sets it, while 640x1136 gives about 0.563 and does not. It only
			// decides which of two links the first two icons open.
			bool bRetina = false;
			float fRatio =  0.75f;
			float  fScreenRatio =  (float)Screen.width/Screen.height;
			float fDiff = Mathf.Abs(fScreenRatio - fRatio);
			if(fDiff <= 0.01f)
			{
				bRetina = true;
			}	
			
			// Taps on the scene are ignored while any of these GUI screens is open or while the
			// loading overlay exists. The cancel check after this block sits outside this gate, so
			// it still works during a request.
			if(!_screenMag.mcurGUIItemsManager.gameObject.name.Contains("GUITutorial1") 
				&& !_screenMag.mcurGUIItemsManager.gameObject.name.Contains("GUITutorial2") 
				&& !_screenMag.mcurGUIItemsManager.gameObject.name.Contains("GUIDeliverySpeedUp")
				&& !_screenMag.mcurGUIItemsManager.gameObject.name.Contains("GuiAreusure")
				&& !_screenMag.mcurGUIItemsManager.gameObject.name.Contains("GuiFreeCoins")
				&& !_screenMag.mcurGUIItemsManager.gameObject.name.Contains("GUIUnlockPerLevel")
				&& !_screenMag.mcurGUIItemsManager.gameObject.name.Contains("GuiStore")
				&& isLoadedFb())
			{				
				if( rayCasting("store"))
				{
					SoundManager.Instance.PlaySFX("Click");
					if(_screenMag.mcurGUIItemsManager != null)
					{
						// Stores the name of the screen that was open at the time of the tap in
						// userdata.
						_screenMag.userdata = _screenMag.mcurGUIItemsManager.gameObject.name;
						// No store is loaded while the current screen is exiting or is already the
						// store, but the page bookkeeping below still runs.
						if(_screenMag.mcurGUIItemsManager.meState != eGUI_ITEMS_MANAGER_STATE.Exiting)
						{
							if(!(_screenMag.mcurGUIItemsManager.gameObject.name.Contains("GuiStore")))
							{	
								ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.GoogleAnalyticsEvent, "InApp_StoreLink_TopAddCoins" , null);
								_screenMag.LoadScreen("GuiStore");
							}
						}
						
						// Remembers which page was visible and then hides both.
						// SetPageFromStoreHome later restores the page from this flag.
						if(_Menu.activeSelf)
						{
							isLastCosedPageIsMenu = true;
						}
						else
						{
							isLastCosedPageIsMenu = false;
						}
						
						_instance.SetPage(0, 0);
					}
				}
				else if( rayCasting("alaram"))
				{
					SoundManager.Instance.PlaySFX("Click");
					if(_Menu.activeSelf)
					{	
	
						// When the bonus timer is stopped, the gift is ready and is generated at
						// once. While the timer runs, the speed-up screen opens instead.
						if(!_WaitForBonus.isTimerActive())
						{
							Debug.Log("Clicked Gift");
							ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.GoogleAnalyticsEvent, "Gift_Collect_HomePg_100" , null);
							_treeGift.GenerateGift();
						}
						else
						{
							_screenMag.LoadScreen("GUIDeliverySpeedUp");
						}
					
					}
					else if(_LevelSelection.activeSelf)
					{
						// On level selection, the same button returns to the menu.
						_instance.SetPage(1, 0);
						_screenMag.LoadScreen("GuiMainMenu");
					}
				}
				else if( rayCasting("icon1"))
				{
					// Each icon opens an outside store page, and the first two icons pick one of
					// two links by bRetina.
					if(bRetina)
					{
						Application.OpenURL("https://itunes.apple.com/us/app/pool-3d-hd/idPOOL_3D_HD_APP_ID?ls=1&mt=8");
					}
					else
					{
						Application.OpenURL("https://itunes.apple.com/us/app/pool-3d/idPOOL_3D_APP_ID?ls=1&mt=8");
					}
				}
				else if( rayCasting("icon2"))
				{
					if(bRetina)
					{
						Application.OpenURL("https://itunes.apple.com/us/app/pocket-bowling-3d-hd/idBOWLING_3D_HD_APP_ID?ls=1&mt=8");			
					}
					else
					{
						Application.OpenURL("https://itunes.apple.com/us/app/pocket-bowling-3d/idBOWLING_3D_APP_ID?ls=1&mt=8");			
					}
				}
				else if( rayCasting("icon3"))
				{
					Application.OpenURL("https://itunes.apple.com/us/app/basketball-3d/idBASKETBALL_3D_APP_ID?ls=1&mt=8");																			
				}
				else if( rayCasting("icon4"))
				{
					Application.OpenURL("https://itunes.apple.com/us/app/tennis-pro-3d/idTENNIS_PRO_3D_APP_ID?ls=1&mt=8");														
				}
				else if( rayCasting("FBfollowUs"))
				{
					ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.GoogleAnalyticsEvent, "Social_FbLike_SelectionPg" , null);
					
					// The 500-currency reward is granted only once, guarded by the "firstlike" key
					// that also hides the label in Start. The analytics event, click sound and
					// external request happen on every tap.
					if(!PlayerPrefs.HasKey("firstlike"))
					{
						PlayerPrefs.SetInt("firstlike",1);
						CurrencyHandler.Instance.AddCurrency(500);
						_instance.SetCurrencyCandies();
						_like1Ktext.SetActive(false);
						
					}
					SoundManager.Instance.PlaySFX("Click");
					ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Facebook ,null);
				}
			}
			if( rayCasting("FBloadCancle"))
			{
				// Checked on every release, even while the overlay blocks other taps. The reply
				// comes back through CallBack, which removes the overlay.
				OnlineInterfaceHandler.Instance.SendRequest(eONLINE_REQ_TYPE.CANCEL_REQUEST, string.Empty, CallBack);
			}
		}
	}
	
	/// <summary>
	/// Only ever sets the flag to true. Clearing it happens in the store tap handler and on the level
	/// page's ways into the store and free coins.
	/// </summary>
	public void SetisLastCosedPageIsMenu(bool isFromMenu)
	{
		if(isFromMenu)
		{
			isLastCosedPageIsMenu = isFromMenu;
		}
	}
	
	public void SetPageFromStoreHome()
	{
		// Restores the page that the store tap handler hid: the menu when isLastCosedPageIsMenu is
		// set, otherwise level selection.
		if(isLastCosedPageIsMenu)
		{
			SetPage(1, 0);
		}
		else
		{
			SetPage(0, 1);
		}
	}
	
	public void SetCandy(int pCandy)
	{
		// Adds pCandy only if a currency handler exists, and does not refresh the label. A pCandy
		// of 0, as passed in Start, leaves the total unchanged.
		if(CurrencyHandler.Instance != null)
		{
			CurrencyHandler.Instance.AddCurrency(pCandy);
		}			
	}
	
	public void SetCurrencyCandies()
	{
		// Copies the current currency total into the label.
		_candyText.text = ""+ CurrencyHandler.Instance.Currency;
	}	
		
	
	private bool rayCasting(string tagName)
	{
		// Casts from the camera through the pointer for at most 100 units and compares the first
		// collider's tag. A miss or any other tag returns false. The hit is stored in the shared
		// hit field.
		rayDown = mcMainCamera.ScreenPointToRay(Input.mousePosition);
		if(Physics.Raycast(rayDown, out hit, 100))
		{
			if(hit.collider.tag == tagName)
			{	
				return true;
			}
		}
		return false;
	}
		

	/// <summary>
	/// Shared by every rayCasting call and overwritten each time.
	/// </summary>
	Ray rayDown = new Ray(Vector3.zero, Vector3.zero);


	/// <summary>
	/// Adds to a running total per gift type, kept in PlayerPrefs. Each achievement is sent only
	/// once, guarded by its own "Ach" key, when the total first reaches the threshold. For example,
	/// the 10th teddy sends "13".
	/// </summary>
	public void SetGift(int pGift, string ptype)
	{
		int iGiftCount = PlayerPrefs.GetInt(ptype); 
		iGiftCount += pGift;
		PlayerPrefs.SetInt(ptype, iGiftCount);

		// Both events are sent on every call, whether or not an achievement is due.
		ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Send_Flurry,"GiftCollection" + ptype);
		ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.GoogleAnalyticsEvent, "GiftCollected_" + ptype, null);

		if(ptype == "TEDDY")
		{
			if(!PlayerPrefs.HasKey("Ach13"))
			{
				if(iGiftCount >= 10)
				{
					// Send Teddy Achievement
					ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Send_Achievement , "13");					
					PlayerPrefs.SetInt("Ach13", 1);
				}
			}
		}
		else if(ptype == "TRAIN")
		{
			if(!PlayerPrefs.HasKey("Ach11"))
			{
				if(iGiftCount >= 10)
				{
					// Send Train Achievement
					ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Send_Achievement , "11");
					PlayerPrefs.SetInt("Ach11", 1);
				}
			}
		}
		else if(ptype == "SANTA HAT")
		{
			if(!PlayerPrefs.HasKey("Ach20"))
			{
				if(iGiftCount >= 10)
				{
					// Send Santa Hat Achievement
					ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Send_Achievement , "20");
					PlayerPrefs.SetInt("Ach20", 1);
				}
			}
		}
		else if(ptype == "CHOCOLATE")
		{
			if(!PlayerPrefs.HasKey("Ach12"))
			{
				if(iGiftCount >= 15)
				{
					// Send Giving 15 Chocolates Achievement
					ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Send_Achievement , "12");
					PlayerPrefs.SetInt("Ach12", 1);
				}
			}
		}
		else if(ptype == "SMARTPHONE")
		{
			if(!PlayerPrefs.HasKey("Ach14"))
			{
				if(iGiftCount >= 10)
				{
					// Send Smartphone Achievement
					ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Send_Achievement , "14");
					PlayerPrefs.SetInt("Ach14", 1);
				}
			}
		}
		else if(ptype == "BASKETBALL")
		{
			if(!PlayerPrefs.HasKey("Ach15"))
			{
				if(iGiftCount >= 10)
				{
					// Send Basketball Achievement
					ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Send_Achievement , "15");
					PlayerPrefs.SetInt("Ach15", 1);
				}
			}
		}
		else if(ptype == "RUGBY")
		{
			if(!PlayerPrefs.HasKey("Ach16"))
			{
				if(iGiftCount >= 10)
				{
					// Send Rugby Achievement
					ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Send_Achievement , "16");
					PlayerPrefs.SetInt("Ach16", 1);
				}
			}			
		}		
		else if(ptype == "SKATE BOARD")
		{
			if(!PlayerPrefs.HasKey("Ach17"))
			{
				if(iGiftCount >= 20)
				{
					// Send Skateboard Achievement
					ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Send_Achievement , "17");
					PlayerPrefs.SetInt("Ach17", 1);
				}
			}
		}
		else if(ptype == "TRICYCLE")
		{
			if(!PlayerPrefs.HasKey("Ach18"))
			{
				if(iGiftCount >= 30)
				{
					// Send Tricycle Achievement
					ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Send_Achievement , "18");
					PlayerPrefs.SetInt("Ach18", 1);
				}
			}			
		}
		else if(ptype == "ACTIONFIGURES")
		{
			if(!PlayerPrefs.HasKey("Ach19"))
			{
				if(iGiftCount >= 20)
				{
					// Send Action Figure Achievement
					ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Send_Achievement , "19");
					PlayerPrefs.SetInt("Ach19", 1);
				}
			}			
		}
		else if(ptype == "ICE CREAMS")
		{
			if(!PlayerPrefs.HasKey("Ach21"))
			{
				if(iGiftCount >= 20)
				{
					// Send Ice Creams Achievement
					ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Send_Achievement , "21");
					PlayerPrefs.SetInt("Ach21", 1);
				}
			}			
		}	
	}
}
