// Screen prefabs of both scenes (what the engine's editor would hold): each a root with the screen's
// GUIItemsManager and its inspector fields, and the items its code reads or tests by name, with blank art.
using System.Collections.Generic;
using UnityEngine;

public static class Screens
{
	/// <summary>The menu scene's screen prefabs, for its ScreenManager._Screens.</summary>
	public static GameObject[] Menu()
	{
		return new GameObject[] { MainMenu(), LevelSelection(), CurrentRank(), UnlockPerLevel(), AreYouSure(), Setting(), Store(),
			FreeCoins(), Dialog<GUISpeedUpDelivery>("GUIDeliverySpeedUp").gameObject, Gift(), Empty(),
			Tutorial<GUITutorial1>("GUITutorial1", 2), Tutorial<GUITutorial2>("GUITutorial2", 0) };
	}

	/// <summary>The GamePlay scene's screen prefabs, for its ScreenManager._Screens.</summary>
	public static GameObject[] GamePlay()
	{
		return new GameObject[] { Gameplay(), Pause(), CountDown(), Continue(), LevelFailed(), LevelCompletes(),
			Dialog<GUIGameOver>("GUIGameOver").gameObject, GameCompletes(), Store(), FreeCoins(), Tutorial<GUITutorialGA1>("GUITutorialGA1", 3) };
	}

	// ---- menu screens ----

	static GameObject MainMenu()
	{
		MainMenuMag m = Screen<MainMenuMag>("GuiMainMenu");
		B("Play", 0, 2); B("Store", 1, 2); B("Settings", 2, 2); B("FreeCoins", 3, 2);
		m._login = B("FB_LogIn", 0, 1).gameObject; m._loginFirstTime = B("FB_LogInFirstTime", 1, 1).gameObject;
		m._Share = B("FbShare", 2, 1).gameObject; B("MoreGames", 3, 1); B("GameCenter", 0, 0);
		m._OneKExtra = T("OneKExtra", "+1000 coins for sharing").gameObject;
		return cur;
	}

	static GameObject LevelSelection()
	{
		LevelSelectionGuiMag m = Screen<LevelSelectionGuiMag>("GuiLevelSelection");
		B("Home", 0, 0); B("FreeCoins", 3, 0);
		m._TwentyLevels = B("UnlockLevel20", 1, 0).gameObject;
		m._FortyLevels = B("UnlockLevel40", 2, 0).gameObject;
		// Each pack's 3D box on its icon page (ButtonHandler answers its tag) is shown and hidden with its button.
		Make.Box("Ul20", m._TwentyLevels.transform, Vector3.zero, new Vector3(2, .5f, .5f), "Ul20", true).transform.position = new Vector3(0, -2.4f, 0);
		Make.Box("Ul40", m._FortyLevels.transform, Vector3.zero, new Vector3(2, .5f, .5f), "Ul40", true).transform.position = new Vector3(7, -2.4f, 0);
		return cur;
	}

	static GameObject CurrentRank()
	{
		LSAfter m = Screen<LSAfter>("GuiCurrentRank");
		B("Play", 1, 0); B("Home", 0, 0);
		m._login = B("login", 2, 0).gameObject; m._Thousandlogin = B("login", 2, 1).gameObject;
		m._Invite = B("FbInvite", 3, 0).gameObject; m._InviteText = T("InviteText", "Invite your friends").gameObject;
		m._LevlNum = T("LevlNum", "Level ").guiText; m._LevlNumShadow = T("LevlNumShadow", "Level ").guiText;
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
		GUIUnlockPerticularLevel m = Dialog<GUIUnlockPerticularLevel>("GUIUnlockPerLevel");
		m._Skip = B("SkipButton", 0, 1); m._Buy = B("BuyButton", 1, 1); m._FreeCoins = B("FreeCoinButton", 2, 1);
		return cur;
	}

	static GameObject AreYouSure()
	{
		Screen<GuiAreuSure>("GuiAreusure");
		B("Yes", 1, 1); B("No", 2, 1);
		return cur;
	}

	static GameObject Setting()
	{
		SettingMag m = Screen<SettingMag>("GuiSetting");
		B("Back", 0, 0);
		B("musicOn", 0, 2); B("musicOff", 1, 2); B("SfxOn", 2, 2); B("SfxOff", 3, 2);
		B("MrsFrostOn", 0, 1); B("MrsFrostOff", 1, 1); B("DargControlTD", 2, 1); B("TapTD", 3, 1);
		m._logout = B("logout", 3, 0).gameObject;
		m._HandMove = Anim(I("HandMove", .6f, .5f)); m._HandMove2 = Anim(I("HandMove2", .7f, .5f));
		m._HandTouch = Anim(I("HandTouch", .8f, .5f));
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
		g._besizer._Points = new[] { new Vector3(0, .5f, -2), new Vector3(0, 2.5f, -2), new Vector3(1.5f, 3, -2) };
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
		Screen<GuiEmpty>("GuiEmpty").HandAnimation2 = Anim(I("HandAnimation2", .6f, .5f));
		return cur;
	}

	/// <summary>The tutorials: the dialog, a skip button and the hand animations the screen plays (HandAnimation1..).</summary>
	static GameObject Tutorial<TScreen>(string name, int hands) where TScreen : GUIItemsManager
	{
		TScreen m = Dialog<TScreen>(name);
		B("SkipButton", 3, 0);
		for (int i = 1; i <= hands; i++)
			Set(m, "HandAnimation" + i, Anim(I("HandAnimation" + i, .1f + .2f * i, .5f)));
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
		return cur;
	}

