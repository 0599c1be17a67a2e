using System;
using System.Linq;
using com.shephertz.app42.paas.sdk.csharp.game;
using UnityEngine;
using Xunit;

// The GamePlay scene as the player reaches it: a level chosen on the menu, then played by taps and drags.
public class GamePlayTests : PlayerTest
{
	/// <summary>From the player's start: past the menu tutorial, the level page, the level's icon, Play.</summary>
	string Play(int level)
	{
		StartOnMainMenu();
		Player.Run("tap Play");
		Player.Run("tap Icon" + level);
		Player.Run("tap Play");
		return Player.Run("show");
	}

	/// <summary>The screen point of a world point, as the player's commands take it.</summary>
	static string Px(float x, float y)
	{
		return FormattableString.Invariant($"{(x + 4) * 80} {(y + 6) * 80}");
	}
	static Block[] Bricks() { return Host.Objects.Select(g => g.GetComponent<Block>()).Where(b => b != null && b.gameObject.tag == "block").ToArray(); }
	static Ball[] Balls() { return Host.Objects.Select(g => g.GetComponent<Ball>()).Where(b => b != null).ToArray(); }
	static Transform Paddle() { return GameObject.Find("Paddle").transform; }

	/// <summary>Launches the ball straight up, then drags the paddle away so that the ball falls past it.</summary>
	static void LoseBall()
	{
		float x = Paddle().position.x;
		Player.Run("click " + Px(x, 0));
		Player.Run("drag " + Px(x, -4.5f) + " " + Px(x > 0 ? -2 : 2, -4.5f));
		Player.Run("wait 1");
	}

	/// <summary>Plays until no brick is left: a ball on the paddle is sent at the lowest brick, then the paddle is held under the lowest ball.</summary>
	static void ClearLevel()
	{
		for (int i = 0; i < 60 * 300 && Bricks().Length > 0; i++)
		{
			Ball ball = Balls().OrderBy(b => b.transform.position.y).FirstOrDefault();
			if (ball != null && ball.isAttachedToPaddle())
			{
				Input.ReleaseMouse();
				Host.Frame();
				// aimed 3 units towards it: a release in the top-right corner never launches
				Vector3 brick = Bricks().OrderBy(k => k.transform.position.y).First().transform.position;
				Input.SetMouse(Camera.main.WorldToScreenPoint((brick - ball.transform.position).normalized * 3 + ball.transform.position));
				Input.PressMouse();
				Host.Frame();
				Input.ReleaseMouse();
				Host.Frame();
				Input.SetMouse(Camera.main.WorldToScreenPoint(Paddle().position));
				Input.PressMouse();
			}
			else if (ball != null)
			{
				Input.SetMouse(Camera.main.WorldToScreenPoint(new Vector3(ball.transform.position.x, Paddle().position.y, 0)));
				Input.HoldMouse();
			}
			Host.Frame();
		}
		Input.ReleaseMouse();
		Host.Frame();
	}

	[Fact]
	public void ALevelLoadsItsBricksThePaddleFollowsADragAndTheLaunchedBallBreaksBricksForScore()
	{
		string s = Play(1);
		Assert.Contains("scene: GamePlay", s);
		Assert.Contains("screen: GUIGameplay", s);
		Assert.Equal(8, Bricks().Length);
		Assert.True(Balls().Single().isAttachedToPaddle());

		Player.Run("drag " + Px(0, -4.5f) + " " + Px(2, -4.5f));
		Assert.Equal(2f, Paddle().position.x, 0);
		Assert.Equal(2f, Balls().Single().transform.position.x, 0);
		Player.Run("drag " + Px(2, -4.5f) + " " + Px(0, -4.5f));

		// Launched a little right of straight up: the bricks send it down, the paddle's edge pushes it to a wall.
		Player.Run("click " + Px(.5f, 0));
		bool wall = false, paddle = false;
		Vector3 v = Balls().Single().rigidbody.velocity;
		for (int i = 0; i < 300; i++)
		{
			Host.Frame();
			Ball ball = Balls().Single();
			Vector3 w = ball.rigidbody.velocity;
			wall |= w.x * v.x < 0 && Mathf.Abs(ball.transform.position.x) > 3.5f;
			paddle |= v.y < 0 && w.y > 0 && ball.transform.position.y < -3.5f;
			v = w;
		}
		Assert.True(wall && paddle);
		Assert.True(Bricks().Length < 8);
		int score = GameplayHandler.Instance.Score;
		Assert.True(score > 0);
		Assert.Contains("Level/LevelScore: " + score, Player.Run("show"));
	}

