/*
 * Free-coins screen that offers two rewarded-video sources, a one-time login bonus and a one-time
 * like bonus, and keeps the coin total label in step with CurrencyHandler. Video 1 goes through
 * SponsorPayHandler: an offer request calls back into OfferAvailable, which either starts the
 * video (reported to VideoDisplayed, then claimed through ClaimCallBack) or reports failure. Video
 * 2 goes through the SuperSonic handler, whose callbacks are attached in OnEnable and detached in
 * OnDisable. While a video-1 request is pending, mbIsBusy, the loading overlay and the button lock
 * stay on until the callback that ends the request clears them.
 */
using UnityEngine;

public class GuiFreeCoins : GUIItemsManager
{
	public GameObject _loadigScreen;
	public GameObject _login;
	public GameObject _like;
	public GUIText _TotalCandies;
	public GameObject _loginDone;
	public GameObject _likeDone;

	public GUIItemButton _WatchVideo1 = null;
	public GUIItemButton _WatchVideo2 = null;
	public GUIText _WatchVideo1Text = null;
	public GUIText _WatchVideo2Text = null;
	
	/// <summary>
	/// True from Start until the first offer reply, and again from a WatchVideo1 press until that
	/// request ends. OnBackButton returns early while it is set.
	/// </summary>
	private bool mbIsBusy = false;
	/// <summary>
	/// Tells OfferAvailable whether the pending request was an automatic probe (Start or resume) or
	/// a user press. Only a press starts the video or shows the failure popup.
	/// </summary>
	private bool IsSponsorPayOfferOnEnable = false;

	private SuperSonicHandlerImplementation mSupeSonicHandler = null;

	void Start () 
	{
		_TotalCandies.text = string.Empty + CurrencyHandler.Instance.Currency;

		ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Hide_Banner_Ads, string.Empty, null);
		Init();
		mbIsBusy = true;
		// The saved keys firstlogin and firstlike record that each one-time bonus was paid. When a
		// key is present, the done badge is shown instead of the button.
		if(!PlayerPrefs.HasKey("firstlogin")) 
		{
			_login.SetActive(true);
			_loginDone.SetActive(false);
		}
		else 
		{
			_login.SetActive(false);
			_loginDone.SetActive(true);
		}
		if(!PlayerPrefs.HasKey("firstlike")) 
		{
			_like.SetActive(true);
			_likeDone.SetActive(false);
		}
		else 
		{
			_like.SetActive(false);
			_likeDone.SetActive(true);
		}
		
		mSupeSonicHandler = SuperSonicHandler.Instance;
		Debug.Log("Free Coins Avalible Status: " + mSupeSonicHandler._CampaignAvailable);
		
		if(mSupeSonicHandler._CampaignAvailable == true)
		{
			Debug.Log("Free Coins Avalible");
			_WatchVideo2.setDisabled(false);
		}
		else
		{
			_WatchVideo2.setDisabled(true);
			Debug.Log("Free Coins Not Avalible");
		}

		// Video 1 stays disabled until OfferAvailable reports an offer.
		_WatchVideo1.setDisabled(true);

