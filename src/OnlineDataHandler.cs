using UnityEngine;
using System.Collections;
using System.Collections.Generic;

//For SSL Support
using System;
using System.Security.Cryptography.X509Certificates;
using System.Net.Security;


/// <summary>
/// Keeps the App42 score board client and the score being saved between asynchronous calls. The
/// fields set in SetValueToServer are read later by UpdateValueToServer and SaveValue, so starting
/// a second save before the first completes overwrites them.
/// </summary>
public class OnlineDataHandler:MonoBehaviour {

	private com.shephertz.app42.paas.sdk.csharp.ServiceAPI serviceAPI = null; //NOTE -- SERVER SIDE
	private com.shephertz.app42.paas.sdk.csharp.game.ScoreBoardService scoreBoardService;//NOTE -- SERVER SIDE

    private double mscore;
	private string mstrKey = null;
	private string mstrCurrentUserId = null;

	public string password = "password";

    /// <summary>
    /// One callback object per kind of request, shared by all requests. Each one routes its result
    /// back through the singleton instances.
    /// </summary>
    App42Response callBack = new App42Response(); //NOTE -- SERVER SIDE
    App42ResponseSave callBackSave = new App42ResponseSave(); //NOTE -- SERVER SIDE
    App42ResponseGetScore callBackGetScore = new App42ResponseGetScore(); //NOTE -- SERVER SIDE

    private static OnlineDataHandler mInstance = null;
    public static OnlineDataHandler Instance
    {
        get
        {
            // The handler is created on first access and survives scene loads. It initializes the
            // service client here so serviceAPI is set before any request.
            if (mInstance == null)
            {
                //__ Variables __//
                GameObject tTempObj;

                tTempObj = new GameObject();
                tTempObj.name = "OnlineDataHandler";

                mInstance = tTempObj.AddComponent<OnlineDataHandler>();
                DontDestroyOnLoad(tTempObj);

                mInstance.InitializeAppHQ("YOUR_APP42_API_KEY", "YOUR_APP42_SECRET_KEY");
            }

            return mInstance;
        }
    }

   			//necessary to make https calls.
	public static bool Validator(object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors)
	{
	     // A certificate is accepted only when no SSL policy error is reported.
	     return sslPolicyErrors == SslPolicyErrors.None;
	}

    //*CALL THIS FIRST to Initialize with the appropriate App HQ Id ans Secret keys
	public	void InitializeAppHQ(string strAppHQappId,string strAppHQappSecretKey)
	{
        //__Variables__ //
		System.Net.ServicePointManager.ServerCertificateValidationCallback = Validator;
        serviceAPI = new com.shephertz.app42.paas.sdk.csharp.ServiceAPI(strAppHQappId, strAppHQappSecretKey); //NOTE -- SERVER SIDE
	}

    //*Check if there is an internet connection called after score
    public void CheckInternetSetValue(double score, string strKey, string strCurrentUserId)
    {
        StartCoroutine(TestConnectionSetValue(score, strKey, strCurrentUserId));
    }

    //*Test the current connection by pinging a host.
    IEnumerator TestConnectionSetValue(double score, string strKey, string strCurrentUserId)
    {
        //__Variables__//
        float timeTaken = 0;
        // The timeout is in seconds of real time, so it also runs out while Time.timeScale is 0.
        float maxTime = 2;
        bool thereIsConnection = true;

        // This loop makes at most one pass, since both branches below break.
        while (thereIsConnection)
        {
            //__Variables__//
            Ping testPing;

            //__Ping a server__//
            testPing = new Ping(PlayerPrefs.GetString("PingAddress", "74.125.224.72")); //Address of Google, or the PingAddress setting
            timeTaken = 0;
            float startTime = Time.realtimeSinceStartup;

            //__Wait_for_response__//
            while (!testPing.isDone)
            {
                timeTaken = Time.realtimeSinceStartup - startTime;
                if (timeTaken > maxTime)
                {
                    thereIsConnection = false;
                    break;
                }
                yield return null;
            }

            // A ping that completes within 2 seconds counts as connected. Its reply time is not
            // read.
            if (timeTaken <= maxTime)
            {
                thereIsConnection = true;
                SetValueToServer(score, strKey, strCurrentUserId);
                break;
            }
            else if (!thereIsConnection)
            {
                CallNoInternetConnection("UpdateNotConnected");
                break;
            }

            yield return null;
        }
    }

    //*Sending score to server

    public void SetValueToServer(double score, string strKey, string strCurrentUserId)
    {
        try
        {
            this.mscore = score;
            this.mstrKey = strKey;
            this.mstrCurrentUserId = strCurrentUserId;
            scoreBoardService = serviceAPI.BuildScoreBoardService();//NOTE -- SERVER SIDE
            // The stored score is read first. App42ResponseGetScore then either edits it or saves
            // a new one.
            scoreBoardService.GetScoresByUser(strKey, strCurrentUserId, callBackGetScore);

        }
        catch (Exception ex)
        {
            // If the lookup cannot be started, this falls back to saving a new score from the
            // stored fields.
            SaveValue();
            Debug.Log("GetScore" + ex.ToString());
        }
    }