	[Fact]
	public void TapControlChosenInSettingsMovesTheLaunchedBallsPaddleTowardThePressedHalf()
	{
		StartOnMainMenu();
		Player.Run("tap Settings");
		string[] tabs = { "TapTD", "TapTD", "DargControlTD", "DargControlTD", "TapTD" };	// the tab in use changes nothing
		Assert.Equal("1 1 0 0 1", string.Join(" ", tabs.Select(t => { Player.Run("tap " + t); return PlayerPrefs.GetInt("TapControl"); })));
		Play(2);
		Player.Run("click " + Px(0, 0));
		Player.Run("drag 600 100 600 100");
		Assert.True(Paddle().position.x > .5f);
	}

	/// <summary>Game time from the step that turns the effect on to the step that turns it off.</summary>
	static float Lasts(Func<bool> on)
	{
		for (int i = 0; i < 300 && !on(); i++)
			Host.Frame();
		Assert.True(on());
		float t = Time.time;
		for (int i = 0; i < 1200 && on(); i++)
			Host.Frame();
		return Time.time - t;
	}

	[Fact]
	public void CaughtDropsCountCandyHatAndSocksAndEachPowerUpEndsAfterItsTime()
	{
		StartOnMainMenu();
		for (int level = 4; level <= 10; level++)
			PlayerPrefs.SetInt("levelStatus" + level, 1);
		Player.Run("tap Play");
		Func<Ball> b = () => Balls().First();
		Func<float> paddle = () => Paddle().GetComponent<CapsuleCollider>().height;
		Func<bool>[] on = {
			() => paddle() > 3,
			() => paddle() < 2,
			() => b().transform.localScale.x > 1.2f,
			() => b().transform.localScale.x < .8f,
			() => b().renderer.material == GameObject.Find("BallManager").GetComponent<BallManager>().GetPowerUpTexture(1),
			() => Time.timeScale < 1,
			() => b().GetComponent<BallAcid>() != null,
			() => Balls().Length == 3 };
		// Levels 1-10 hold a different drop in the brick straight over the paddle: the power-ups above in turn, then
		// a hat (9) and socks (10). Level 3 holds the multiple balls there and, 1.2 to the left, the acid ball (an acid
		// brick drops it only up to level 3). A tap on the ball sends it up into that brick; the drop falls onto the paddle.
		int[] levels = { 1, 2, 4, 5, 6, 7, 3, 3, 9, 10 };
		for (int i = 0; i < levels.Length; i++)
		{
			Player.Run("tap Icon" + levels[i]);
			Player.Run("tap Play");
			if (i == 6)
				Player.Run("drag " + Px(0, -4.5f) + " " + Px(-1.2f, -4.5f));
			Input.SetMouse(Camera.main.WorldToScreenPoint(b().transform.position));	// pressed and released by hand: the time counts from here
			Input.PressMouse();
			Host.Frame();
			Input.ReleaseMouse();
			if (i < on.Length)
				Assert.InRange(Lasts(on[i]), i == 7 ? 0 : 9.9f, 11.2f);	// multiple balls last until one is lost
			else
				Player.Run("wait 3");
			int caps = PlayerPrefs.GetInt("cap"), socks = PlayerPrefs.GetInt("socks");
			Player.Run("tap Pause");	// candies become coins at the pause
			Player.Run("tap LevelPage");	// hats and socks are totalled on leaving
			Assert.True(i != 8 || PlayerPrefs.GetInt("cap") > caps);
			Assert.True(i != 9 || PlayerPrefs.GetInt("socks") > socks);
		}
		Assert.True(PlayerPrefs.GetInt("candyFromPaddle") > 0);
		Assert.Equal(2000 + PlayerPrefs.GetInt("candyFromPaddle"), CurrencyHandler.Instance.Currency);
	}

	[Fact]
	public void TheSlowBallIsHeardAtHalfPitch()
	{
		Play(2);	// the slow ball's brick 1.2 left of the paddle
		Player.Run("drag " + Px(0, -4.5f) + " " + Px(-1.2f, -4.5f));
		Player.Run("click " + Px(-1.2f, -2));
		Assert.Contains("Audio: play plasticObjects (pitch 0.5)", Player.Run("wait 3"));
		// a sound manager built while the music box is away still pauses and resumes the slowed effects
		GameObject.Destroy(GameObject.Find("SoundManagerImplementation"));
		GameObject.Find("MusicBox").SetActive(false);
		Assert.Contains("screen: GUIPause", Player.Run("tap Pause") + Player.Run("show"));
		Assert.Contains("(pitch 0.5)", Player.Run("tap Resume") + Player.Run("wait 6"));
	}