		// Marks the request below as a probe, so its reply only updates the buttons.
		IsSponsorPayOfferOnEnable = true;
		if(SponsorPayHandler.Instance != null)
			SponsorPayHandler.Instance.RequestMBEOffersWithCallBack(OfferAvailable);
	}
	
	void OnApplicationPause(bool tPause)
    {
        // On returning from the background, the screen probes for offers again as a probe, not as
        // a user request.
        if(tPause == false)
        {
			IsSponsorPayOfferOnEnable = true;
			if(SponsorPayHandler.Instance != null)
				SponsorPayHandler.Instance.RequestMBEOffersWithCallBack(OfferAvailable);
		}
	}

	void OnReceivedCreditsVideo2(int pNumCoins, string pStatus)
	{
		Debug.Log("Free coins Recivied CallBack : " + pNumCoins + " Status : " + pStatus);
		// Zero or negative amounts are ignored. This method does not call AddCurrency; it only
		// refreshes the label from the current total.
		if(pNumCoins > 0)
		{	
			_TotalCandies.text = CurrencyHandler.Instance.Currency.ToString();
			ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.ShowPopup, "You Got " + pNumCoins + " Coins", null);
			ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.GoogleAnalyticsEvent, "FreeCoins_CoinsCredit_SuperSonic_" + pNumCoins, null);
		}
	}

	void OnEnable()
	{
		// Fetched here as well because Unity runs OnEnable before Start. Both the init and the
		// availability callbacks go to VideoOffer2available, so the button follows whichever one
		// fires.
		if(mSupeSonicHandler == null)
			mSupeSonicHandler = SuperSonicHandler.Instance;
		
		mSupeSonicHandler._OperationInitCallBack = VideoOffer2available;
		mSupeSonicHandler._OperationOfferAvalibleCallBack = VideoOffer2available;
		mSupeSonicHandler._OperationClaimCoinCallBack = OnReceivedCreditsVideo2;
	}
	
	void OnDisable()
	{
        // Detaching the callbacks stops the handler from calling into this screen while it is
        // disabled.
        mSupeSonicHandler._OperationInitCallBack = null;
        mSupeSonicHandler._OperationOfferAvalibleCallBack = null;
        mSupeSonicHandler._OperationClaimCoinCallBack = null;
	}
	
	void VideoOffer2available(bool pAvailable)
    {
        if(pAvailable == true)
        {
            _WatchVideo2.setDisabled(false);
        }
        else
        {
            _WatchVideo2.setDisabled(true);
        }
    }
	
	void OfferAvailable(bool pAvailable)
	{
		// Any reply ends the busy state and hides the overlay, whether or not an offer exists.
		mbIsBusy = false;
		EnableAllButtons();		
		_loadigScreen.SetActive(false);
		
		Debug.Log("SponserPay Offer Avalible Status : " + pAvailable);
		if(pAvailable == true)
		{		
		
			_WatchVideo1.setDisabled(true);
			_WatchVideo1.setDisabled(false);

			// Only a user-pressed request goes on to play the video; its close status arrives in
			// VideoDisplayed.
			if(IsSponsorPayOfferOnEnable == false)
			{
				SponsorPayHandler.Instance.StartMBEEngagementWitcallBack(VideoDisplayed);
			}

			IsSponsorPayOfferOnEnable = false;
			
		}
		else
		{		
			_WatchVideo1.setDisabled(false);
			_WatchVideo1.setDisabled(true);
			
			// A probe fails silently, while a user-pressed request gets a connection popup.
			if(IsSponsorPayOfferOnEnable == false)
			{
				ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.ShowPopup, "Connection Failed_Could not connect to server", null);
			}
			
			IsSponsorPayOfferOnEnable = false;
		}
	}
	
	void VideoDisplayed(string pStatus)
	{	
		Debug.Log("Came To SponsorPay Recivered Coin");
		// CLOSE_FINISHED keeps the screen busy until ClaimCallBack runs; every other status ends
		// the busy state here.
		if(pStatus == "CLOSE_FINISHED")
		{
			SponsorPayHandler.Instance.ClaimCoins(ClaimCallBack);
		}
		else if(pStatus == "CLOSE_ABORTED")
		{
			mbIsBusy = false;
			EnableAllButtons();		
			_loadigScreen.SetActive(false);
			
			ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.ShowPopup, "YOU ABORTED VIDEO", null);
		}
		else
		{
			mbIsBusy = false;
			EnableAllButtons();		
			_loadigScreen.SetActive(false);
			
			ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.ShowPopup, "Connection Failed_Could not connect to server", null);
		}
	}
	
	void ClaimCallBack(int pCurrencyValue, string pStatus)
	{
		mbIsBusy = false;			
		EnableAllButtons();		
		_loadigScreen.SetActive(false);
		
		Debug.Log("Claim Call Back Value : " + pCurrencyValue);
		// Only a positive claim is credited and reported, but a zero claim still unlocks the
		// screen above.
		if(pCurrencyValue > 0)
		{	
			CurrencyHandler.Instance.AddCurrency(pCurrencyValue);
			_TotalCandies.text = CurrencyHandler.Instance.Currency.ToString();
			ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.GoogleAnalyticsEvent, "FreeCoins_CoinsCredit_SponsorPay_" + pCurrencyValue, null);
		}
	}	

	public override void OnSelectedEvent(GUIItem item)
	{
		// This screen accepts input in every state except Exiting, not only in Settled.
		if( meState != GUIItemsManager.eGUI_ITEMS_MANAGER_STATE.Exiting && _screenManager != null)
		{
			SoundManager.Instance.PlaySFX("Click");
			
			if(item.name == "WatchVideo1")
			{
				ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.GoogleAnalyticsEvent, "Offers_WatchVideo_SponsorPay", null);

				mbIsBusy = true;			
				DisableAllButtons();			
				_loadigScreen.SetActive(true);
			
				// False marks this request as user-pressed, so OfferAvailable will start the video
				// or report failure.
				IsSponsorPayOfferOnEnable = false;
				if(SponsorPayHandler.Instance != null)
					SponsorPayHandler.Instance.RequestMBEOffersWithCallBack(OfferAvailable);
	        }
	        else if(item.name == "WatchVideo2")
			{
				ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.GoogleAnalyticsEvent, "Offers_WatchVideo_SuperSonic", null);

				if(mSupeSonicHandler != null)
					mSupeSonicHandler.LaunchOffer();
	        }
			else if(item.name == "Back")
			{
				// userdata holds the name of the screen to return to; when it is empty, Back does
				// nothing.
				if(_screenManager.userdata != string.Empty)
				{
					_screenManager.LoadScreen(_screenManager.userdata);

					// SetPageFromStoreHome is called only when the return target is none of these
					// five screens.
					if(_screenManager.userdata != "GUIContinue" && _screenManager.userdata != "GuiStore" && _screenManager.userdata != "GUILevelFailed" && 
					   _screenManager.userdata != "GUILevelCompletes" && _screenManager.userdata != "GUIGameGompletes")
						MenuHandler._instance.SetPageFromStoreHome();
				}
			}
	        else if(item.name == "Login")
	        {
				ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.GoogleAnalyticsEvent, "Social_FbLogIn_FreeCoinPg", null);
				MenuHandler._instance.FB_LogIn(OnLogInDone, false);
	        }
			else if(item.name == "like")
			{
				ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Facebook, null, null);
				ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.GoogleAnalyticsEvent, "Social_FbLike_FreeCoinPg", null);
				// The 500 like bonus is paid as soon as the request is sent. It is then recorded
				// in firstlike, so the button stays hidden on later visits.
				CurrencyHandler.Instance.AddCurrency(500);
				_like.SetActive(false);
				_likeDone.SetActive(true);
				_TotalCandies.text = string.Empty + CurrencyHandler.Instance.Currency;
				PlayerPrefs.SetInt("firstlike", 1);
			}
		}
	}
	void OnLogInDone(bool state)
	{		
		// Pays 1000 only once, because the key check blocks repeat payment on later logins.
		// Nothing happens if the player is not logged in.
		if(OnlineSocialHandler.Instance.GetIsLoggedIn() && !PlayerPrefs.HasKey("firstlogin"))
		{
			PlayerPrefs.SetInt("firstlogin",1);
			CurrencyHandler.Instance.AddCurrency(1000);
			MenuHandler._instance.SetCurrencyCandies();
			_login.SetActive(false);
			_loginDone.SetActive(true);
			_TotalCandies.text = string.Empty + CurrencyHandler.Instance.Currency;
		}
	}
	
	public override void OnBackButton(string pString)
    {
		if (meState == GUIItemsManager.eGUI_ITEMS_MANAGER_STATE.Settled && _screenManager != null)
		{
			// Back is ignored while a video-1 request is pending. The Back item handled in
			// OnSelectedEvent has no such check.
			if(mbIsBusy == true)
				return;

			if(_screenManager.userdata != string.Empty)
			{
				_screenManager.LoadScreen(_screenManager.userdata);
			
				if(_screenManager.userdata != "GUIContinue" && _screenManager.userdata != "GuiStore" && _screenManager.userdata != "GUILevelFailed" && 
					_screenManager.userdata != "GUILevelCompletes" && _screenManager.userdata != "GUIGameGompletes")
					MenuHandler._instance.SetPageFromStoreHome();
			}
	    }
    }	
}
