/*
 * Calls OnlineInterfaceHandler.SendRequest directly and steps the engine frames the answer needs.
 * Every callback is recorded as "type reply", and the last data list is kept. Each test starts on
 * a fresh prefs file that pings 127.0.0.1. The tests cover the login sequence, JSON encoding and
 * how the score board keeps and ranks scores.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// The online services as the game's screens ask for them: OnlineInterfaceHandler (Facebook through
// OnlineSocialHandler, the App42 score board through OnlineDataHandler).
public class OnlineServicesTests : PlayerTest
{
	const string Key = "PSCLevelScore1";
	/// <summary>
	/// Every callback in order, as "requestType reply".
	/// </summary>
	readonly List<string> replies = new List<string>();
	IList<UserData> data;

	public OnlineServicesTests()
	{
		Host.Reset(prefs);
		PlayerPrefs.SetString("PingAddress", "127.0.0.1");
	}

	void Send(eONLINE_REQ_TYPE type, string str = null, string key = null, int frames = 10)
	{
		// The callback fires asynchronously, so the frames run afterwards give it time to arrive
		// before anything is asserted.
		OnlineInterfaceHandler.Instance.SendRequest(type, str, (r, t, d) => { replies.Add(t + " " + r); data = d; }, key);
		Host.Frames(frames);
	}

	[Fact]
	public void LoginReadsTheProfileAndSplitsFriendsByInstalled()
	{
		PlayerPrefs.SetInt("LoggedInStatus", 2);	// saved as signed in, but the SDK holds no token: the profile read fails
		Send(eONLINE_REQ_TYPE.LOGIN, frames: 150);
		Send(eONLINE_REQ_TYPE.LOGIN, frames: 90);	// the profile is read, then the token ends before the friends are
		PlayerPrefs.DeleteKey("FB.AccessToken");
		Host.Frames(60);
		// The five replies come from all three logins together: the one with no token, the one
		// whose token is removed mid-way, and a clean one.
		Send(eONLINE_REQ_TYPE.LOGIN, frames: 150);
		Assert.Equal(new[] { "NO_INTERNET_CONNECTION Logged In", "LOGIN LoginSuccess", "NO_INTERNET_CONNECTION Logged In", "LOGIN LoginSuccess", "LOGIN Logged In" }, replies);
		Assert.Equal(2, PlayerPrefs.GetInt("LoggedInStatus"));
		OnlineSocialHandler social = OnlineSocialHandler.Instance;
		Assert.Equal("1000001 Holly", social.GetCurrentUserId() + " " + social.GetCurrentUserData()._UserName);
		// App friends and non-app friends are split by whether they have the game installed, each
		// listed sorted by name.
		Assert.Equal(new[] { "Ivy", "Noel", "Robin" }, social.GetAppFriendsData().Select(u => u._UserName));
		Assert.Equal(new[] { "Carol", "Gabriel", "Nick" }, social.GetNonAppFriendsData().Select(u => u._UserName));
	}

	[Fact]
	public void JsonEncodesNullsGenericListsArraysAndDecimals()
	{
		// Null must encode as null, a generic list and an array as JSON arrays, and a decimal as a
		// number.
		Assert.Equal("{\"a\":null,\"b\":[1,2],\"c\":[\"x\",null],\"d\":1.5}", FBKit.JSONObjectExt.encode(new Dictionary<string, object>
			{ { "a", null }, { "b", new List<int> { 1, 2 } }, { "c", new[] { "x", null } }, { "d", 1.5m } }));
	}

	[Fact]
	public void ScoreBoardKeepsTheBestScoreAndRanksItAmongAppFriends()
	{
		Send(eONLINE_REQ_TYPE.LOGIN, frames: 150);
		board.SaveUserScore(Key, "1000002", 300, new Keep());
		board.SaveUserScore(Key, "1000003", 100, new Keep());
		board.SaveUserScore(Key, "1000005", 900, new Keep()); // not an app friend
		Send(eONLINE_REQ_TYPE.UPDATE_VALUE_TO_SERVER, "150", Key);
		Send(eONLINE_REQ_TYPE.UPDATE_VALUE_TO_SERVER, "200", Key);
		// Of 150, 200 and 120 only the best, 200, stays stored for 1000001.
		Send(eONLINE_REQ_TYPE.UPDATE_VALUE_TO_SERVER, "120", Key);
		Keep mine = new Keep();
		board.GetScoresByUser(Key, "1000001", mine);
		Assert.Equal(new[] { 200.0 }, mine.game.GetScoreList().Select(s => s.GetValue()));

		Send(eONLINE_REQ_TYPE.GET_TOP_N_RANKING_LIST, "5", Key);
		// Skip(2) passes over the login's two replies.
		Assert.Equal(Enumerable.Repeat("UPDATE_VALUE_TO_SERVER ScoreSaved", 3).Append("GET_TOP_N_RANKING_LIST GetScoreCompleted"), replies.Skip(2));
		// 1000005's 900 is left out because that player is not an app friend, so ranks run 1 to 3
		// over friends only.
		Assert.Equal(new[] { "1 Ivy 300", "2 Holly 200", "3 Noel 100" }, data.Select(u => u._UserRank + " " + u._UserName + " " + u._UserScore));
	}
}
