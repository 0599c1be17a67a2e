// Screen prefabs of both scenes (what the engine's editor would hold): each a root with the screen's
// GUIItemsManager and its inspector fields, and the items its code reads or tests by name, with blank art.
using System.Collections.Generic;
using UnityEngine;

public static class Screens
{
	/// <summary>The menu scene's screen prefabs, for its ScreenManager._Screens.</summary>
	public static GameObject[] Menu()
	{
		return new GameObject[] { MainMenu(), LevelSelection(), CurrentRank(), UnlockPerLevel(), AreYouSure(), Setting(),
			Store(), FreeCoins(), SpeedUp(), Gift(), Empty(), Tutorial("GUITutorial1"), Tutorial("GUITutorial2") };
	}

	/// <summary>The GamePlay scene's screen prefabs, for its ScreenManager._Screens.</summary>
	public static GameObject[] GamePlay()
	{
		return new GameObject[] { Gameplay(), Pause(), CountDown(), Continue(), LevelFailed(), LevelCompletes(),
			GameOver(), GameCompletes(), Store(), FreeCoins(), Tutorial("GUITutorialGA1") };
	}

	// ---- menu screens ----

	static GameObject MainMenu()
	{
		MainMenuMag m = Screen<MainMenuMag>("GuiMainMenu");
		B("Play", 0, 2); B("Store", 1, 2); B("Settings", 2, 2); B("FreeCoins", 3, 2);
		m._login = B("FB_LogIn", 0, 1).gameObject; m._loginFirstTime = B("FB_LogInFirstTime", 1, 1).gameObject;
		m._Share = B("FbShare", 2, 1).gameObject; B("MoreGames", 3, 1);
		B("GameCenter", 0, 0); B("FB_LogOut", 3, 0).gameObject.SetActive(false);
		m._OneKExtra = T("OneKExtra", "+1000 coins for sharing").gameObject;
		return cur;
	}

	static GameObject LevelSelection()
	{
		LevelSelectionGuiMag m = Screen<LevelSelectionGuiMag>("GuiLevelSelection");
		B("Home", 0, 0); B("FreeCoins", 3, 0);
		m._TwentyLevels = B("UnlockLevel20", 1, 0).gameObject;
		m._FortyLevels = B("UnlockLevel40", 2, 0).gameObject;
		return cur;
	}

	static GameObject CurrentRank()
	{
		LSAfter m = Screen<LSAfter>("GuiCurrentRank");
		B("Play", 1, 0); B("Home", 0, 0);
		m._login = B("login", 2, 0).gameObject; m._Thousandlogin = B("login", 2, 1).gameObject;
		m._Invite = B("FbInvite", 3, 0).gameObject; m._InviteText = T("InviteText", "Invite your friends").gameObject;
		m._LevlNum = T("LevlNum", "Level ").guiText; m._LevlNumShadow = T("LevlNumShadow", "Level ").guiText;
		m._NameList = new GUIText[0]; m._ScoreList = new GUIText[0];
		m._NoInternet = new[] { T("NoInternet", "No connection").gameObject };
		m._NoRank = new[] { T("NoRank", "No friends' scores yet").gameObject };
		List<LevelSelectPlayerData> rows = new List<LevelSelectPlayerData>();
		for (int i = 1; i <= 6; i++)
		{
			LevelSelectPlayerData r = Host.NewPrefab("Row" + i, cur.transform).AddComponent<LevelSelectPlayerData>();
			r._TextName = Anim(T("Name" + i, "")); r._TextScore = Anim(T("Score" + i, ""));
			r._Star1 = Anim(I("Star" + i + "a", .7f, Y())); r._Star2 = Anim(I("Star" + i + "b", .8f, Y()));
			r._Star3 = Anim(I("Star" + i + "c", .9f, Y())); r._Alpha = Anim(I("Alpha" + i, .5f, Y()));
			rows.Add(r);
		}
		m._PlayerData = rows.ToArray();
		return cur;
	}