	[Fact]
	public void TheLastBrickGoneShowsLevelCompleteSavesTheBestOpensTheNextAndItsButtonsReplayGoOnAndLeave()
	{
		Play(1);
		ClearLevel();
		Player.Run("wait 2");
		Assert.True(Host.Objects.Count(g => g.name == "Candy(Clone)" && g.activeSelf) > 1);	// the candy shower
		Player.Run("wait 8");
		string s = Player.Run("show");
		Assert.Contains("screen: GUILevelCompletes", s);
		int score = CommonClass._CurrentLevelScore;
		Assert.Contains("GUILevelCompletes/Score: " + score, s);
		Assert.Contains("GUILevelCompletes/HighScore: " + score, s);
		Assert.Equal(score, PlayerPrefs.GetInt("levelScore1"));
		Assert.Equal(1, PlayerPrefs.GetInt("levelStatus2"));
		Assert.Equal(CommonClass._StarsInlevel, PlayerPrefs.GetInt("StarCount1"));
		Assert.True(CommonClass._StarsInlevel > 0);

		// Restart: level 1 again in the same scene, and it completes again.
		Assert.Contains("Level/LevelScore: 0", Player.Run("tap Restart") + Player.Run("show"));
		Assert.Equal(8, Bricks().Length);
		ClearLevel();
		Player.Run("wait 10");
		Assert.Contains("screen: GUILevelCompletes", Player.Run("show"));

		// Next Level: level 2 in the same scene, then Home from its result to the level page.
		Player.Run("tap NextLevel");
		Assert.Equal(2, CommonClass._LevelSelectedButton);
		Assert.Equal(13, Bricks().Length);
		ClearLevel();
		Player.Run("wait 10");
		Assert.Contains("GUILevelCompletes/LevlNum: Level 2", Player.Run("show"));
		s = Player.Run("tap Home") + Player.Run("show");
		Assert.Contains("scene: Menu", s);
		Assert.Contains("screen: GuiLevelSelection", s);
	}

	[Fact]
	public void ALostBallCostsTheSpareLifeThenContinueForCoinsOrTheLevelFailsAndItsButtonsReplayOrLeave()
	{
		Play(2);
		PlayerPrefs.SetInt("Currency", 150);
		LoseBall();
		Assert.Contains("Life: x 0", Player.Run("show"));
		Assert.True(Balls().Single().isAttachedToPaddle());
		LoseBall();
		Assert.Contains("screen: GUIContinue", Player.Run("show"));

		// The first continue ever tells its story, then asks 50 x level x continues = 100.
		Player.Run("tap NextButton"); Player.Run("tap NextButton"); Player.Run("tap NextButton");
		Assert.Contains("Get Extra life / to Continue  /        100", Player.Run("show"));
		string s = Player.Run("tap OkButton") + Player.Run("show");
		Assert.Contains("screen: GUIGameplay", s);
		Assert.Contains("coins: 50", s);
		Assert.True(Balls().Single().isAttachedToPaddle());

		// The second costs 200: too few coins, so the store and free coins are offered; Skip fails the level.
		LoseBall();
		Assert.Contains("200", Player.Run("show"));
		s = Player.Run("tap GetLifeButton") + Player.Run("show");
		Assert.Contains("BuyButton", s);
		Assert.Contains("FreeCoinButton", s);
		Assert.Contains("screen: GUILevelFailed", Player.Run("tap SkipButton") + Player.Run("show"));

		s = Player.Run("tap Restart") + Player.Run("show");
		Assert.Contains("screen: GUIGameplay", s);
		Assert.Contains("Level/LevelScore: 0", s);
		Assert.Contains("Life: x 1", s);
		Assert.Equal(13, Bricks().Length);

		// Left to run out, the continue count-up fails the level too; Level Page goes back to the menu.
		LoseBall();
		LoseBall();
		Player.Run("wait 12");
		Assert.Contains("screen: GUILevelFailed", Player.Run("show"));
		s = Player.Run("tap LevelPage") + Player.Run("show");
		Assert.Contains("scene: Menu", s);
		Assert.Contains("screen: GuiLevelSelection", s);
	}

