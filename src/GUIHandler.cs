using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Scene-level controller for the GamePlay scene: opens the first screen of a level, builds the
/// selected level again on restart and next level, and hands the paddle, ball and power-up resets
/// on to their owners.
/// </summary>
public class GUIHandler : MonoBehaviour 
{
	/// <summary>
	/// Invoked with true once a login request has finished, whatever the outcome.
	/// </summary>
	public delegate void CallBackReceiver(bool bVal);

	public static GUIHandler _instance;

	public GameObject _LoadngScreen;
	public ScreenManager _screenMag;
	public LevelMag _LevelMag;
	public LevelManager _LevelManager;
	public Paddle _Paddle;
	public CollectibleHandler _CollectibleHandler;

	private int miCandiesLevelStarts;
	private GUIHandler.CallBackReceiver mCallBack;

	void Awake()
	{
		_instance = this;
	}

	// Use this for initialization
	void Start () 
	{
		_LoadngScreen.SetActive(false);
		// The in-game tutorial is shown while the menu tutorial has left "Tutorial" at 0.
		if(PlayerPrefs.GetInt("Tutorial") == 0)
			_screenMag.LoadScreen("GUITutorialGA1");
		else
			_screenMag.LoadScreen("GUIGameplay");
	}

	/// <summary>
	/// Clears what is left of the level, builds the selected level again and re-arms the level
	/// complete check, with a new ball on the paddle and the spare life back.
	/// </summary>
	public void SetLevel()
	{
		_LevelMag.ClearAllElements();
		_LevelMag.clearScoreAndStar();
		_Paddle.forNextSection();
		_Paddle.Resetlife();
		_LevelManager.ParsingXML();
		_LevelMag.SetCheckLevelComplete(true);
	}

	public void ResetPaddleAndBall()
	{
		_Paddle.forNextSection();
	}

	public void resetPowerUps()
	{
		_CollectibleHandler.ResetPowerUps();
	}

	public void SetCollectiblePowerUpCountReset()
	{
		_CollectibleHandler.resetPowerUpCount();
	}

	public void SetPaddleBallInputs(bool pState)
	{
		_Paddle.SetInputs(pState);
	}

	public void SetLoadingScreenActive(bool pState)
	{
		_LoadngScreen.SetActive(pState);
	}

	public void SetCandiesLevelStarts(int pCandies)
	{
		miCandiesLevelStarts = pCandies;
	}

	public int GetCandiesLevelStarts()
	{
		return miCandiesLevelStarts;
	}

	/// <summary>
	/// The request is sent only when not already logged in; input stays off until it answers.
	/// </summary>
	public void FB_LogIn(GUIHandler.CallBackReceiver pCallBack)
	{
		mCallBack = pCallBack;
		if(OnlineSocialHandler.Instance.GetIsLoggedIn() == false)
		{
			_screenMag.DisableInput();
			OnlineInterfaceHandler.Instance.SendRequest(eONLINE_REQ_TYPE.LOGIN, string.Empty, CallBack);
		}
	}

	/// <summary>
	/// LoginSuccess is followed by "Logged In" once the friends are loaded, so only the later reply
	/// reaches the screen.
	/// </summary>
	public void CallBack(string strResult, eONLINE_REQ_TYPE eRequestType, IList<UserData> data = null)
	{
		if(eRequestType == eONLINE_REQ_TYPE.LOGIN && strResult == "LoginSuccess")
			return;

		if(eRequestType == eONLINE_REQ_TYPE.NO_INTERNET_CONNECTION && strResult == "LoginNotConnected")
		{
			ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.ShowPopup , "Connection Failed_Could not connect to server");
		}
		mCallBack.Invoke(true);
	}
}
