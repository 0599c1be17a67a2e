/*
 * Reports "ScoreSaved" once an edit or a new save succeeds. The empty OnException means a failure
 * sends no result.
 */
using UnityEngine;

using System;

public class App42ResponseSave : com.shephertz.app42.paas.sdk.csharp.App42CallBack
{
    public void OnSuccess(object obj)
    {
        Debug.Log("===App42Response===Success===Saved===");
        OnlineInterfaceHandler.Instance.Receiver("ScoreSaved", eONLINE_REQ_TYPE.UPDATE_VALUE_TO_SERVER);

    }

    public void OnException(System.Exception e)
    {
    }

}
