using System;
using System.IO;
using System.Linq;
using com.shephertz.app42.paas.sdk.csharp;
using com.shephertz.app42.paas.sdk.csharp.game;
using UnityEngine;
using Xunit;

// The GamePlay scene as the player reaches it: a level chosen on the menu, then played by taps and drags.
public class GamePlayTests
{
	readonly string prefs = Path.Combine(Path.GetTempPath(), "gameplay-" + Guid.NewGuid() + ".txt");

	/// <summary>From the player's start: past the menu tutorial, the level page, the level's icon, Play.</summary>
	string Play(int level)
	{
		Player.Start(prefs);
		Player.Run("tap SkipButton");
		Player.Run("tap Play");
		Player.Run("tap Icon" + level);
		Player.Run("tap Play");
		return Player.Run("show");
	}

	static string Px(float x, float y)
	{
		return ((x + 4) * 80).ToString(System.Globalization.CultureInfo.InvariantCulture) + " " + ((y + 6) * 80).ToString(System.Globalization.CultureInfo.InvariantCulture);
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

	/// <summary>
	/// Plays until no brick is left: aims each ball on the paddle at the lowest brick (3 units that way, clear of
	/// the top-right corner where a release never launches) and keeps the paddle held under the lowest ball.
	/// </summary>
	static void ClearLevel()
	{
		bool held = false;
		for (int i = 0; i < 60 * 300 && Bricks().Length > 0; i++)
		{
			Ball[] balls = Balls();
			if (balls.Length == 0 || !Paddle().gameObject.activeSelf)
				Host.Frame();
			else if (balls[0].isAttachedToPaddle())
			{
				if (held)
					Input.ReleaseMouse();
				else
				{
					Vector3 d = (Bricks().OrderBy(k => k.transform.position.y).First().transform.position - balls[0].transform.position).normalized * 3 + balls[0].transform.position;
					Input.SetMouse(Camera.main.WorldToScreenPoint(d));
					Input.PressMouse();
					Host.Frame();
					Input.ReleaseMouse();
				}
				held = false;
				Host.Frame();
			}
			else
			{
				Vector3 at = Paddle().position;
				if (held)
					at.x = balls.OrderBy(b => b.transform.position.y).First().transform.position.x;
				Input.SetMouse(Camera.main.WorldToScreenPoint(at));
				if (held)
					Input.HoldMouse();
				else
					Input.PressMouse();
				held = true;
				Host.Frame();
			}
		}
		if (held)
		{
			Input.ReleaseMouse();
			Host.Frame();
		}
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
		Assert.Empty(Host.Errors);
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
		Play(1);
		Transform paddle = Paddle();
		CapsuleCollider capsule = paddle.GetComponent<CapsuleCollider>();
		// A tap on the ball launches it straight up into the brick over the paddle, which drops a paddle expander.
		Ball ball = Balls().Single();
		Input.SetMouse(Camera.main.WorldToScreenPoint(ball.transform.position));
		Input.PressMouse();
		Host.Frame();
		Input.ReleaseMouse();
		Assert.InRange(Lasts(() => capsule.height > 3), 9.9f, 10.1f);

		// The paddle steps aside and the ball falls past it: level 1 gives a new one on the paddle.
		Player.Run("drag " + Px(0, -4.5f) + " " + Px(2, -4.5f));
		Player.Run("wait 2");
		Assert.True(Balls().Single().isAttachedToPaddle());

		// Then the same drops as bricks make (LevelMag.SetPowerUp), let fall onto the paddle one at a time.
		CollectibleHandler drops = GameObject.Find("CollectibleHandler").GetComponent<CollectibleHandler>();
		BallManager bm = GameObject.Find("BallManager").GetComponent<BallManager>();
		Func<Ball> b = () => Balls().Single();
		var timed = new[] {
			Tuple.Create(eCollectiblesState.Collectibles_Paddle_Contract, (Func<bool>)(() => capsule.height < 2)),
			Tuple.Create(eCollectiblesState.Collectibles_Ball_Heavy, (Func<bool>)(() => b().transform.localScale.x > 1.2f)),
			Tuple.Create(eCollectiblesState.Collectibles_Ball_Contract, (Func<bool>)(() => b().transform.localScale.x < .8f)),
			Tuple.Create(eCollectiblesState.Collectibles_Ball_Fast, (Func<bool>)(() => b().renderer.material == bm.GetPowerUpTexture(1))),
			Tuple.Create(eCollectiblesState.Collectibles_Ball_Slow, (Func<bool>)(() => Time.timeScale < 1)),
			Tuple.Create(eCollectiblesState.Collectibles_Ball_Acid, (Func<bool>)(() => b().GetComponent<BallAcid>() != null)) };
		foreach (var t in timed)
		{
			drops.SetCollectible(t.Item1, paddle.position + new Vector3(0, 2, 0));
			Assert.InRange(Lasts(t.Item2), 9.9f, 11.2f);
		}
		for (int i = 0; i < 8; i++)
		{
			drops.SetCollectible(eCollectiblesState.Collectibles_Candy, paddle.position + new Vector3(0, 2, 0));
			Player.Run("wait 1");
		}
		ball = Balls().Single();
		Player.Run("click " + Px(ball.transform.position.x, ball.transform.position.y));
		drops.SetCollectible(eCollectiblesState.Collectibles_Ball_Multiple, paddle.position + new Vector3(0, 2, 0));
		Player.Run("wait 1");
		Assert.Equal(3, Balls().Length);

		// Candies become coins at the pause; hats and socks are totalled on the restart.
		int coins = CurrencyHandler.Instance.Currency;
		Player.Run("tap Pause");
		Player.Run("tap Restart");
		Assert.True(PlayerPrefs.GetInt("candyFromPaddle") > 0);
		Assert.Equal(coins + PlayerPrefs.GetInt("candyFromPaddle"), CurrencyHandler.Instance.Currency);
		Assert.True(PlayerPrefs.GetInt("cap") > 0 && PlayerPrefs.GetInt("socks") > 0);
		Assert.Empty(Host.Errors);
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
		Assert.Equal(11, Bricks().Length);
		ClearLevel();
		Player.Run("wait 10");
		Assert.Contains("GUILevelCompletes/LevlNum: Level 2", Player.Run("show"));
		s = Player.Run("tap Home") + Player.Run("show");
		Assert.Contains("scene: Menu", s);
		Assert.Contains("screen: GuiLevelSelection", s);
		Assert.Empty(Host.Errors);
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
		Assert.Equal(11, Bricks().Length);

		// Left to run out, the continue count-up fails the level too; Level Page goes back to the menu.
		LoseBall();
		LoseBall();
		Player.Run("wait 12");
		Assert.Contains("screen: GUILevelFailed", Player.Run("show"));
		s = Player.Run("tap LevelPage") + Player.Run("show");
		Assert.Contains("scene: Menu", s);
		Assert.Contains("screen: GuiLevelSelection", s);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void PauseStopsPlayResumeCountsDownAndGoesOnRestartReplaysAndLevelPageLeaves()
	{
		Play(1);
		Player.Run("click " + Px(0, 0));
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
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void Level40CompletedShowsGameOverWhoseNextStepsEndOnTheGameCompletedScreen()
	{
		Player.Start(prefs);
		PlayerPrefs.SetInt("levelStatus40", 1);
		Player.Run("tap SkipButton");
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
		Assert.Empty(Host.Errors);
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
		Assert.Empty(Host.Errors);
	}

	class Ignore : App42CallBack
	{
		public void OnSuccess(object response) { }
		public void OnException(Exception ex) { throw ex; }
	}

	[Fact]
	public void OnTheResultScreenLoginSavesTheBestScoreFillsTheFriendsRankingAndShareAndInviteReachFacebook()
	{
		ScoreBoardService.Reset();
		new ScoreBoardService().SaveUserScore("PSCLevelScore1", "1000002", 90000, new Ignore());
		Play(1);
		ClearLevel();
		Player.Run("wait 10");
		Assert.Contains("screen: GUILevelCompletes", Player.Run("show"));
		int coins = CurrencyHandler.Instance.Currency;

		string s = Player.Run("tap login") + Player.Run("wait 3") + Player.Run("show");
		Assert.True(FB.IsLoggedIn);
		Assert.Equal(coins + 1000, CurrencyHandler.Instance.Currency);
		Game.Score mine = new ScoreBoardService().GetLastScoreByUser("PSCLevelScore1", "1000001").GetScoreList().Single();
		Assert.Equal(PlayerPrefs.GetInt("levelScore1"), (int)mine.GetValue());
		Assert.Contains("Ivy", s);
		Assert.Contains("Holly", s);

		int sent = FB.Sent.Count;
		Player.Run("tap FbShare");
		Player.Run("tap FbInvite");
		Assert.StartsWith("FB.Feed", FB.Sent[sent]);
		Assert.StartsWith("FB.AppRequest", FB.Sent[sent + 1]);
		Assert.Empty(Host.Errors);
	}
}