	static GameObject UnlockPerLevel()
	{
		GUIUnlockPerticularLevel m = Screen<GUIUnlockPerticularLevel>("GUIUnlockPerLevel");
		Dialog(out m._OkButton, out m._CancelButton, out m._NextButton, out m._TextItem);
		m._Skip = B("SkipButton", 0, 1); m._Buy = B("BuyButton", 1, 1); m._FreeCoins = B("FreeCoinButton", 2, 1);
		return cur;
	}

	static GameObject AreYouSure()
	{
		Screen<GuiAreuSure>("GuiAreusure");
		T("Question", "Are you sure?");
		B("Yes", 1, 1); B("No", 2, 1);
		return cur;
	}

	static GameObject Setting()
	{
		SettingMag m = Screen<SettingMag>("GuiSetting");
		B("Back", 0, 0);
		B("musicOn", 0, 2); B("musicOff", 1, 2); B("SfxOn", 2, 2); B("SfxOff", 3, 2);
		B("MrsFrostOn", 0, 1); B("MrsFrostOff", 1, 1);
		m.DragCtrl = B("DargControlTD", 2, 1).gameObject; m.TapCtrl = B("TapTD", 3, 1).gameObject;
		m._logout = B("logout", 3, 0).gameObject;
		m._HandMove = Anim(I("HandMove", .6f, .5f)); m._HandMove2 = Anim(I("HandMove2", .7f, .5f));
		m._HandTouch = Anim(I("HandTouch", .8f, .5f));
		m._TextObjectArray = new[] { T("Music", "Music"), T("Sound", "Sound"), T("Tutorial", "Mrs Frost tutorial") };
		return cur;
	}

	static GameObject SpeedUp()
	{
		GUISpeedUpDelivery m = Screen<GUISpeedUpDelivery>("GUIDeliverySpeedUp");
		Dialog(out m._OkButton, out m._CancelButton, out m._NextButton, out m._TextItem);
		return cur;
	}

	static GameObject Gift()
	{
		GuiGift m = Screen<GuiGift>("GuiGift");
		B("Play", 1, 0); m._Share = Anim(B("FbShare", 2, 0), true);
		GameObject box = Make.Mesh("GiftBox", cur.transform, new Vector3(0, .5f, -2), true);
		m._GiftBox = box;
		GiftBoxRandomGift g = box.AddComponent<GiftBoxRandomGift>();
		g._guiGift = m; g._Time = 1f; g._Distance = .05f; g._GiftSpeed = .8f;
		g._Gifts = new List<string> { "ACTIONFIGURES", "BASKETBALL", "CHOCOLATE", "SANTA HAT", "TEDDY", "ICE CREAMS",
			"SMARTPHONE", "RUGBY", "SKATE BOARD", "TRAIN", "TRICYCLE" }.ConvertAll(id => Make.WithId(Make.Mesh(id, null, Vector3.zero, true), id)).ToArray();
		g._Box = Make.Mesh("Box", box.transform, Vector3.zero, true);
		g.coins = new GameObject[5];
		for (int i = 0; i < g.coins.Length; i++)
			g.coins[i] = Make.Mesh("Coin" + i, box.transform, Vector3.zero, true);
		g._TargetCoins = Host.NewPrefab("TargetCoins", cur.transform);
		g._TargetCoins.transform.position = new Vector3(.2f, .94f, 0);
		g._besizer = Host.NewPrefab("Bezier", box.transform).AddComponent<BezierScript>();
		g._besizer.enabled = false;
		g._partical = Inactive(Host.NewPrefab("Partical", box.transform));
		g._partical1 = Inactive(Host.NewPrefab("Partical1", box.transform));
		g._YouGotText = T("YouGot", "").guiText; g._YouGotTextShadow = T("YouGotShadow", "").guiText;
		g._GiftText = Inactive(T("GiftText", "").gameObject).guiText;
		g._GiftTextShadow = Inactive(T("GiftTextShadow", "").gameObject).guiText;
		g._BonusCandy = Inactive(T("BonusCandy", "0").gameObject).guiText;
		g._BonusCandyShadow = T("BonusCandyShadow", "").guiText;
		g._ExtraText = new[] { Inactive(T("Coins", "coins").gameObject) };
		return cur;
	}

