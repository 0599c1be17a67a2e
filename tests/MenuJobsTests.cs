using System;
using System.Linq;
using UnityEngine;
using Xunit;

// The menu's paid and reward jobs (unlocks, store, free coins, gifts, tutorials), driven by the player's commands.
public class MenuJobsTests : PlayerTest
{
	/// <summary>Taps each object in turn; returns what `show` prints after the last.</summary>
	static string Tap(params string[] names)
	{
		foreach (string n in names)
			Player.Run("tap " + n);
		return Player.Run("show");
	}

	/// <summary>Shakes the tree, taps the box it drops and lets GuiGift show the gift; returns what the box's tap and `show` print.</summary>
	static string OpenGift()
	{
		Player.Run("tap GiftTree");
		return Player.Run("tap GiftBox") + Player.Run("wait 3") + Player.Run("show");
	}

	/// <summary>What the game prints while doing a.</summary>
	static string Said(Action a)
	{
		System.IO.TextWriter log = Host.Log;
		Host.Log = new System.IO.StringWriter();
		a();
		string s = Host.Log.ToString();
		Host.Log = log;
		return s;
	}

	static int Coins { get { return CurrencyHandler.Instance.Currency; } }

	static T Named<T>(string name) where T : Component
	{
		return Host.Objects.Last(o => o.name == name).GetComponent<T>();
	}

	[Fact]
	public void ALockedLevelOpensFor650Or1000CoinsElseTheScreenOffersStoreAndFreeCoins()
	{
		StartOnMainMenu();
		Assert.Contains("Unlock level 4 / now for / 650 coins", Tap("Play", "Icon4"));
		Assert.Contains("screen: GuiLevelSelection", Tap("OkButton"));
		Assert.True(Coins == 1350 && Named<Icon>("Icon4").isIconActive());
		Player.Run("drag 500 480 100 480");
		Assert.Contains("now for / 1000 coins", Tap("Icon25"));
		Assert.True(Tap("OkButton").Contains("screen: GuiLevelSelection") && Coins == 350 && Named<Icon>("Icon25").isIconActive());
		string s = Tap("Icon26", "OkButton");
		Assert.Contains("You don't have / enough Coins.", s);
		Assert.Contains("buttons: SkipButton BuyButton FreeCoinButton", s);
		Assert.Contains("screen: GuiLevelSelection", Tap("SkipButton"));
		Assert.Contains("screen: GuiLevelSelection", Tap("Icon27", "NoButton"));
		Assert.True(Coins == 350 && !Named<Icon>("Icon26").isIconActive());
	}

	[Fact]
	public void PackButtonsAskThenUnlockTwentyLevelsForTheirPriceOrOpenTheStore()
	{
		StartOnMainMenu();
		Assert.Contains("screen: GuiStore", Tap("Play", "UnlockLevel20"));
		PlayerPrefs.SetInt("Currency", 4500);
		Assert.Contains("screen: GuiAreusure", Tap("Home", "UnlockLevel20"));
		string s = Tap("Yes");
		Assert.True(s.Contains("screen: GuiLevelSelection") && !s.Contains("UnlockLevel20") && Coins == 0 && Named<Icon>("Icon20").isIconActive());
		PlayerPrefs.SetInt("Currency", 9000);
		Assert.Contains("screen: GuiLevelSelection", Player.Run("click 320 250") + Tap());	// the bought pack's box (Ul20) is gone
		Player.Run("drag 500 480 100 480");
		Assert.Contains("screen: GuiAreusure", Tap("Ul40"));
		s = Tap("Yes");
		Assert.True(s.Contains("screen: GuiLevelSelection") && !s.Contains("UnlockLevel40") && Coins == 0 && Named<Icon>("Icon40").isIconActive());
		Assert.Contains("unlock40Levels = 1", Player.Run("prefs"));
	}

	[Fact]
	public void StorePurchasesAreUnpaidUnlessApprovedAndHomeOrBackReturnWhereItCameFrom()
	{
		StartOnMainMenu();
		Assert.Contains("InAppConsumable \"1\" -> false", Player.Run("tap CoinBar") + Player.Run("tap Buy1"));
		Assert.Equal(2000, Coins);
		NativeSide.ApproveNextPurchase();
		Player.Run("tap Buy3");
		Assert.Equal(27000, Coins);
		Player.Run("tap RateUs");
		Assert.Null(GameObject.Find("RateUs"));
		Assert.True(Tap("Home").Contains("screen: GuiMainMenu") && GameObject.Find("GiftTree") != null);
		Tap("Play", "CoinBar");
		Assert.True((Player.Run("key Escape") + Tap()).Contains("screen: GuiLevelSelection") && GameObject.Find("Icon1") != null);
		Assert.True(Tap("Home", "Store", "Home").Contains("screen: GuiMainMenu") && GameObject.Find("GiftTree") != null && GameObject.Find("Icon1") == null);
		PlayerPrefs.SetInt("Currency", 0);	// the level page's ways into the store and free coins come back to it
		Assert.True(Tap("Play", "UnlockLevel20", "Home").Contains("screen: GuiLevelSelection") && GameObject.Find("Icon1") != null);
		Assert.Contains("now for / 650 coins", Tap("Home", "Store", "Home", "Play", "Icon4", "OkButton", "FreeCoinButton", "Back"));
	}

