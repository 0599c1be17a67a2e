/*
 * Drives the menu scene with the player's text commands and checks the screen names, saved
 * preferences and component state that result. Each test begins either with a fresh
 * Player.Start(prefs) or with StartOnMainMenu, and then reads components directly from
 * Host.Objects. Some tests call Player.Start(prefs) a second time to check what survives a restart
 * with the same preferences.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

// The menu scene as the player starts it, driven by the player's own commands.
public class MenuTests : PlayerTest
{
	/// <summary>
	/// Single throws when no object has a T or when more than one does, so an extra pager, music
	/// player or sound player in the scene fails the test instead of one being picked.
	/// </summary>
	static T One<T>() where T : Component
	{
		return Host.Objects.Select(o => o.GetComponent<T>()).Single(c => c != null);
	}

	[Fact]
	public void FirstStartShowsTheTutorialWith2000CoinsAndLaterStartsTheMainMenu()
	{
		Player.Start(prefs);
		string first = Player.Run("show");
		Assert.Contains("screen: GUITutorial1", first);
		Assert.Contains("coins: 2000", first);
		// The second start uses the same prefs and lands on the main menu, which shows that the
		// skip was kept.
		Assert.Contains("screen: GuiMainMenu", Player.Run("tap SkipButton") + Player.Run("show"));
		Player.Start(prefs);
		Assert.Contains("screen: GuiMainMenu", Player.Run("show"));
	}

	[Fact]
	public void PlayShowsFortyLevelIconsAndHomeOrBackReturns()
	{
		StartOnMainMenu();
		Assert.Contains("screen: GuiLevelSelection", Player.Run("tap Play") + Player.Run("show"));
		// Only icons active in the hierarchy are counted, and they are sorted by id, so icons[0]
		// is level 1.
		Icon[] icons = Host.Objects.Select(o => o.GetComponent<Icon>()).Where(i => i != null && i.gameObject.activeInHierarchy).OrderBy(i => i.GetId()).ToArray();
		Assert.Equal(40, icons.Length);
		Assert.Equal(new[] { 1, 2, 3 }, icons.Where(i => i.isIconActive()).Select(i => i.GetId()));
		icons[0].refreshIcon();	// a refresh keeps levels 1 to 3 open with no saved status
		Assert.True(icons[0].isIconActive());
		Assert.Contains("screen: GuiMainMenu", Player.Run("tap Home") + Player.Run("show"));
		Player.Run("tap Play");
		Assert.Contains("screen: GuiMainMenu", Player.Run("key Escape") + Player.Run("show"));
	}

	[Fact]
	public void DragAndArrowKeysPageTheIconsAndThePackButtonsFollow()
	{
		StartOnMainMenu();
		Player.Run("tap Play");
		Assert.True(GameObject.Find("UnlockLevel20") != null && GameObject.Find("UnlockLevel40") == null);
		Player.Run("drag 500 480 100 480");
		Assert.Equal(1, One<CPagingIndicator>().GetCurrentPage());
		// One drag to the right leaves the camera near x = 7, compared to one decimal place.
		Assert.Equal(7f, Camera.main.transform.position.x, 1);
		Assert.True(GameObject.Find("UnlockLevel20") == null && GameObject.Find("UnlockLevel40") != null);
		Player.Run("key LeftArrow");
		Assert.Equal(0, One<CPagingIndicator>().GetCurrentPage());
		Assert.True(GameObject.Find("UnlockLevel20") != null && GameObject.Find("UnlockLevel40") == null);
		Player.Run("key RightArrow");
		Assert.Equal(1, One<CPagingIndicator>().GetCurrentPage());
		One<CPageView>()._ScrollType = eScrollType.ScorllVertical;	// paging up and down, a click that slips 2 px turns no page
		Player.Run("drag 320 200 320 202");
		Assert.Equal(1, One<CPagingIndicator>().GetCurrentPage());
	}

	[Fact]
	public void SettingsKeepMusicAndSoundAcrossARestartAndTheTutorialSwitchReplaysIt()
	{
		StartOnMainMenu();
		Player.Run("tap Settings");
		Player.Run("tap musicOff");
		Player.Run("tap SfxOff");
		Assert.Contains("screen: GuiMainMenu", Player.Run("tap Back") + Player.Run("show"));
		Player.Start(prefs);
		// The mute flags are read only after this short wait in the restarted menu.
		Player.Run("wait 0.1");
		Assert.True(One<MusicPlayer>()._Mute && One<SoundPlayer>()._Mute);
		string p = Player.Run("prefs");
		Assert.Contains("BGVolumeMute = 1", p);
		Assert.Contains("SFXVolumeMute = 1", p);
		Player.Run("tap Settings");
		Player.Run("tap musicOn");
		Player.Run("tap MrsFrostOn");
		// With the tutorial switch on, Back opens the first tutorial screen instead of the main
		// menu.
		Assert.Contains("screen: GUITutorial1", Player.Run("tap Back") + Player.Run("show"));
		Assert.False(One<MusicPlayer>()._Mute);
	}

	[Fact]
	public void BackOnTheMainMenuAsksAndYesQuits()
	{
		StartOnMainMenu();
		Assert.Contains("screen: GuiAreusure", Player.Run("key Escape") + Player.Run("show"));
		Assert.Contains("screen: GuiMainMenu", Player.Run("tap No") + Player.Run("show"));
		Player.Run("key Escape");
		// Escape alone only opens the question again, and the quit flag stays unset until Yes.
		Assert.False(Host.QuitRequested);
		Player.Run("tap Yes");
		Assert.True(Host.QuitRequested);
	}

	[Fact]
	public void TitleLettersFollowUsAndCrossPromotionIcons()
	{
		StartOnMainMenu();
		Player.Run("tap Title7");
		Assert.Contains("TT7 = 1", Player.Run("prefs"));
		Player.Run("tap FBfollowUs");
		Player.Run("tap FBfollowUs");
		// The two taps together leave 2500 coins, 500 more than the 2000 that a first start shows.
		Assert.Contains("coins: 2500", Player.Run("show"));
		Assert.Contains("OpenURL: https://", Player.Run("tap icon4"));
	}
}