	static GameObject Empty()
	{
		GuiEmpty m = Screen<GuiEmpty>("GuiEmpty");
		m._TextObjectArray = new[] { T("Hint", "Shake the tree or tap the alarm") };
		m.HandAnimation2 = Anim(I("HandAnimation2", .6f, .5f));
		return cur;
	}

	/// <summary>GUITutorial1, GUITutorial2 and GUITutorialGA1 share one layout.</summary>
	static GameObject Tutorial(string name)
	{
		GUIItemsManager s = name == "GUITutorial1" ? Screen<GUITutorial1>(name) : name == "GUITutorial2" ? Screen<GUITutorial2>(name) : (GUIItemsManager)Screen<GUITutorialGA1>(name);
		GUIItemButton ok, no, next; GUIItemText text;
		Dialog(out ok, out no, out next, out text);
		B("SkipButton", 3, 0);
		GUIItem h1 = Anim(I("HandAnimation1", .3f, .5f)), h2 = Anim(I("HandAnimation2", .5f, .5f)), h3 = Anim(I("HandAnimation3", .7f, .5f));
		if (s is GUITutorial1 t1)
		{ t1._OkButton = ok; t1._CancelButton = no; t1._NextButton = next; t1._TextItem = text; t1.HandAnimation1 = h1; t1.HandAnimation2 = h2; t1.HandAnimation3 = h3; }
		else if (s is GUITutorial2 t2)
		{ t2._OkButton = ok; t2._CancelButton = no; t2._NextButton = next; t2._TextItem = text; }
		else if (s is GUITutorialGA1 ga)
		{ ga._OkButton = ok; ga._CancelButton = no; ga._NextButton = next; ga._TextItem = text; ga.HandAnimation1 = h1; ga.HandAnimation2 = h2; ga.HandAnimation3 = h3; }
		return cur;
	}

	// ---- screens of both scenes ----

	static GameObject Store()
	{
		GuiStore m = Screen<GuiStore>("GuiStore");
		m._TotalCandies = T("TotalCandies", "").guiText;
		m._MoneyValuse = new GUIText[6];
		for (int i = 0; i < 6; i++)
		{
			B("Buy" + (i + 1), i % 3, 2 - i / 3);
			m._MoneyValuse[i] = T("Price" + (i + 1), "").guiText;
		}
		m._RateUs = B("RateUs", 3, 2).gameObject; B("Home", 0, 0); B("FreeCoins", 3, 0);
		m._RemoveAds = I("RemoveAds", .5f, .3f).gameObject;
		m._TextObjectArray = new GUIItemText[0];
		return cur;
	}

	static GameObject FreeCoins()
	{
		GuiFreeCoins m = Screen<GuiFreeCoins>("GuiFreeCoins");
		m._TotalCandies = T("TotalCandies", "").guiText;
		m._WatchVideo1 = B("WatchVideo1", 0, 2); m._WatchVideo2 = B("WatchVideo2", 1, 2);
		m._WatchVideo1Text = T("WatchVideo1Text", "Watch a video").guiText; m._WatchVideo2Text = T("WatchVideo2Text", "Watch a video").guiText;
		m._login = B("Login", 0, 1).gameObject; m._loginDone = I("LoginDone", .15f, .25f).gameObject;
		m._like = B("like", 1, 1).gameObject; m._likeDone = I("LikeDone", .38f, .25f).gameObject;
		B("Back", 0, 0);
		m._loadigScreen = Inactive(T("Loading", "Loading...").gameObject);
		return cur;
	}

	// ---- GamePlay screens ----

	static GameObject Gameplay()
	{
		Screen<GUIGameplayMag>("GUIGameplay");
		Item<GUIItemButton, GUITexture>("Pause", .9f, .95f);	// top right: Ball.cs keeps that corner out of the launch taps
		return cur;
	}