    public void UpdateValueToServer(double ServerScore, string scoreId)
    {
        try
        {            
            Debug.Log("ScoreId="+scoreId+"Value="+ServerScore);
            
            // Only a strictly higher score is written. An equal or lower one still reports
            // "ScoreSaved": 120 against a stored 150 writes nothing but reports success.
            if (mscore > ServerScore)
            {
                Debug.Log("---SetValueToServer---1");
                scoreBoardService.EditScoreValueById(scoreId, mscore, callBackSave); //NOTE -- SERVER SIDE
                Debug.Log("---SetValueToServer---2");
            }
            else
            {
                OnlineInterfaceHandler.Instance.Receiver("ScoreSaved", eONLINE_REQ_TYPE.UPDATE_VALUE_TO_SERVER);
            }
        }
        catch (Exception ex)
        {
            SaveValue();
            Debug.Log("GetScore" + ex.ToString());
        }
    }

    public void SaveValue()
    {
        try
        {
            Debug.Log("=-SaveValue-=");
            scoreBoardService = serviceAPI.BuildScoreBoardService();//NOTE -- SERVER SIDE
            Debug.Log(mstrKey + "==" + mstrCurrentUserId + "==" + mscore);
            // This uses the fields stored by SetValueToServer, not arguments. Called before it, it
            // sends a null key and user.
            scoreBoardService.SaveUserScore(mstrKey, mstrCurrentUserId, this.mscore, callBackSave); //NOTE -- SERVER SIDE
        }
        catch (Exception ex)
        {
            // Any failure to start the save is reported to the game as no connection.
            OnlineInterfaceHandler.Instance.Receiver("UpdateNotConnected", eONLINE_REQ_TYPE.NO_INTERNET_CONNECTION);
            Debug.Log("SaveScore" + ex.ToString());
        }
    }

    /// <summary>
    /// This is a blocking call on the calling thread. It returns 0 when there is no score and on
    /// any error, and truncates the value, so 12.9 becomes 12.
    /// </summary>
    public int GetValueFromServer(string id, string key)
    {
        int GotScore = 0;
        try
        {
            scoreBoardService = serviceAPI.BuildScoreBoardService();//NOTE -- SERVER SIDE
            com.shephertz.app42.paas.sdk.csharp.game.Game game = scoreBoardService.GetLastScoreByUser(key, id);//NOTE -- SERVER SIDE
            if (game.GetScoreList() != null)
            {
                IList<com.shephertz.app42.paas.sdk.csharp.game.Game.Score> scoreList = game.GetScoreList();
                if (scoreList.Count > 0)
                {
                    GotScore = (int)scoreList[0].GetValue();
                }
            }
        }
        catch (Exception ex)
        {
            Debug.Log("SaveScore" + ex.ToString());
        }
        return GotScore;
    }

   //*Check if there is an internet connection called after Getting a Top N Ranking
    public void CheckInternetGetTopNRanking(IList<string> userList, string strKey)
    {
        StartCoroutine(TestConnectionGetTopNRanking(userList, strKey));
    }

    //*Test the current connection by pinging a host.
    IEnumerator TestConnectionGetTopNRanking(IList<string> userList, string strKey)
    {
        //__Variables__//
        float timeTaken = 0;
        float maxTime = 2;
        bool thereIsConnection = true;

        while (thereIsConnection)
        {
            //__Variables__//
            Ping testPing;

            //__Ping a server__//
            testPing = new Ping(PlayerPrefs.GetString("PingAddress", "74.125.224.72")); //Address of Google, or the PingAddress setting
            timeTaken = 0;
            float startTime = Time.realtimeSinceStartup;

            //__Wait_for_response__//
            while (!testPing.isDone)
            {
                timeTaken = Time.realtimeSinceStartup - startTime;
                if (timeTaken > maxTime)
                {
                    thereIsConnection = false;
                    break;
                }
                yield return null;
            }

            if (timeTaken <= maxTime)
            {
                thereIsConnection = true;
                GetScoresFromList(userList, strKey);
                break;
            }
            else if (!thereIsConnection)
            {
                CallNoInternetConnection("GetTopNRankNotConnected");
                break;
            }

            yield return null;
        }
    }



    //*Pass result back to the interface handler if there is no internet connection
    public void CallNoInternetConnection(string str)
    {
        OnlineInterfaceHandler.Instance.Receiver(str, eONLINE_REQ_TYPE.NO_INTERNET_CONNECTION);
    }

    public void GetScoresFromList(IList<string> userList, string strKey)
    {
        try
        {
            // An empty list sends nothing and no callback fires.
            if (userList.Count > 0)
            {
                Debug.Log("---GetScores---");
                scoreBoardService = serviceAPI.BuildScoreBoardService();//NOTE -- SERVER SIDE
                // The result arrives in App42Response.
                scoreBoardService.GetTopNRankersByGroup(strKey, userList, callBack); //NOTE -- SERVER SIDE
            }
        }
        catch (Exception ex)
        {
            Debug.Log( "---ExceptionGetScores---"+ex.ToString());
            OnlineInterfaceHandler.Instance.Receiver("NoScore", eONLINE_REQ_TYPE.GET_TOP_N_RANKING_LIST);
        }
    }
}
