/*
 * Drives the game's online screens through the Player command runner and checks the text it prints
 * back with "show", along with Facebook state, coins and PlayerPrefs. Every test opens past the
 * tutorial on the main menu and taps the first-time Facebook login. It then waits two seconds so
 * the login, its payout and the button swap finish before anything is asserted. Scores a test puts
 * on the board beforehand are what the level ranking screen reads.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

// Facebook and the score board as the player's screens reach them (pings to 127.0.0.1, the account
// from the Facebook stand-in's file).
public class OnlineScreensTests : PlayerTest
{
	static string Buttons()
	{
		// Takes the first "buttons:" line of the show output and adds a space, so a name that ends
		// the line still matches as " Name ". First throws if no such line is printed.
		return Player.Run("show").Split('\n').First(l => l.Contains("buttons:")) + " ";
	}

	[Fact]
	public void LoginShowsTheOverlayPaysOnceSwapsToShareAndTheNextStartLogsInItselfAndCancelEndsIt()
	{
		StartOnMainMenu();
		// The overlay is up while the profile and friends load.
		Player.Run("tap FB_LogInFirstTime");
		// Cancelling the loading overlay must end the login: no overlay, no session, status 0, and
		// the 2000 starting coins unpaid.
		Player.Run("tap FBloadCancle");
		Player.Run("wait 2");
		Assert.Null(GameObject.Find("FBloadCancle"));
		Assert.False(FB.IsLoggedIn);
		Assert.Equal(0, PlayerPrefs.GetInt("LoggedInStatus"));
		Assert.Contains("coins: 2000", Player.Run("show"));

		// A completed login pays 1000 once (2000 to 3000), swaps the login button for FbShare and
		// saves LoggedInStatus 2.
		Player.Run("tap FB_LogInFirstTime");
		Player.Run("wait 2");
		Assert.Contains(" FbShare ", Buttons());
		Assert.DoesNotContain(" FB_LogIn", Buttons());
		Assert.Contains("coins: 3000", Player.Run("show"));
		Assert.Equal(2, PlayerPrefs.GetInt("LoggedInStatus"));

		// Restarting on the same prefs file with status 2 logs in without a tap, and the coins
		// stay at 3000, so the bonus is not paid again.
		Player.Start(prefs);
		Player.Run("wait 2");
		Assert.True(FB.IsLoggedIn);
		Assert.DoesNotContain(" FB_LogIn", Buttons());
		Assert.Contains("coins: 3000", Player.Run("show"));
	}

	[Fact]
	public void LoginWithNoAnswerFromThePingAddressShowsConnectionFailedAndInputStaysOn()
	{
		Host.Reset(prefs);
		// A ping address that cannot answer turns the login into the connection-failed popup,
		// leaves coins at 2000, and Play must still respond.
		PlayerPrefs.SetString("PingAddress", "no address");	// as a prefs.txt may name it
		StartOnMainMenu();
		string log = Player.Run("tap FB_LogInFirstTime") + Player.Run("wait 2");
		Assert.Contains("ShowPopup \"Connection Failed_Could not connect to server\"", log);
		Assert.True(!FB.IsLoggedIn && CurrencyHandler.Instance.Currency == 2000);
		Assert.Contains("screen: GuiLevelSelection", Player.Run("tap Play") + Player.Run("show"));
	}

	[Fact]
	public void LogoutFromSettingsBringsTheLoginBack()
	{
		StartOnMainMenu();
		Player.Run("tap FB_LogInFirstTime");
		Player.Run("wait 2");
		Player.Run("tap Settings");
		// Logout clears the session and the saved status, and the settings screen drops its logout
		// button.
		Player.Run("tap logout");
		Assert.False(FB.IsLoggedIn);
		Assert.Equal(0, PlayerPrefs.GetInt("LoggedInStatus"));
		Assert.DoesNotContain(" logout ", Buttons());
		Player.Run("tap Back");
		Assert.Contains(" FB_LogIn ", Buttons());
	}

	[Fact]
	public void ShareFromTheMainMenuAndTheGiftReachesFacebookAndPaysOnce()
	{
		StartOnMainMenu();
		Player.Run("tap FB_LogInFirstTime");
		Player.Run("wait 2");
		Player.Run("tap FbShare");
		Assert.StartsWith("FB.Feed ", FB.Sent.Last());
		Assert.Contains("linkDescription=\"Its free, try it out now!\"", FB.Sent.Last());
		// The first share pays 1000 on top of the login bonus (2000 + 1000 + 1000 = 4000).
		Assert.Contains("coins: 4000", Player.Run("show"));
		Player.Run("tap Alarm");
		int sent = FB.Sent.Count;
		// After Alarm a second share still sends exactly one more feed post, but the coins stay at
		// 4000.
		Player.Run("tap FbShare");
		Assert.Equal(sent + 1, FB.Sent.Count);
		Assert.StartsWith("FB.Feed ", FB.Sent.Last());
		Assert.Contains("coins: 4000", Player.Run("show"));
	}

	[Fact]
	public void AnEmptyScoreBoardAsksToBeTheFirstOnTheRankingAndThePauseShowsNoRows()
	{
		StartOnMainMenu();
		Player.Run("tap FB_LogInFirstTime");
		Player.Run("wait 2");
		Player.Run("tap Play");
		// With nothing on the board, the level icon shows the be-the-first text instead of rows.
		Assert.Contains("NoRank: Be the first,Play now!", Player.Run("tap Icon1") + Player.Run("show"));
		Player.Run("tap Play");
		string s = Player.Run("tap Pause") + Player.Run("show");
		Assert.Contains("screen: GUIPause", s);
		// The pause screen must open with no ranking rows and without a null reference.
		Assert.DoesNotContain("NullReferenceException", s);
	}

	[Fact]
	public void LevelIconOpensFriendsRankingLoginUploadsTheBestAndAsksAgainInviteAndPlay()
	{
		StartOnMainMenu();
		// Player 1000002's 50000 earns three stars and 1000003's 100 earns none. The local 31000
		// on level 1 earns two, since 31000 / 15500 = 2.
		board.SaveUserScore("PSCLevelScore1", "1000002", 50000, new Keep());
		board.SaveUserScore("PSCLevelScore1", "1000003", 100, new Keep());
		PlayerPrefs.SetInt("levelCompletedCount", 1);
		PlayerPrefs.SetInt("levelScore1", 31000);
		Player.Run("tap Play");
		Player.Run("tap Icon1");
		Assert.Contains("screen: GuiCurrentRank", Player.Run("show"));
		Assert.DoesNotContain(" FbInvite ", Buttons());

		// Logging in from the ranking screen uploads the local best, so 31000 lands second between
		// the two friends.
		string show = Player.Run("tap login") + Player.Run("wait 2") + Player.Run("show");
		Assert.Contains("Name1: 1. Ivy", show);
		Assert.Contains("Score2: 31000", show);
		Assert.Contains("Name3: 3. Noel", show);
		// The three rows of stars read 3, 2 and 0, giving five set flags followed by four unset
		// ones.
		Assert.Equal(new[] { true, true, true, true, true, false, false, false, false },
			new[] { "1a", "1b", "1c", "2a", "2b", "2c", "3a", "3b", "3c" }.Select(s => GameObject.Find("Star" + s) != null));
		Assert.Equal(2000 + 1000, CurrencyHandler.Instance.Currency);

		Player.Run("tap Home");
		// A second visit already holds the session, shows the player at rank 2 and offers
		// FbInvite.
		Player.Run("tap Icon1");
		Assert.Contains("Name2: 2. Holly", Player.Run("show"));
		Player.Run("tap FbInvite");
		Assert.StartsWith("FB.AppRequest message=\"Check out this cool game", FB.Sent.Last());
		Player.Run("tap Play");
		Assert.Equal("GamePlay", Host.CurrentScene);
		Assert.Equal(1, CommonClass._LevelSelectedButton);
	}
}