	static GameObject Pause()
	{
		PauseMag m = Screen<PauseMag>("GUIPause");
		B("Resume", 0, 2); B("Restart", 1, 2); B("LevelPage", 2, 2);
		m._login = B("login", 0, 1).gameObject; m._Share = B("FbShare", 1, 1).gameObject; m._Invite = B("FbInvite", 2, 1).gameObject;
		m._LevlNum = T("LevlNum", "Level ").guiText; m._LevlNumShadow = T("LevlNumShadow", "").guiText;
		m._NoInternet = new[] { T("NoInternet", "No connection").gameObject };
		m._FBloading = new[] { T("FBloading", "Loading...").gameObject };
		m._TableView = TableView();
		m._HolderList = new GUIHoler[2];
		for (int i = 0; i < 2; i++)
		{
			m._HolderList[i] = new GUIHoler();
			m._HolderList[i]._HolderItem = I("Holder" + i, .5f, .45f);
			Inactive(m._HolderList[i]._HolderItem.gameObject);
			m._HolderList[i]._Items = new GUIItem[] { Anim(T("Hint" + i, i == 0 ? "Catch the falling gifts" : "Power-ups last 10 seconds")) };
		}
		return cur;
	}

	static GameObject CountDown()
	{
		GUICountDown m = Screen<GUICountDown>("GUICountDown");
		m._itemsCount = new GUIItem[] { Anim(T("Count3", "3")), Anim(T("Count2", "2")), Anim(T("Count1", "1")) };
		return cur;
	}

	static GameObject Continue()
	{
		GUIContinue m = Screen<GUIContinue>("GUIContinue");
		Dialog(out m._OkButton, out m._CancelButton, out m._NextButton, out m._TextItem);
		m._Skip = B("SkipButton", 3, 0); m._GetLife = B("GetLifeButton", 0, 1); m._Buy = B("BuyButton", 1, 1);
		m._FreeCoins = B("FreeCoinButton", 2, 1);
		m._ContinueCandy = I("ContinueCandy", .4f, .45f);
		m._CounterText = Anim(T("CounterText", ""));
		m._CounterText.gameObject.AddComponent<PostEntryCountUp>();
		m._CounterImage = Anim(I("CounterImage", .6f, .45f));
		m._CandyCount = T("CandyCount", ""); m._CandyCountShadow = T("CandyCountShadow", "");
		return cur;
	}

	static GameObject LevelFailed()
	{
		LevelFailedMag m = Screen<LevelFailedMag>("GUILevelFailed");
		cur.AddComponent<WaitForBonus>();
		B("Restart", 0, 2); B("LevelPage", 1, 2);
		m._login = B("login", 0, 1).gameObject; m._Invite = B("FbInvite", 1, 1).gameObject;
		m._CollectGift = Anim(B("CollectGift", 2, 1)).gameObject; m._FreeCoins = B("FreeCoins", 3, 1).gameObject;
		m._GiftBox = Anim(I("GiftBox", .62f, .25f)).gameObject;
		Results(out m._Score, out m._HighScore, out m._CandyCollected, out m._CandiesCollectedInlevels, out m._LevlNum, out m._LevlNumShadow,
			out m._NoInternet, out m._FBloading, out m._TableView);
		return cur;
	}

	static GameObject LevelCompletes()
	{
		LevelCompletsMag m = Screen<LevelCompletsMag>("GUILevelCompletes");
		cur.AddComponent<WaitForBonus>();
		B("NextLevel", 0, 2); B("Restart", 1, 2); B("Home", 2, 2);
		m._login = B("login", 0, 1).gameObject; m._Share = B("FbShare", 1, 1).gameObject; m._Invite = B("FbInvite", 2, 1).gameObject;
		m._CollectGift = Anim(B("CollectGift", 3, 1)).gameObject; m._FreeCoins = B("FreeCoins", 3, 0).gameObject;
		m._GiftBox = Anim(I("GiftBox", .85f, .25f)).gameObject;
		m._NewHighScore = T("NewHighScore", "New high score!").gameObject;
		m.stars = Stars("Star"); m.starsEmpty = Stars("StarEmpty"); m.starsBlur = Stars("StarBlur");
		Results(out m._Score, out m._HighScore, out m._CandyCollected, out m._CandiesCollectedInlevels, out m._LevlNum, out m._LevlNumShadow,
			out m._NoInternet, out m._FBloading, out m._TableView);
		return cur;
	}