	[Fact]
	public void PauseStopsPlayResumeCountsDownAndGoesOnRestartReplaysAndLevelPageLeaves()
	{
		Play(1);
		Player.Run("click " + Px(0, 0));
		Player.Run("wait 1");	// the ball in flight among the bricks
		Assert.Contains("screen: GUIPause", Player.Run("tap Pause") + Player.Run("show"));
		Assert.Equal(0f, Time.timeScale);
		Vector3 at = Balls().Single().transform.position;
		Player.Run("wait 1");
		Assert.Equal(at, Balls().Single().transform.position);

		Player.Run("tap Resume");
		Player.Run("wait 3");
		Assert.Contains("screen: GUIGameplay", Player.Run("show"));
		Assert.Equal(1f, Time.timeScale);
		Assert.NotEqual(at, Balls().Single().transform.position);

		Player.Run("tap Pause");
		string s = Player.Run("tap Restart") + Player.Run("show");
		Assert.Contains("screen: GUIGameplay", s);
		Assert.Contains("Level/LevelScore: 0", s);
		Assert.Equal(8, Bricks().Length);
		Assert.True(Balls().Single().isAttachedToPaddle());

		Player.Run("tap Pause");
		s = Player.Run("tap LevelPage") + Player.Run("show");
		Assert.Contains("scene: Menu", s);
		Assert.Contains("screen: GuiLevelSelection", s);
	}

	[Fact]
	public void Level40CompletedShowsGameOverWhoseNextStepsEndOnTheGameCompletedScreen()
	{
		StartOnMainMenu();
		PlayerPrefs.SetInt("levelStatus40", 1);
		Player.Run("tap Play");
		Player.Run("drag 500 480 100 480");	// the second page of icons
		Player.Run("tap Icon40");
		Player.Run("tap Play");
		ClearLevel();
		Player.Run("wait 10");
		Assert.Contains("screen: GUIGameOver", Player.Run("show"));
		Assert.True(PlayerPrefs.GetInt("levelScore40") > 0);
		Player.Run("tap NextButton");
		Player.Run("tap NextButton");
		string s = Player.Run("tap NextButton") + Player.Run("show");
		Assert.Contains("screen: GUIGameGompletes", s);
		Assert.Contains("GUIGameGompletes/LevlNum: Level 40", s);
		Assert.True(PlayerPrefs.GetInt("StarCount40") > 0);
	}

	[Fact]
	public void TheFirstLevelAfterTheMenuTutorialShowsTheInGameTutorialWhichEndsOnPlay()
	{
		Player.Start(prefs);
		PlayerPrefs.SetInt("CollectedFirstGift", 1);
		foreach (string b in new[] { "Next", "Ok", "Next", "Next", "Next", "Next", "Next", "Next", "Ok", "Next" })
			Player.Run("tap " + b + "Button");
		string s = Player.Run("show");
		Assert.Contains("scene: GamePlay", s);
		Assert.Contains("screen: GUITutorialGA1", s);
		Assert.Equal(0, PlayerPrefs.GetInt("Tutorial"));
		for (int i = 0; i < 7; i++)
			Player.Run("tap NextButton");
		Assert.Contains("screen: GUIGameplay", Player.Run("show"));
		Assert.Equal(1, PlayerPrefs.GetInt("Tutorial"));
	}

	[Fact]
	public void OnTheResultScreenLoginSavesTheBestScoreFillsTheFriendsRankingAndShareAndInviteReachFacebook()
	{
		board.SaveUserScore("PSCLevelScore1", "1000002", 90000, new Keep());
		Play(1);
		ClearLevel();
		Player.Run("wait 10");
		Assert.Contains("screen: GUILevelCompletes", Player.Run("show"));
		int coins = CurrencyHandler.Instance.Currency;

		string s = Player.Run("tap login") + Player.Run("wait 3") + Player.Run("show");
		Assert.True(FB.IsLoggedIn);
		Assert.Equal(coins + 1000, CurrencyHandler.Instance.Currency);
		Game.Score mine = board.GetLastScoreByUser("PSCLevelScore1", "1000001").GetScoreList().Single();
		Assert.Equal(PlayerPrefs.GetInt("levelScore1"), (int)mine.GetValue());
		Assert.Contains("Ivy", s);
		Assert.Contains("Holly", s);

		int sent = FB.Sent.Count;
		Player.Run("tap FbShare");
		Player.Run("tap FbInvite");
		Assert.StartsWith("FB.Feed", FB.Sent[sent]);
		Assert.StartsWith("FB.AppRequest", FB.Sent[sent + 1]);
	}
}