	[Fact]
	public void FreeCoinsVideosNeedAnOfferLikePaysOnceAndBackReturnsWhereItCameFrom()
	{
		StartOnMainMenu();
		Player.Run("tap FreeCoins");
		Assert.True(Named<GUIItemButton>("WatchVideo1").mbDisabled && Named<GUIItemButton>("WatchVideo2").mbDisabled);
		Assert.Contains("screen: GuiMainMenu", Tap("Back"));
		NativeSide.MakeVideoOfferAvailable(300);
		Tap("FreeCoins", "WatchVideo1");
		Assert.Equal(2300, Coins);
		NativeSide.MakeVideoOfferAvailable(200);
		Player.Run("wait 0.1");	// the offer wall tells the screen
		Tap("WatchVideo2", "like", "like");
		Assert.Equal(3000, Coins);
		Assert.Contains("screen: GuiMainMenu", Tap("Back"));
		Assert.Contains("screen: GuiLevelSelection", Tap("Play", "FreeCoins", "Back"));
		Assert.Contains("screen: GuiStore", Tap("CoinBar", "FreeCoins", "Back"));
	}

	[Fact]
	public void BonusTimerRunsAcrossARestartTheGiftPays100AndSpeedUpCostsTenCoinsAMinute()
	{
		StartOnMainMenu();	// a first start delivers the gift at once: the alarm rings
		Assert.NotNull(GameObject.Find("AlaramOn"));
		PlayerPrefs.SetInt("GiftCollected", 999);	// the 1000th gift earns its own achievement after the 200 shakes earned theirs
		PlayerPrefs.SetInt("Ach10", 1);
		Assert.Matches("Send_Achievement \"26\"(.|\n)*screen: GuiGift", OpenGift());
		string id = Host.Objects.Single(o => o.name == "GiftBox").GetComponentInChildren<ID>().GetID();
		Assert.Contains("Timer: 59 : 5", Tap("Play"));
		Assert.True(Coins == 2100 && PlayerPrefs.GetInt(id) == 1 && GameObject.Find("AlaramOn") == null);
		PlayerPrefs.SetInt("CHOCOLATE", 14);	// the 15th chocolate box and the 10th teddy send their own achievements
		PlayerPrefs.SetInt("TEDDY", 9);
		Assert.Matches("Send_Achievement \"12\"(.|\n)*Send_Achievement \"13\"", Said(() => { MenuHandler._instance.SetGift(1, "CHOCOLATE"); MenuHandler._instance.SetGift(1, "TEDDY"); }));
		PlayerPrefs.SetInt("Currency", 100);
		Assert.Contains("now for 590 coins", Tap("Alarm"));
		Assert.Contains("screen: GuiStore", Tap("OkButton", "NextButton"));
		Assert.Contains("screen: GUIDeliverySpeedUp", Tap("Home"));
		PlayerPrefs.SetInt("Currency", 1000);
		Assert.True(Tap("OkButton").Contains("Timer: COLLECT") && Coins == 410 && GameObject.Find("AlaramOn") != null);
		Player.Run("tap Alarm");	// the alarm gives the gift, Play starts the timer again: the tree drops no box
		Player.Run("wait 3");
		Tap("Play", "GiftTree");
		Assert.True(Player.Run("tap GiftBox").Contains("no active object") && Coins == 510);
		Host.Reset(prefs);	// the player quits for 59 min 50 s
		PlayerPrefs.SetString("TimeBefore", "" + (DateTime.Now.Ticks - 3590 * TimeSpan.TicksPerSecond));
		Player.Start(prefs);
		Assert.InRange(PlayerPrefs.GetInt("TimeRemaining"), 5, 10);
		Player.Run("wait 10");
		Assert.True(Tap().Contains("Timer: COLLECT") && GameObject.Find("AlaramOn") != null);
	}

	[Fact]
	public void MenuTutorialsLeadThroughTheFirstGiftIntoLevelOneAndSkipEndsThemForGood()
	{
		Player.Start(prefs);
		Assert.Contains("screen: GuiEmpty", Tap("NextButton", "OkButton", "NextButton", "NextButton", "NextButton", "NextButton", "NextButton"));
		OpenGift();
		Assert.Contains("screen: GUITutorial2", Tap("Play"));
		Tap("NextButton", "NextButton", "OkButton", "NextButton");
		Assert.Equal("GamePlay", Host.CurrentScene);
		Player.Start(prefs);	// not finished yet: it comes back, and now goes on to its second part
		Assert.Contains("screen: GUITutorial2", Tap("NextButton", "OkButton", "NextButton", "NextButton", "NextButton", "NextButton"));
		Assert.Contains("Tutorial = 1", Player.Run("tap SkipButton") + Player.Run("prefs"));
		Player.Start(prefs);
		Assert.Contains("screen: GuiMainMenu", Tap());
	}
}