	static GameObject GameOver()
	{
		GUIGameOver m = Screen<GUIGameOver>("GUIGameOver");
		Dialog(out m._OkButton, out m._CancelButton, out m._NextButton, out m._TextItem);
		return cur;
	}

	static GameObject GameCompletes()
	{
		GameOverMag m = Screen<GameOverMag>("GUIGameGompletes");
		B("Restart", 0, 2); B("Home", 1, 2);
		m._login = B("login", 0, 1).gameObject; m._Share = B("FbShare", 1, 1).gameObject; B("FbInvite", 2, 1);
		m._NewHighScore = T("NewHighScore", "New high score!").gameObject;
		m.stars = Stars("Star"); m.starsBlur = Stars("StarBlur");
		Results(out m._Score, out m._HighScore, out m._CandyCollected, out m._CandiesCollectedInlevels, out m._LevlNum, out m._LevlNumShadow,
			out m._NoInternet, out m._FBloading, out m._TableView);
		return cur;
	}

	// ---- parts ----

	static GameObject cur;	// the screen prefab being built
	static int texts;		// labels placed on it so far

	static T Screen<T>(string name) where T : GUIItemsManager
	{
		cur = Host.NewPrefab(name);
		texts = 0;
		return cur.AddComponent<T>();
	}

	static readonly float[] Cols = { .15f, .38f, .62f, .85f };
	static readonly float[] Rows = { .04f, .11f, .18f };	// buttons stay low: the menu's 3D objects and its top bar are above

	/// <summary>A button at a grid cell of the bottom band.</summary>
	static GUIItemButton B(string name, int col, int row)
	{
		return Item<GUIItemButton, GUITexture>(name, Cols[col], Rows[row]);
	}

	/// <summary>A label, placed under the ones before it.</summary>
	static GUIItemText T(string name, string text)
	{
		GUIItemText t = Item<GUIItemText, GUIText>(name, .5f, Y());
		t.guiText.text = text;
		texts++;
		return t;
	}

	static float Y() { return .82f - .04f * texts; }

	static GUIItemImage I(string name, float x, float y)
	{
		return Item<GUIItemImage, GUITexture>(name, x, y);
	}

	static TItem Item<TItem, TElement>(string name, float x, float y) where TItem : GUIItem where TElement : GUIElement
	{
		GameObject go = Host.NewPrefab(name, cur.transform);
		go.transform.position = new Vector3(x, y, 0);
		go.AddComponent<TElement>();
		return go.AddComponent<TItem>();
	}

	/// <summary>Entry and exit animations; the item starts hidden unless shown (its entry animation shows it).</summary>
	static T Anim<T>(T item, bool shown = false) where T : Component
	{
		item.gameObject.AddComponent<MenuItemEntryAnim>();
		item.gameObject.AddComponent<MenuItemExitAnim>();
		item.gameObject.SetActive(shown);
		return item;
	}

	static GameObject Inactive(GameObject go)
	{
		go.SetActive(false);
		return go;
	}

	/// <summary>The Ok / No / Next dialog of the tutorial-like screens, with its text.</summary>
	static void Dialog(out GUIItemButton ok, out GUIItemButton no, out GUIItemButton next, out GUIItemText text)
	{
		text = T("TextItem", "");
		ok = B("OkButton", 1, 0); no = B("NoButton", 2, 0); next = B("NextButton", 0, 0);
	}

	static GameObject[] Stars(string name)
	{
		GameObject[] s = new GameObject[3];
		for (int i = 0; i < 3; i++)
			s[i] = Anim(I(name + (i + 1), .35f + .15f * i, .72f)).gameObject;
		return s;
	}

