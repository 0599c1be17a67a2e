/*
 * Turns a leaderboard reply into a list of user name and score pairs for the social handler.
 * OnlineDataHandler passes an instance as the callback of GetTopNRankersByGroup. On failure, the
 * interface handler is told "NoScore" for the top-N ranking request.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using System;

[Serializable]

public class App42Response : com.shephertz.app42.paas.sdk.csharp.App42CallBack //NOTE -- SERVER SIDE
{
    public void OnSuccess(object obj)
    {
        Debug.Log("====App42Response===Success===");

        com.shephertz.app42.paas.sdk.csharp.game.Game game = obj as com.shephertz.app42.paas.sdk.csharp.game.Game;
        IList<ScoreData> appFriendsScoreData = new List<ScoreData>();

        // Entries are copied in the order the server returned them, one ScoreData per score.
        for (int count = 0;count < game.scoreList.Count;count++)
        {
            ScoreData scoreData = new ScoreData();
            scoreData._ScoreUserId = game.GetScoreList()[count].GetUserName();
            scoreData._Score = game.GetScoreList()[count].GetValue();
            appFriendsScoreData.Add(scoreData);
        }
        OnlineSocialHandler.Instance.SetSortedListofAppFriends(appFriendsScoreData);
    }

    public void OnException(System.Exception e)
    {
        Debug.Log("===EXCEPTION+=== " + e);
		OnlineInterfaceHandler.Instance.Receiver("NoScore",eONLINE_REQ_TYPE.GET_TOP_N_RANKING_LIST);
    }
}
