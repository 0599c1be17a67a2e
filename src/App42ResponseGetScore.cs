/*
 * Decides whether an uploaded score edits an existing entry or creates a new one. SetValueToServer
 * passes an instance as the callback of GetScoresByUser. If the user already has a score, its
 * value and id go to UpdateValueToServer. Otherwise, and on any error, SaveValue stores the
 * pending score as new.
 */
using UnityEngine;

using System;

public class App42ResponseGetScore : com.shephertz.app42.paas.sdk.csharp.App42CallBack //NOTE -- SERVER SIDE
{
    public void OnSuccess(object obj)
    {
        try
        {
            com.shephertz.app42.paas.sdk.csharp.game.Game game = obj as com.shephertz.app42.paas.sdk.csharp.game.Game;
            Debug.Log("===App42Response===Success===GetScore===");

            if ((game.GetScoreList()).Count > 0)
            {
				// Only the first returned score is used.
				string id = game.GetScoreList()[0].GetScoreId();
                Debug.Log("ScoreId="+id+"Value="+game.GetScoreList()[0].GetValue());
                OnlineDataHandler.Instance.UpdateValueToServer(game.GetScoreList()[0].GetValue(),id);
            }
            else
            {
               OnlineDataHandler.Instance.SaveValue();
            }
        }
        catch (Exception ex)
        {
            OnlineDataHandler.Instance.SaveValue();
            Debug.Log("GetScore" + ex.ToString());
        }
    }

    public void OnException(System.Exception e)
    {
        OnlineDataHandler.Instance.SaveValue();
        Debug.Log("EXCEPTION : "+e);
        
    }

}
