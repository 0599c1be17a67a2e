// Stand-in for the Facebook SDK for Unity (FB and its delegate types): a plain sign-in with the account in Facebook/account.json, no network.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;
using UnityEngine;

public delegate void InitDelegate();
public delegate void HideUnityDelegate(bool isUnityShown);
public delegate void FacebookDelegate(FBResult result);

/// <summary>
/// Answers on a later frame, as the SDK does; an API read takes ReadWait seconds of unscaled game time, so a
/// sign-in loads the account for about two while the game shows its overlay; a sign-out drops what is owed.
/// It is initialised while its answering object lives (a fresh world starts uninitialised) and keeps its
/// sign-in, as the SDK keeps its token, in the app's PlayerPrefs.
/// The signed-in account and its friends come from Facebook/account.json beside the program: API answers
/// "/me?fields=..." queries with those fields of it; AppRequest and Feed are printed and kept in Sent.
/// </summary>
public static class FB
{
	const string TokenKey = "FB.AccessToken";
	const float ReadWait = 1f;
	static FBAnswers mAnswers = null;

	/// <summary>What AppRequest and Feed received, one printed line each, oldest first.</summary>
	public static readonly List<string> Sent = new List<string>();

	public static bool IsInitialized { get { return mAnswers != null && mAnswers.mbInitialized; } }
	public static bool IsLoggedIn { get { return IsInitialized && PlayerPrefs.HasKey(TokenKey); } }
	public static string AccessToken { get { return IsLoggedIn ? PlayerPrefs.GetString(TokenKey) : string.Empty; } }

	public static void Init(InitDelegate onInitComplete, HideUnityDelegate onHideUnity = null, string authResponse = null)
	{
		if (mAnswers == null)
		{
			GameObject tObject = new GameObject("FB");
			UnityEngine.Object.DontDestroyOnLoad(tObject);
			mAnswers = tObject.AddComponent<FBAnswers>();
		}
		mAnswers.Later(delegate
		{
			mAnswers.mbInitialized = true;
			onInitComplete();
		});
	}

	public static void Login(string scope = "", FacebookDelegate callback = null)
	{
		Answer(callback, delegate
		{
			string tUserId = (string)Account()["id"];
			PlayerPrefs.SetString(TokenKey, "stand-in-token-" + tUserId);
			return new JsonObject { ["user_id"] = tUserId, ["access_token"] = AccessToken, ["granted_scopes"] = scope }.ToJsonString();
		});
	}

	public static void Logout()
	{
		PlayerPrefs.DeleteKey(TokenKey);
		mAnswers.Drop();
	}

	public static void API(string query, Facebook.HttpMethod method, FacebookDelegate callback = null, Dictionary<string, string> formData = null)
	{
		Answer(callback, delegate { return Query(query, method); }, ReadWait);
	}

	public static void API(string query, Facebook.HttpMethod method, FacebookDelegate callback, WWWForm formData)
	{
		Answer(callback, delegate { return Query(query, method); }, ReadWait);
	}

	public static void AppRequest(string message, string[] to = null, string filters = "", string[] excludeIds = null, int? maxRecipients = null, string data = "", string title = "", FacebookDelegate callback = null)
	{
		Send("FB.AppRequest message=\"" + message + "\" to=\"" + Join(to) + "\" filters=\"" + filters + "\" excludeIds=\"" + Join(excludeIds)
			+ "\" maxRecipients=\"" + maxRecipients + "\" data=\"" + data + "\" title=\"" + title + "\"", callback);
	}

	public static void Feed(string toId = "", string link = "", string linkName = "", string linkCaption = "", string linkDescription = "", string picture = "", string mediaSource = "",
		string actionName = "", string actionLink = "", string reference = "", Dictionary<string, string[]> properties = null, FacebookDelegate callback = null)
	{
		Send("FB.Feed toId=\"" + toId + "\" link=\"" + link + "\" linkName=\"" + linkName + "\" linkCaption=\"" + linkCaption + "\" linkDescription=\"" + linkDescription
			+ "\" picture=\"" + picture + "\"", callback);
	}

	static void Send(string pLine, FacebookDelegate pCallBack)
	{
		Debug.Log(pLine);
		Sent.Add(pLine);
		Answer(pCallBack, delegate { return new JsonObject { ["sent"] = Sent.Count }.ToJsonString(); });
	}

	// Only "/me?fields=a,b.c(...)" is answered: the account's id and the named top-level fields of it.
	static string Query(string pQuery, Facebook.HttpMethod pMethod)
	{
		if (!IsLoggedIn)
		{
			throw new InvalidOperationException("Not logged in");
		}
		if (pMethod != Facebook.HttpMethod.GET || !pQuery.StartsWith("/me?fields="))
		{
			throw new NotSupportedException("The Facebook stand-in has no network for " + pMethod + " " + pQuery);
		}
		string tFields = pQuery.Substring("/me?fields=".Length).Split('&')[0];
		while (tFields.Contains("("))
		{
			tFields = Regex.Replace(tFields, @"\([^()]*\)", string.Empty);
		}
		JsonObject tAccount = Account();
		JsonObject tAnswer = new JsonObject { ["id"] = tAccount["id"].DeepClone() };
		foreach (string tField in tFields.Split(','))
		{
			string tName = tField.Split('.')[0];
			if (tAccount[tName] != null)
			{
				tAnswer[tName] = tAccount[tName].DeepClone();
			}
		}
		return tAnswer.ToJsonString();
	}

	static JsonObject Account()
	{
		return JsonNode.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Facebook", "account.json"))).AsObject();
	}

	static string Join(string[] pIds)
	{
		return pIds == null ? string.Empty : string.Join(",", pIds);
	}

	// The answer is worked out when it is handed over; a failure becomes the result's Error.
	static void Answer(FacebookDelegate pCallBack, Func<string> pAnswer, float pWait = 0f)
	{
		if (mAnswers == null)
		{
			throw new InvalidOperationException("FB.Init has not been called");
		}
		mAnswers.Later(delegate
		{
			FBResult tResult;
			try
			{
				tResult = new FBResult(pAnswer(), null);
			}
			catch (Exception e)
			{
				tResult = new FBResult(null, e.Message);
			}
			if (pCallBack != null)
			{
				pCallBack(tResult);
			}
		}, pWait);
	}
}