	static GameObject FreeCoins()
	{
		GuiFreeCoins m = Screen<GuiFreeCoins>("GuiFreeCoins");
		m._TotalCandies = T("TotalCandies", "").guiText;
		m._WatchVideo1 = B("WatchVideo1", 0, 2); m._WatchVideo2 = B("WatchVideo2", 1, 2);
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
		Ranking(m, false);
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
		GUIContinue m = Dialog<GUIContinue>("GUIContinue");
		m._Skip = B("SkipButton", 3, 0); m._GetLife = B("GetLifeButton", 0, 1); m._Buy = B("BuyButton", 1, 1);
		m._FreeCoins = B("FreeCoinButton", 2, 1);
		Inactive(m._Skip.gameObject); Inactive(m._GetLife.gameObject);	// the screen shows them when coins are short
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
		Ranking(m, true);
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
		Ranking(m, true);
		return cur;
	}

	static GameObject GameCompletes()
	{
		GameOverMag m = Screen<GameOverMag>("GUIGameGompletes");
		B("Restart", 0, 2); B("Home", 1, 2);
		m._login = B("login", 0, 1).gameObject; m._Share = B("FbShare", 1, 1).gameObject; B("FbInvite", 2, 1);
		m._NewHighScore = T("NewHighScore", "New high score!").gameObject;
		m.stars = Stars("Star"); m.starsBlur = Stars("StarBlur");
		Ranking(m, true);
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

	/// <summary>
	/// A screen with the Ok / No / Next dialog and its text, set on the screen's fields of those names
	/// (_OkButton, _CancelButton, _NextButton, _TextItem) as the editor's inspector would.
	/// </summary>
	static TScreen Dialog<TScreen>(string name) where TScreen : GUIItemsManager
	{
		TScreen m = Screen<TScreen>(name);
		Set(m, "_TextItem", T("TextItem", ""));
		Set(m, "_OkButton", B("OkButton", 1, 0)); Set(m, "_CancelButton", B("NoButton", 2, 0)); Set(m, "_NextButton", B("NextButton", 0, 0));
		return m;
	}

	/// <summary>Sets a screen's inspector field by its name (screens without a common base class share these names).</summary>
	static void Set(GUIItemsManager m, string field, object value)
	{
		m.GetType().GetField(field).SetValue(m, value);
	}

	static GameObject[] Stars(string name)
	{
		GameObject[] s = new GameObject[3];
		for (int i = 0; i < 3; i++)
			s[i] = Anim(I(name + (i + 1), .35f + .15f * i, .72f)).gameObject;
		return s;
	}

	/// <summary>
	/// The pause and result screens' level label (and on the result screens: score, best, coins), online messages
	/// and friends' ranking.
	/// </summary>
	static void Ranking(GUIItemsManager m, bool scores)
	{
		string[] labels = { "_LevlNum", "_LevlNumShadow", "_Score", "_HighScore", "_CandyCollected", "_CandiesCollectedInlevels" };
		for (int i = 0; i < (scores ? labels.Length : 2); i++)
			Set(m, labels[i], T(labels[i].Substring(1), i == 0 ? "Level " : "").guiText);
		Set(m, "_NoInternet", new[] { T("NoInternet", "No connection").gameObject });
		Set(m, "_FBloading", new[] { T("FBloading", "Loading...").gameObject });
		Set(m, "_TableView", TableView());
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
		cell._ImageField1 = Make.Mesh("ImageField1", c.transform, new Vector3(-2, 0, 0), true);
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
	/// <summary>
	/// What both scenes hold first: the orthographic main camera; the screen holder with the scene's screens, ready
	/// before the scene's controller loads the first; the sound boxes, whose Start builds the clip tables before the
	/// first sound plays (empty tables: every name loads from Resources as a named placeholder); the level totals;
	/// the loading overlay, hidden until the controller shows it.
	/// </summary>
	public static ScreenManager Scene(float cameraSize, GameObject[] screens, out GameObject loading)
	{
		GameObject cam = Obj("Main Camera", null, new Vector3(0, 0, -10));
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>().orthographicSize = cameraSize;
		ScreenManager sm = new GameObject("ScreenManager").AddComponent<ScreenManager>();
		sm._Screens = screens;
		Sound<MusicPlayer>("MusicBox");
		Sound<SoundPlayer>("SoundFXBox");
		new GameObject("LevelScoreData").AddComponent<LevelScoreData>();
		loading = Obj("LoadingScreen", null, new Vector3(.5f, .5f, 0));
		loading.AddComponent<GUIText>().text = "Loading...";
		loading.SetActive(false);
		return sm;
	}

	static void Sound<T>(string name) where T : Component
	{
		GameObject go = new GameObject(name);
		go.AddComponent<AudioSource>();
		go.AddComponent<T>();
	}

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
		GameObject go = Mesh(name, parent, localPos, asset);
		go.AddComponent<BoxCollider>().size = size;
		if (tag != null)
			go.tag = tag;
		return go;
	}

	public static TextMesh Label(string name, Transform parent, Vector3 localPos, string text, bool asset = false)
	{
		TextMesh t = Mesh(name, parent, localPos, asset).AddComponent<TextMesh>();
		t.text = text;
		return t;
	}

	public static GameObject WithId(GameObject go, string id)
	{
		go.AddComponent<ID>()._ID = id;
		return go;
	}
}
