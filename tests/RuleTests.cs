/*
 * Covers the game rules and error paths the screen tests leave untaken: every level layout, the
 * star formula, the continue limit, the bonus timer after a long absence, pack unlock buttons, and
 * the ranking replies. Most tests start a level through the menus, set state in PlayerPrefs or on
 * the live components, then drive the game with taps, clicks, drags and waits.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// The rules, branches and error paths the jobs rest on that the job tests leave untaken.
public class RuleTests : PlayerTest
{
	/// <summary>
	/// Goes from a fresh start through the level selection into the game of the given level.
	/// </summary>
	void Play(int level)
	{
		StartOnMainMenu();
		Player.Run("tap Play");
		Player.Run("tap Icon" + level);
		Player.Run("tap Play");
	}

	/// <summary>Launches the ball straight up and drags the paddle away from under it.</summary>
	static void LoseBall()
	{
		// Screen x is the paddle's world x shifted by 4 and scaled by 80, so a paddle at 0 sits at
		// pixel 320.
		int x = (int)((GameObject.Find("Paddle").transform.position.x + 4) * 80);
		Player.Run("click " + x + " 480");
		// Drags to 160 when the paddle is right of centre and to 480 otherwise, so it always moves
		// away from under the ball.
		Player.Run("drag " + x + " 120 " + (x > 320 ? 160 : 480) + " 120");
		Player.Run("wait 1");
	}

	[Fact]
	public void EveryLevelLayoutBuildsOneBrickPerElementInsideTheWallsWorthAStar()
	{
		Play(1);
		for (int n = 1; n <= 40; n++)
		{
			CommonClass._LevelSelectedButton = n;
			// Rebuilds the pattern for each level without leaving the scene, then one frame lets
			// the bricks appear.
			GUIHandler._instance.SetLevel();
			Host.Frame();
			Transform[] bricks = GameObject.Find("Pattern").transform.Cast<Transform>().ToArray();
			// The expected brick count is how many times "<Element" occurs in the level's text
			// asset.
			int elements = ((TextAsset)Resources.Load("Levels/Level" + n)).text.Split("<Element").Length - 1;
			Assert.True(elements > 0 && bricks.Length == elements && bricks.All(b => b.GetComponent<Block>() != null
				&& Mathf.Abs(b.position.x) < 3.5f && b.position.y > 0 && b.position.y < 6), "level " + n);
			// clearing every brick earns a star
			Assert.True(bricks.Sum(b => b.GetComponent<Block>().GetScore()) >= LevelScoreData._instance.GetlevelTotalScore(n) * 1.25f, "level " + n);
		}
		// a brick that swings from its own angle (not the centre) keeps its tilt about x and y
		Transform brick = GameObject.Find("Pattern").transform.Cast<Transform>().First();
		// Sets a tilt about x and y, then checks that the swing leaves both angles in place.
		brick.eulerAngles = new Vector3(10, 20, 0);
		GameObject.Find("LevelHandler").GetComponent<LevelHandler>().SetMoveHalfAngle(brick.gameObject, 10, 1, 0, 0, 30, true, false);
		Host.Frames(2);
		Assert.Equal(10f, brick.eulerAngles.x, 1);
		Assert.Equal(20f, brick.eulerAngles.y, 1);
	}

	[Fact]
	public void StarsAreTheScoreOverAQuarterMoreThanTheLevelTotalUpToThreeTheSavedOnesOnlyRiseAndContinuesReset()
	{
		Play(1);	// level 1 totals 12400: a star for each 15500
		PlayerPrefs.SetInt("ContinueCount", 3);
		LevelMag level = GameObject.Find("Level").GetComponent<LevelMag>();
		// Each case is score, stars for this run, and stars saved. 15499 is one short of a star,
		// so the saved 2 stays, and 99999 is capped at 3.
		foreach (int[] c in new[] { new[] { 31000, 2, 2 }, new[] { 15499, 0, 2 }, new[] { 99999, 3, 3 } })
		{
			level.SetScore(c[0]);
			level.ClearAllElements();	// the last brick gone
			Assert.Contains("screen: GUILevelCompletes", Player.Run("wait 10") + Player.Run("show"));
			Assert.Equal(c[1], CommonClass._StarsInlevel);
			Assert.Equal(c[2], PlayerPrefs.GetInt("StarCount1"));
			// Finishing the level puts the continue count back to 1.
			Assert.Equal(1, PlayerPrefs.GetInt("ContinueCount"));
			Player.Run("tap Restart");
		}
	}

	[Fact]
	public void TheThirdContinueIsTheLastThenTheScreenOffersNoneAndNextFailsTheLevel()
	{
		Play(2);
		PlayerPrefs.SetInt("FirstContinue", 1);
		PlayerPrefs.SetInt("ContinueCount", 3);
		PlayerPrefs.SetInt("Currency", 1000);
		LoseBall();
		LoseBall();
		string s = Player.Run("show");
		// The continue screen asks 300 coins and offers no extra-life button.
		Assert.True(s.Contains("Continue  /        300") && !s.Contains("GetLifeButton"));
		Assert.Contains("screen: GUIGameplay", Player.Run("tap OkButton") + Player.Run("show"));
		LoseBall();
		// The next lost ball reaches the limit message, and Next fails the level. Only one
		// continue was paid (1000 - 300 = 700).
		Assert.Contains("You can't / continue a level / more than 3 times", Player.Run("show"));
		Assert.Contains("screen: GUILevelFailed", Player.Run("tap NextButton") + Player.Run("show"));
		Assert.Equal(700, CurrencyHandler.Instance.Currency);
		Assert.Equal(1, PlayerPrefs.GetInt("ContinueCount"));
	}

	[Fact]
	public void AnAbsenceOfThreeDaysRestartsTheFullBonusWait()
	{
		StartOnMainMenu();
		Host.Reset(prefs);	// the player quits for three days, 100 s short of the gift
		PlayerPrefs.SetInt("TimeRemaining", 100);
		// Dates the last visit three days back, which must reset TimeRemaining to the full hour
		// instead of the 100 s left. The range allows for seconds that pass during the start.
		PlayerPrefs.SetString("TimeBefore", "" + (DateTime.Now.Ticks - 3 * 86400 * TimeSpan.TicksPerSecond));
		Player.Start(prefs);
		Assert.InRange(PlayerPrefs.GetInt("TimeRemaining"), 3590, 3600);
	}

	[Fact]
	public void APackButtonHidesWhenEveryLevelOfItsPackIsOpen()
	{
		StartOnMainMenu();
		for (int n = 4; n < 40; n++)
			PlayerPrefs.SetInt("levelStatus" + n, 1);
		Player.Run("tap Play");
		Assert.Null(GameObject.Find("UnlockLevel20"));
		// Swipes left to the second page of levels.
		Player.Run("drag 500 480 100 480");
		Assert.NotNull(GameObject.Find("UnlockLevel40"));	// level 40 is still locked
	}

	[Fact]
	public void RankingRequestsLoggedOutOrFailingAnswerSoAndAPlayerBelowTheTopGetsTheTopAndHisNeighbours()
	{
		Host.Reset(prefs);
		PlayerPrefs.SetString("PingAddress", "127.0.0.1");
		List<string> replies = new List<string>();
		OnlineInterfaceHandler.ReceivedCallBack keep = (r, t, d) =>
			replies.Add(t + " " + r + (d == null ? "" : ": " + string.Join(", ", d.Select(u => u._UserRank + " " + u._UserName))));
		Action<eONLINE_REQ_TYPE, string, string> send = (type, str, key) =>
		{
			OnlineInterfaceHandler.Instance.SendRequest(type, str, keep, key);
			Host.Frames(150);
		};
		send(eONLINE_REQ_TYPE.GET_TOP_N_RANKING_LIST, "5", "PSCLevelScore1");
		// Both requests are sent before login, so each gets a not-connected reply.
		send(eONLINE_REQ_TYPE.UPDATE_VALUE_TO_SERVER, "100", "PSCLevelScore1");
		send(eONLINE_REQ_TYPE.LOGIN, null, null);
		send(eONLINE_REQ_TYPE.GET_TOP_N_RANKING_LIST, "5", null);	// no board name: the board answers with an error
		// Sets four scores with 1000001 (Holly) last, at 50.
		foreach (string[] s in new[] { new[] { "1000002", "300" }, new[] { "1000003", "200" }, new[] { "1000004", "100" }, new[] { "1000001", "50" } })
			board.SaveUserScore("PSCLevelScore1", s[0], int.Parse(s[1]), new Keep());
		// Below the top, the reply holds rank 1 plus the player and the one above.
		send(eONLINE_REQ_TYPE.GET_TOP_N_RANKING_LIST, "4", "PSCLevelScore1");	// Holly last of four
		board.SaveUserScore("PSCLevelScore1", "1000001", 150, new Keep());	// now third of four
		send(eONLINE_REQ_TYPE.GET_TOP_N_RANKING_LIST, "3", "PSCLevelScore1");
		board.SaveUserScore("PSCLevelScore2", "1000002", 10, new Keep());	// a level Holly has no score on
		board.SaveUserScore("PSCLevelScore2", "1000003", 5, new Keep());
		// On a level where 1000001 has no score, only the friends who do are returned.
		send(eONLINE_REQ_TYPE.GET_TOP_N_RANKING_LIST, "3", "PSCLevelScore2");
		// an answer that holds an id who is no app friend (1000005), Holly last
		OnlineSocialHandler.Instance.SetSortedListofAppFriends(new[] { "1000002", "1000005", "1000003", "1000004", "1000001" }
			.Select(id => new ScoreData { _ScoreUserId = id }).ToList());
		Assert.Equal(new[] {
			"NO_INTERNET_CONNECTION GetTopNRankNotConnected",
			"NO_INTERNET_CONNECTION UpdateNotConnected",
			"GET_TOP_N_RANKING_LIST NoScore",
			"GET_TOP_N_RANKING_LIST GetScoreCompleted: 1 Ivy, 3 Robin, 4 Holly",
			"GET_TOP_N_RANKING_LIST GetScoreCompleted: 2 Noel, 3 Holly, 4 Robin",
			"GET_TOP_N_RANKING_LIST GetScoreCompleted: 1 Ivy, 2 Noel",
			"GET_TOP_N_RANKING_LIST GetScoreCompleted: 4 Robin, 5 Holly" },
			replies.Where(r => !r.StartsWith("LOGIN")));
	}
}
