/*
 * Single entry point through which game code issues online requests and receives their results.
 * SendRequest records the caller's callback and request type, then routes the request to the
 * social or data handler, mostly only when the user is logged in. Those handlers and the App42
 * callbacks report back through Receiver, which forwards to the stored callback. The object is
 * created on first access, kept across scene loads, and destroyed after a logout result.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class OnlineInterfaceHandler : MonoBehaviour {
    public delegate void ReceivedCallBack(string result,eONLINE_REQ_TYPE eRequestType, IList<UserData> data = null);
    public ReceivedCallBack OnCallBack;

    /// <summary>
    /// Holds the enum's default (zero) value until the first SendRequest.
    /// </summary>
    private eONLINE_REQ_TYPE meRequestType = new eONLINE_REQ_TYPE();
    /// <summary>
    /// Count passed as str with a top-N ranking request. It is reset to zero by every SendRequest,
    /// so it stays zero for all other request types.
    /// </summary>
    int Max_No_of_User_List;
    private static OnlineInterfaceHandler mInstance = null;
    public static OnlineInterfaceHandler Instance
    {
        get
        {
            if (mInstance == null)
            {
                //__ Variables __//
                GameObject tTempObj;

                tTempObj = new GameObject();
                tTempObj.name = "OnlineInterfaceHandler";

                mInstance = tTempObj.AddComponent<OnlineInterfaceHandler>();
                DontDestroyOnLoad(tTempObj);
            }

            return mInstance;
        }
    }

    /// <summary>
    /// Clearing the static reference lets the next Instance access build a fresh handler after
    /// Receiver destroys this one on logout.
    /// </summary>
    void OnDestroy()
    {
        mInstance = null;
        OnCallBack = null;
    }

	public void SendRequest(eONLINE_REQ_TYPE eRequestType, string str = null, ReceivedCallBack callback = null,string strKeyValue = null) {

        // Only one callback is kept. A new request replaces the listener of any request still in
        // flight, so that request's late result goes to the new caller.
        OnCallBack = callback;
        meRequestType = eRequestType;
        Max_No_of_User_List = 0;
        switch (eRequestType)
        {
            case eONLINE_REQ_TYPE.LOGIN:
                OnlineSocialHandler.Instance.CheckInternet();
                break;

            case eONLINE_REQ_TYPE.LOGOUT:
                if (OnlineSocialHandler.Instance.GetIsLoggedIn() == true)
                {
                    OnlineSocialHandler.Instance.CheckInternetLogOut();
                }

                break;

            case eONLINE_REQ_TYPE.INVITE_FRIENDS:
                if (OnlineSocialHandler.Instance.GetIsLoggedIn() == true)
                {
                    OnlineSocialHandler.Instance.CheckInternetInvite(str);
                }
                else
                {
                    Receiver("InviteNotConnected", eONLINE_REQ_TYPE.NO_INTERNET_CONNECTION);
                }

                break;

            case eONLINE_REQ_TYPE.SHARE_ON_WALL:
                if (OnlineSocialHandler.Instance.GetIsLoggedIn() == true)
                {
                    OnlineSocialHandler.Instance.CheckInternetShare(str);
                }
                else
                {
                    Receiver("ShareNotConnected", eONLINE_REQ_TYPE.NO_INTERNET_CONNECTION);
                }

                break;

            case eONLINE_REQ_TYPE.SHARE_SCREEN_SHOT_ON_WALL:
                if (OnlineSocialHandler.Instance.GetIsLoggedIn() == true)
                {
                    OnlineSocialHandler.Instance.ShareScreenShot();
                }

                break;
            case eONLINE_REQ_TYPE.UPDATE_VALUE_TO_SERVER:
                if (OnlineSocialHandler.Instance.GetIsLoggedIn() == true)
                {
                    // str must hold an integer: int.Parse throws on null or non-numeric text
                    // before anything is sent. The parsed value is widened to double for the
                    // score.
                    OnlineDataHandler.Instance.CheckInternetSetValue(int.Parse(str), strKeyValue, OnlineSocialHandler.Instance.GetCurrentUserId());
                }
                else
                {
                    Receiver("UpdateNotConnected", eONLINE_REQ_TYPE.NO_INTERNET_CONNECTION);
                }
                break;

            case eONLINE_REQ_TYPE.GET_VALUE_FOR_KEY_FROM_SERVER:
		        if (OnlineSocialHandler.Instance.GetIsLoggedIn() == true)
		        {
			        OnlineDataHandler.Instance.GetValueFromServer(str, strKeyValue);
		        }
		        break;

            case eONLINE_REQ_TYPE.GET_TOP_RANKING_LIST:
                if (OnlineSocialHandler.Instance.GetIsLoggedIn() == true)
                {
                    // Unlike the top-N case, this calls the server directly, without the ping
                    // check first.
                    OnlineDataHandler.Instance.GetScoresFromList(OnlineSocialHandler.Instance.GetAppFriendsIdsWithCurrentUserId(), strKeyValue);
                }

                break;

            case eONLINE_REQ_TYPE.GET_TOP_N_RANKING_LIST:
                if (OnlineSocialHandler.Instance.GetIsLoggedIn() == true)
                {
                    // For example, str "10" makes GetNoofUserListNeeded return 10 while the
                    // ranking reply is handled.
                    Max_No_of_User_List = int.Parse(str);
                    OnlineDataHandler.Instance.CheckInternetGetTopNRanking(OnlineSocialHandler.Instance.GetAppFriendsIdsWithCurrentUserId(), strKeyValue);
                }
                else
                {
                    Receiver("GetTopNRankNotConnected", eONLINE_REQ_TYPE.NO_INTERNET_CONNECTION);
                }

                break;
                
                case eONLINE_REQ_TYPE.CANCEL_REQUEST:
                OnlineSocialHandler.Instance.CancelRequest();
                break;
        }
	}

  
    /// <summary>
    /// Called by the data and social handlers and the App42 callbacks with result strings such as
    /// "ScoreSaved", "NoScore" or the various NotConnected values.
    /// </summary>
    public void Receiver(string receivedData, eONLINE_REQ_TYPE eRequestType, IList<UserData> data = null)
    {
        if (OnCallBack != null)
        {
            OnCallBack(receivedData, eRequestType, data);
        }

        // A logout result tears down this handler only after the caller has been notified.
        // OnDestroy then resets the singleton and drops the callback.
        if (this.gameObject != null && eRequestType == eONLINE_REQ_TYPE.LOGOUT)
        {
            Destroy(this.gameObject);
        }
    }

    public eONLINE_REQ_TYPE GetRequestType()
    {
        return meRequestType;
    }

    public int GetNoofUserListNeeded()
    {
        return Max_No_of_User_List;
    }
}