	static void Results(out GUIText score, out GUIText high, out GUIText coins, out GUIText coinsInLevel, out GUIText level, out GUIText levelShadow,
		out GameObject[] noInternet, out GameObject[] loading, out GameObject tableView)
	{
		level = T("LevlNum", "Level ").guiText; levelShadow = T("LevlNumShadow", "").guiText;
		score = T("Score", "").guiText; high = T("HighScore", "").guiText;
		coins = T("CandyCollected", "").guiText; coinsInLevel = T("CandiesCollectedInlevels", "").guiText;
		noInternet = new[] { T("NoInternet", "No connection").gameObject };
		loading = new[] { T("FBloading", "Loading...").gameObject };
		tableView = TableView();
	}

	/// <summary>The friends' ranking list the result and pause screens instantiate.</summary>
	static GameObject TableView()
	{
		GameObject tv = Make.Obj("TableView", null, new Vector3(50, 0, 0), true);	// away from the main camera's rays
		CTableView t = tv.AddComponent<CTableView>();
		t._TableViewCam = Make.Obj("TableViewCam", tv.transform, new Vector3(0, -2, -10), true);
		t._TableViewCam.AddComponent<Camera>().orthographicSize = 3;
		t._CellPrefabs = new[] { Cell<CFBCell>("CFBCell"), Cell<CFBFriendListCell>("CFBFriendListCell") };
		tv.AddComponent<FBTableViewDelegate>();
		return tv;
	}

	static GameObject Cell<T>(string name) where T : CCell
	{
		GameObject c = Make.Obj(name, null, Vector3.zero, true);
		T cell = c.AddComponent<T>();
		cell._Textfield1 = Make.Label("Textfield1", c.transform, new Vector3(-1, 0, 0), "", true);
		cell._Textfield2 = Make.Label("Textfield2", c.transform, new Vector3(.5f, 0, 0), "", true);
		cell._Textfield3 = Make.Label("Textfield3", c.transform, new Vector3(1.5f, 0, 0), "", true);
		cell._Textfield4 = Make.Label("Textfield4", c.transform, new Vector3(2, 0, 0), "", true);
		cell._ImageField1 = Make.Mesh("ImageField1", c.transform, new Vector3(-2, 0, 0), true);
		cell._ImageField2 = Make.Mesh("ImageField2", c.transform, new Vector3(-2.5f, 0, 0), true);
		if (cell is CFBFriendListCell)
		{
			Make.Box("AcceptBtn", c.transform, new Vector3(2.5f, 0, 0), new Vector3(.5f, .5f, .5f), null, true);
			Make.Box("InviteBtn", c.transform, new Vector3(2.5f, -.4f, 0), new Vector3(.5f, .3f, .5f), null, true);
		}
		return c;
	}
}

/// <summary>Small builders for scene objects and prefabs (asset = made with Host.NewPrefab).</summary>
public static class Make
{
	public static GameObject Obj(string name, Transform parent, Vector3 localPos, bool asset = false)
	{
		GameObject go = asset ? Host.NewPrefab(name, parent) : new GameObject(name);
		if (!asset && parent != null)
			go.transform.parent = parent;
		go.transform.localPosition = localPos;
		return go;
	}

	/// <summary>A visible part (no collider).</summary>
	public static GameObject Mesh(string name, Transform parent, Vector3 localPos, bool asset = false)
	{
		GameObject go = Obj(name, parent, localPos, asset);
		go.AddComponent<MeshRenderer>();
		return go;
	}

	/// <summary>A visible block with a box collider; tagged when tag is given.</summary>
	public static GameObject Box(string name, Transform parent, Vector3 localPos, Vector3 size, string tag, bool asset = false)
	{
		GameObject go = Obj(name, parent, localPos, asset);
		go.AddComponent<MeshRenderer>();
		go.AddComponent<BoxCollider>().size = size;
		if (tag != null)
			go.tag = tag;
		return go;
	}

	public static TextMesh Label(string name, Transform parent, Vector3 localPos, string text, bool asset = false)
	{
		TextMesh t = Obj(name, parent, localPos, asset).AddComponent<TextMesh>();
		t.gameObject.AddComponent<MeshRenderer>();
		t.text = text;
		return t;
	}

	public static GameObject WithId(GameObject go, string id)
	{
		go.AddComponent<ID>()._ID = id;
		return go;
	}
}
