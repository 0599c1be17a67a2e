/*
 * Wraps the Facebook SDK for the game: login, fetching the player and friends, logout, app
 * invites, feed posts, screenshot upload and leaderboard shaping. Each action reports back through
 * OnlineInterfaceHandler.Instance.Receiver with a request type. One handler object is created on
 * first use of Instance and survives scene loads until CallLogOut destroys it. Login runs as a
 * chain: CheckInternet pings, then init or login, then GetUserInfo, GetFriendsInfo and
 * SetFriendsCategorization, which splits friends into app and non-app lists. Invite, share and
 * logout each run the same ping check before acting, and SetSortedListofAppFriends turns a score
 * list into ranked entries from those friend lists.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using FBKit;

public class OnlineSocialHandler : MonoBehaviour
{
    /// <summary>
    /// Backing field for Instance; after CallLogOut destroys the object, Unity's overloaded ==
    /// makes this compare equal to null, so the next Instance call builds a fresh handler with
    /// empty lists.
    /// </summary>
    private static OnlineSocialHandler mInstance = null;
   
    public static OnlineSocialHandler Instance{
		
		get{
			if(mInstance == null){
				GameObject go = new GameObject();
				go.name = "OnlineSocialHandler";
				mInstance = (OnlineSocialHandler)go.AddComponent(typeof(OnlineSocialHandler));
				// Keeps the handler, its friend lists and its running coroutines alive across
				// scene changes.
				DontDestroyOnLoad(go);
			}
			
			return mInstance;
		}
	}

    /// <summary>
    /// CallFBInit starts FB.Init only while this is false and nobody is logged in; OnInitComplete
    /// sets it.
    /// </summary>
    private bool isInit = false;
    public IList<UserData> Non_App_FriendsList_Data = new List<UserData>();      
    public IList<UserData> App_FriendsList_Data = new List<UserData>();          
    public UserData Current_User_Data = new UserData();



    private bool DataIsNotThere = true;
    /// <summary>
    /// Comma-separated permissions requested by FB.Login.
    /// </summary>
    private string mstrPermissions = "email,publish_actions";

    /// <summary>
    /// Holds the last Graph API path sent, including the access token.
    /// </summary>
    public string ApiQuery = string.Empty;

    #region Facebook Callbacks

    public void CallFBInit()
    {
        if (isInit == false)
        {
            if (!FB.IsLoggedIn)
            {
                FB.Init(OnInitComplete, OnHideUnity); 
            }
        }
    }

    private void OnInitComplete()
    {
        isInit = true;
        // LoggedInStatus persists across runs: 0, which is also the value when nothing was stored,
        // asks for login. 2, stored after a successful login, fetches the user directly, and any
        // other value does nothing more.
        if (PlayerPrefs.GetInt("LoggedInStatus") == 0)
        {
            CallFBLogin();
        }
        else if (PlayerPrefs.GetInt("LoggedInStatus") == 2)
        {
            GetUserInfo();
        }
    }

    private void OnHideUnity(bool isGameShown)
    {
        //leave empty
    }

    private void CallFBLogin()
    {
        Debug.Log("==Log In==");
        FB.Login(mstrPermissions, LoginCallBack);
    }

    private void LoginCallBack(FBResult result)
    {
        string response = string.Empty;
        if (result.Error != null)
        {
            response = "Error Response:\n" + result.Error;
        }
        else
        {
            response = "Success Response:\n" + result.Text;
        }
        Debug.Log("==Logged In==" + response);
        DataIsNotThere = false;
        // The branch follows FB.IsLoggedIn rather than result.Error: any result that leaves no
        // session, with or without an error, is reported as NO_INTERNET_CONNECTION.
        if (FB.IsLoggedIn == true)
        {
            PlayerPrefs.SetInt("LoggedInStatus", 2);
            GetUserInfo();
            // The receiver gets LOGIN here and, if the friends request succeeds, again from
            // SetFriendsCategorization, so a fresh login is reported twice, the second time with
            // the friend lists filled.
            OnlineInterfaceHandler.Instance.Receiver("LoginSuccess", eONLINE_REQ_TYPE.LOGIN, null);
        }
        else{
            OnlineInterfaceHandler.Instance.Receiver("Logged In", eONLINE_REQ_TYPE.NO_INTERNET_CONNECTION, null);
        }
    }

    private string getImageUrlFrom(string imageUrl)
    {
        string[] parts = imageUrl.Split('\\');
        string url = string.Empty;
        foreach (string part in parts)
        {
            url += part;
        }
        return url;
    }

    public void GetUserInfo()
    {
        // The access token is appended to the query by hand, and UserInfoCallBack handles the
        // reply.
        ApiQuery = "/me?fields=first_name,picture.type(large)&access_token=" + FB.AccessToken;
        FB.API(ApiQuery, Facebook.HttpMethod.GET, UserInfoCallBack);
    }

    /// <summary>
    /// Fills the current user and then chains the friends request. Score starts at 0 and is set
    /// later by the ranking data. A failed request is reported as a failed login and ends the chain.
    /// </summary>
    private void UserInfoCallBack(FBResult result)
    {
        string response = null;
        if (result.Error != null)
        {
            response = "Error Response:\n" + result.Error;
            OnlineInterfaceHandler.Instance.Receiver("Logged In", eONLINE_REQ_TYPE.NO_INTERNET_CONNECTION, null);
            return;
        }
        else
        {
            response = "Success Response:\n" + result.Text;
        }
        // The photo address sits at picture.data.url in the reply and has its backslashes removed
        // before it is stored.
        JSONObject jsObject = new JSONObject(result.Text);
        Current_User_Data._UserId = jsObject.GetField("id").str;
        Current_User_Data._UserName = jsObject.GetField("first_name").str;
        Current_User_Data._UserImageURL = jsObject.GetField("picture").GetField("data").GetField("url").str;

        Current_User_Data._UserImageURL = getImageUrlFrom(Current_User_Data._UserImageURL);

        Current_User_Data._UserScore = 0;
        // The friends request starts only after the user fields are stored, so Current_User_Data
        // is filled by the time friends are sorted.
        GetFriendsInfo();
        
    }

    public void GetFriendsInfo()
    {
        ApiQuery = "/me?fields=friends.fields(first_name,id,picture.type(large),installed)&access_token=" + FB.AccessToken;
        // installed is requested so that SetFriendsCategorization can tell friends who use the app
        // from the rest.
        FB.API(ApiQuery, Facebook.HttpMethod.GET, FriendsInfoCallBack);
    }

    private void FriendsInfoCallBack(FBResult result)
    {
        string response = null;
        if (result.Error != null)
        {
            response = "Error Response:\n" + result.Error;
            // A failed request is reported as a failed login; the friend lists are left as they are.
            OnlineInterfaceHandler.Instance.Receiver("Logged In", eONLINE_REQ_TYPE.NO_INTERNET_CONNECTION, null);
            return;
        }
        else
        {
            response = "Success Response:\n" + result.Text;
        }

        // Categorisation runs on result.Text of a successful request only.
        SetFriendsCategorization(result.Text);
    }

    private void SetFriendsCategorization(string friendList)
    {
        // Removing index 0 and stepping i back empties the list one item at a time, with i back at
        // 0 on each pass until Count is 0. The same list objects are kept, so lists already handed
        // out by GetAppFriendsData or GetNonAppFriendsData see the clearing and the refill.
        for (int i = 0; i < App_FriendsList_Data.Count; ++i)
        {
            App_FriendsList_Data.RemoveAt(0);
            --i;
        }
        for (int i = 0; i < Non_App_FriendsList_Data.Count; ++i)
        {
            Non_App_FriendsList_Data.RemoveAt(0);
            --i;
        }

        JSONObject jsObject = new JSONObject(friendList);
        // With no friends field (none shared) both lists stay empty.
        ArrayList friends = !jsObject.HasField("friends") ? new ArrayList() : jsObject
            .GetField("friends")
            .GetField("data").list;

        if (friends.Count > 0)
        {
            foreach (JSONObject friend in friends)
            {
                UserData userData = new UserData();
                bool isInstalled = false;
                // A friend without an installed field counts as not using the app and goes to the
                // non-app list.
                JSONObject installedField = friend.GetField("installed");
                if (installedField != null)
                {
                    isInstalled = installedField.b;
                }
                if (isInstalled == true)
                {
                    userData._UserId = friend.GetField("id").str;
                    userData._UserName = friend.GetField("first_name").str;
                    userData._UserImageURL = friend.GetField("picture").GetField("data").GetField("url").str;

                    userData._UserImageURL = getImageUrlFrom(userData._UserImageURL);

                    // Scores start at 0; SetSortedListofAppFriends builds new entries with real
                    // scores and ranks instead of updating these.
                    userData._UserScore = 0;

                    App_FriendsList_Data.Add(userData);
                }
                else
                {
                    userData._UserId = friend.GetField("id").str;
                    userData._UserName = friend.GetField("first_name").str;
                    userData._UserImageURL = friend.GetField("picture").GetField("data").GetField("url").str;

                    userData._UserImageURL = getImageUrlFrom(userData._UserImageURL);

                    userData._UserScore = 0;

                    Non_App_FriendsList_Data.Add(userData);
                }
            }
        }

        // The final LOGIN report is sent only while a session is still active; if the friends call
        // succeeded but the session is gone, nothing is reported.
        if (FB.IsLoggedIn == true)
        {
            OnlineInterfaceHandler.Instance.Receiver("Logged In", eONLINE_REQ_TYPE.LOGIN, null);
        }
    }
    #endregion
    #region LogOut
    /// <summary>
    /// Cancelling a request logs out at once, without the connection check used by
    /// CheckInternetLogOut.
    /// </summary>
    public void CancelRequest()
    {
        CallLogOut();
    }

    public void CheckInternetLogOut()
    {
        StartCoroutine(TestConnectionLogOut());
    }

    IEnumerator TestConnectionLogOut()
    {
        // Unlike the other connection checks, this one adds up Time.deltaTime, which follows
        // Time.timeScale, instead of reading Time.realtimeSinceStartup.
        float timeTaken = 0f;
        float maxTime = 2.0f;
        bool thereIsConnection = true;
        // Each exit path breaks, so the outer loop runs only once: a ping answered within the
        // limit logs out, and a longer wait reports LogOutNotConnected.
        while (thereIsConnection == true)
        {
            // The address comes from the PlayerPrefs key PingAddress, with the literal used when
            // the key is absent.
            Ping testPing = new Ping(PlayerPrefs.GetString("PingAddress", "74.125.224.72"));

            timeTaken = 0;

            while (testPing.isDone == false)
            {
                timeTaken += Time.deltaTime;

                if (timeTaken > maxTime)
                {
                    thereIsConnection = false;
                    break;
                }

                yield return null;
            }

            // If the ping finishes before the inner loop runs, timeTaken stays 0 and this counts
            // as a connection too.
            if (timeTaken <= maxTime)
            {
                thereIsConnection = true;
                Debug.Log("--InterNet--");
                CallLogOut();
                break;
            }
            if (thereIsConnection == false)
            {
                CallNoInternetConnection("LogOutNotConnected");
                break;
            }
            yield return null;
        }
    }

    public void CallLogOut()
    {
        if (FB.IsLoggedIn)
        {
            FB.Logout();
            DataIsNotThere = true;
        }
        // LOGOUT is reported and the stored status is reset to 0 whether or not a session existed,
        // so the next OnInitComplete asks for login.
        OnlineInterfaceHandler.Instance.Receiver("Logged Out", eONLINE_REQ_TYPE.LOGOUT, null);
        PlayerPrefs.SetInt("LoggedInStatus", 0);
        if (gameObject != null)
        {
            // Destroying the handler's object stops its coroutines and drops the friend lists; a
            // later Instance call creates a new handler.
            Destroy(gameObject);
        }



    }
    #endregion
    #region Invite Friends
    public void CheckInternetInvite(string inviteJson)
    {
        StartCoroutine(TestConnectionInvite(inviteJson)); 
    }

    IEnumerator TestConnectionInvite(string inviteJson)
    {
        float timeTaken = 0f;
        float maxTime = 2.0f;
        bool thereIsConnection = true;
        while (thereIsConnection == true)
        {
            Ping testPing = new Ping(PlayerPrefs.GetString("PingAddress", "74.125.224.72"));

            timeTaken = 0;
            // Elapsed time is measured in real time from the start of the ping, so the 2.0 second
            // limit holds whatever the time scale.
            float startTime = Time.realtimeSinceStartup;

            while (testPing.isDone == false)
            {
                timeTaken = Time.realtimeSinceStartup - startTime;

                if (timeTaken > maxTime)
                {
                    thereIsConnection = false;
                    Debug.Log("--No InterNet--" + timeTaken);
                    break;
                }

                yield return null;
            }

            if (timeTaken <= maxTime)
            {
                thereIsConnection = true;
                Debug.Log("--InterNet--");
                CallInvite(inviteJson);
                break;
            }
            if (thereIsConnection == false)
            {
                CallNoInternetConnection("InviteNotConnected");
                break;
            }
            yield return null;
        }
    }

    public void CallInvite(string inviteJson)
    {
        try
        {
            // INVITE_FRIENDS is reported before the JSON is read, so the receiver hears of
            // completion even when parsing fails and no request is sent.
            OnlineInterfaceHandler.Instance.Receiver("Invite complete", eONLINE_REQ_TYPE.INVITE_FRIENDS, null);
            JSONObject jsObj = new JSONObject(inviteJson);
            string title = jsObj.GetField("title").str;
            string message = jsObj.GetField("message").str;
            string filters = jsObj.GetField("filters").str;
            string data = jsObj.GetField("data").str;
            string maxRecipients = jsObj.GetField("maxRecipients").str;
            // strDeviceFriendList is given no other value, so every request passes null for the
            // device list.
            string strDeviceFriendList = string.Empty ;
            string recipientId = jsObj.GetField("id").str;
            // With an empty device list this is null.
            string[] arrOfDeviceFriends = (strDeviceFriendList == string.Empty) ? null : strDeviceFriendList.Split(',') ;

            int? nMaxRecipients = null ; 
            // An empty maxRecipients sends no limit. Any other value must parse as an integer, and
            // one that does not throws, as a missing field does, and the catch below logs it.
            if (jsObj.GetField("maxRecipients").str != string.Empty)
            {
                nMaxRecipients = int.Parse(maxRecipients);
            }

            string[] arrOfIds = new string[1]{recipientId} ;
            // An empty id sends the request without preset recipients; otherwise the single id in
            // arrOfIds is the only target.
            if (recipientId == string.Empty)
            {
                FB.AppRequest(message, null, filters, arrOfDeviceFriends, nMaxRecipients, data, title, null);
            }else{
                FB.AppRequest(message, arrOfIds , filters, arrOfDeviceFriends, nMaxRecipients, data, title, null);
            }
        }
        catch (System.Exception e)
        {
            Debug.Log("Invite Exception" + e.ToString());
        }
    }
    #endregion
    #region ShareOnWall
    public void CheckInternetShare(string shareJson)
    {
        StartCoroutine(TestConnectionShare(shareJson)); 
    }

    IEnumerator TestConnectionShare(string shareJson)
    {
        //Test if there is Connection. This way seems more reliable than using Application.internetConnectionAvailabl
        float timeTaken = 0f;
        float maxTime = 2.0f;
        bool thereIsConnection = true;
        while (thereIsConnection == true)
        {
            Ping testPing = new Ping(PlayerPrefs.GetString("PingAddress", "74.125.224.72"));

            timeTaken = 0;
            float startTime = Time.realtimeSinceStartup;

            while (testPing.isDone == false)
            {
                timeTaken = Time.realtimeSinceStartup - startTime;

                if (timeTaken > maxTime)
                {
                    thereIsConnection = false;
                    Debug.Log("--No InterNet--" + timeTaken);
                    break;
                }

                yield return null;
            }

            if (timeTaken <= maxTime)
            {
                thereIsConnection = true;
                Debug.Log("--InterNet--");
                CallShareOnWall(shareJson);
                break;
            }
            if (thereIsConnection == false)
            {
                CallNoInternetConnection("ShareNotConnected");
                break;
            }
            yield return null;
        }
    }
    public void CallShareOnWall(string shareJson)
    {
        try
        {
            // As with invites, SHARE_ON_WALL is reported before the feed call is made, and any
            // exception is dropped without logging.
            OnlineInterfaceHandler.Instance.Receiver("Share complete", eONLINE_REQ_TYPE.SHARE_ON_WALL, null);
            JSONObject jsObject = new JSONObject(shareJson);
            string link = jsObject.GetField("link").str;
            string linkName = jsObject.GetField("linkName").str;
            string caption = jsObject.GetField("linkCaption").str;
            string description = jsObject.GetField("linkDescription").str;
            // Only the link fields come from the JSON; the first argument is an empty string and
            // properties is an empty dictionary.
            FB.Feed(string.Empty, link, linkName, caption, description, properties: new Dictionary<string, string[]>());
        }
        catch (System.Exception)
        {
        }
    }

    #endregion
    #region ShareScreenShot
    public void ShareScreenShot()
    {
        StartCoroutine(TakeScreenshot());
        // Logs as soon as the coroutine starts; the capture itself runs at the end of the frame.
        Debug.Log("ShareScreenShot");
    }

    private IEnumerator TakeScreenshot()
    {
        // ReadPixels copies the current render target, so waiting for the end of the frame makes
        // the capture hold the fully drawn screen.
        yield return new WaitForEndOfFrame();

        var width = Screen.width;
        var height = Screen.height;
        var tex = new Texture2D(width, height, TextureFormat.RGB24, false);

        tex.ReadPixels(new Rect(0, 0, width, height), 0, 0);
        tex.Apply();

        byte[] screenshot = tex.EncodeToPNG();
        // The texture is needed only to produce the PNG bytes and is destroyed straight after.
        Destroy(tex);

        var wwwForm = new WWWForm();
        wwwForm.AddBinaryData("image", screenshot, "InteractiveConsole.png");
        wwwForm.AddField("message", "herp derp.  I did a thing!  Did I do this right?");

        // The upload is posted as a multipart form with no callback, so its success or failure is
        // not reported to the receiver.
        FB.API("me/photos", Facebook.HttpMethod.POST, null, wwwForm);
    }
    #endregion

    #region CommonMethods
    public bool GetIsLoggedIn()
    {
        return FB.IsLoggedIn;
    }
    #region NetworkCheck
    public void CheckInternet()
    {
        StartCoroutine(TestConnection());
    }

    IEnumerator TestConnection()
    {
        //Test if there is Connection. This way seems more reliable than using Application.internetConnectionAvailable
        float timeTaken = 0f;
        float maxTime = 2.0f;
        bool thereIsConnection = true;
        while (thereIsConnection == true)
        {
            Ping testPing = new Ping(PlayerPrefs.GetString("PingAddress", "74.125.224.72"));

            timeTaken = 0;
            float startTime = Time.realtimeSinceStartup;

            while (testPing.isDone == false)
            {
                timeTaken = Time.realtimeSinceStartup - startTime;

                if (timeTaken > maxTime)
                {
                    thereIsConnection = false;
                    Debug.Log("--No InterNet--" + timeTaken);
                    break;
                }

                yield return null;
            }

            if (timeTaken <= maxTime)
            {
                thereIsConnection = true;
                Debug.Log("--InterNet--");
                // Before initialisation the init path runs and OnInitComplete decides from
                // LoggedInStatus whether to log in; once initialised, it goes straight to
                // FB.Login.
                if (!FB.IsInitialized)
                {
                    CallFBInit();
                }
                else
                {
                    CallFBLogin();
                }
                break;
            }
            if (thereIsConnection == false)
            {
                CallNoInternetConnection("LoginNotConnected");
                break;
            }
            yield return null;
        }
    }

    
    /// <summary>
    /// The string passed in tells the receiver which action failed, such as LoginNotConnected or
    /// InviteNotConnected.
    /// </summary>
    public void CallNoInternetConnection(string str) 
    {
        Debug.Log("====Check ur Internet Connection====");
        OnlineInterfaceHandler.Instance.Receiver(str, eONLINE_REQ_TYPE.NO_INTERNET_CONNECTION, null);
    }
    #endregion
    #region  GetUserData
    public string GetCurrentUserId()
    {
        return Current_User_Data._UserId;
    }
    public IList<string> GetAppFriendsIdsWithCurrentUserId()
    {
        // Builds a new list on each call: every app friend id in list order, then the current
        // user's id last, so with two app friends it holds three ids.
        IList<string> appFriendsIdList = new List<string>();
        for (int i = 0; i < App_FriendsList_Data.Count; ++i)
        {
            appFriendsIdList.Add(App_FriendsList_Data[i]._UserId);
        }
        appFriendsIdList.Add(Current_User_Data._UserId); 

        return appFriendsIdList;
    }

    public IList<UserData> GetAppFriendsData()
    {
        // Returns the live list, not a copy; SetFriendsCategorization clears and refills it in
        // place.
        return App_FriendsList_Data;
    }
    public IList<UserData> GetNonAppFriendsData()
    {
        return Non_App_FriendsList_Data;
    }
    public UserData GetCurrentUserData()
    {
        return Current_User_Data;
    }
    #endregion
    #region UserRanking
    
    /// <summary>
    /// Rank is the 1-based position in the incoming score list. Ids not found among app friends are
    /// skipped but still use up a rank. For example [A, X, me] gives A rank 1 and me rank 3.
    /// The current user keeps his 1-based place in the list built here (2 in that example), or 0
    /// when the list holds no score of his.
    /// </summary>
    public void SetSortedListofAppFriends(IList<ScoreData> Sorted_List_of_Friends)
    {
        IList<UserData> Sorted_List_of_AppFriendsData = new List<UserData>();
        // Reset first so that a score list without the player leaves the rank at 0.
        Current_User_Data._UserRank = 0;
        for (int i = 0; i < Sorted_List_of_Friends.Count ; ++i)
        {
            if (Sorted_List_of_Friends[i]._ScoreUserId != Current_User_Data._UserId)
            {
                // Every app friend with a matching id is added, each with the same rank i + 1.
                for (int j = 0; j < App_FriendsList_Data.Count; ++j)
                {
                    if (Sorted_List_of_Friends[i]._ScoreUserId == App_FriendsList_Data[j]._UserId)
                    {
                        UserData user_Data = new UserData();

                        user_Data._UserId = App_FriendsList_Data[j]._UserId;
                        user_Data._UserImageURL = App_FriendsList_Data[j]._UserImageURL;
                        user_Data._UserScore = Sorted_List_of_Friends[i]._Score;
                        user_Data._UserName = App_FriendsList_Data[j]._UserName;
                        user_Data._UserRank = (i + 1);
                        Sorted_List_of_AppFriendsData.Add(user_Data);

                    }
                }
            }
            else
            {
                UserData user_Data = new UserData();

                user_Data._UserId = Current_User_Data._UserId;
                user_Data._UserImageURL = Current_User_Data._UserImageURL;
                user_Data._UserScore = Sorted_List_of_Friends[i]._Score;
                user_Data._UserName = Current_User_Data._UserName;
                user_Data._UserRank = (i + 1);
                // Stored on the current user so Set_List_of_N_Users can place the player's
                // neighbours: his place in the list built here, which skips unknown ids.
                Current_User_Data._UserRank = Sorted_List_of_AppFriendsData.Count + 1;

                Sorted_List_of_AppFriendsData.Add(user_Data);
            }
        }

        // The result sent depends on the request type recorded in OnlineInterfaceHandler; for any
        // other type the built list is dropped without a report.
        if (OnlineInterfaceHandler.Instance.GetRequestType() == eONLINE_REQ_TYPE.GET_TOP_RANKING_LIST)
        {
            OnlineInterfaceHandler.Instance.Receiver(string.Empty, eONLINE_REQ_TYPE.GET_TOP_RANKING_LIST, Sorted_List_of_AppFriendsData);
        }
        else if (OnlineInterfaceHandler.Instance.GetRequestType() == eONLINE_REQ_TYPE.GET_TOP_N_RANKING_LIST)
        {
            Set_List_of_N_Users(OnlineInterfaceHandler.Instance.GetNoofUserListNeeded(), Sorted_List_of_AppFriendsData);
        }
    }
    /// <summary>
    /// If the player's place R in this list is within the first N-1, the first N entries are sent.
    /// Otherwise it sends the first N-3, then places R-1 and R, and R+1 if it exists. For example
    /// N=10 and R=15 gives indices 0–6 plus 13, 14 and 15, so 10 entries.
    /// </summary>
    private void Set_List_of_N_Users(int N, IList<UserData> Sorted_List_of_Friends)
    {
        // The player's place is read from Current_User_Data._UserRank, so
        // SetSortedListofAppFriends must set it before this runs.
        Debug.Log( "N == " + N);
        IList<UserData> SetListofNUsers= new List<UserData>();
        
        // A place of 0, meaning no score, also takes this branch for any N of 1 or more; a list
        // shorter than N is sent whole.
        if (Current_User_Data._UserRank <= (N - 1))
        {
            for (int i = 0; i < N && i < Sorted_List_of_Friends.Count; ++i)
            {
                SetListofNUsers.Add(Sorted_List_of_Friends[i]);
            }
        }
        else
        {
            // Here R is at least N, so R-2 is at least N-2, past the last head index N-4, and no
            // entry is added twice; with N=10 and R=10 the result is indices 0–6, 8, 9 and 10.
            for (int i = 0; i < (N-3) && i < Sorted_List_of_Friends.Count; ++i)
            {
                SetListofNUsers.Add(Sorted_List_of_Friends[i]);
            }
            // Place R sits at index R-1, so R-2 is the entry just above the player.
            SetListofNUsers.Add(Sorted_List_of_Friends[Current_User_Data._UserRank - 2]);
            SetListofNUsers.Add(Sorted_List_of_Friends[Current_User_Data._UserRank - 1]);
            // Place R+1 sits at index R and is added only when the list is long enough, so a
            // player in last place gets N-1 entries.
            if (Sorted_List_of_Friends.Count > Current_User_Data._UserRank)
            {
                SetListofNUsers.Add(Sorted_List_of_Friends[Current_User_Data._UserRank]);
            }

        }
        OnlineInterfaceHandler.Instance.Receiver("GetScoreCompleted", eONLINE_REQ_TYPE.GET_TOP_N_RANKING_LIST, SetListofNUsers);
    }

   
    #endregion
    #endregion
}
