// Scene 0, the menu: every object, component, tag and inspector reference the scene holds, in start order.
using UnityEngine;

public static class MenuScene
{
	public static void Build()
	{
		// Camera (orthographic, size 5: the view is 6.67 x 10 units). The top bar rides on it, so it stays
		// in view while the pager moves the camera between the two pages of level icons (7 units apart).
		GameObject loading;
		ScreenManager screens = Make.Scene(5, Screens.Menu(), out loading);
		Transform bar = Camera.main.transform;

		// Top bar: coins ("store" opens the store), the alarm clock and the gift timer under it.
		GameObject store = Make.Box("CoinBar", bar, new Vector3(-2, 4.4f, 10), new Vector3(2, .6f, .5f), "store");
		TextMesh candyText = Make.Label("Coins", store.transform, new Vector3(.3f, 0, -.1f), "");
		candyText.gameObject.AddComponent<DisplayCandyCount>();
		GameObject alarm = Make.Box("Alarm", bar, new Vector3(2, 4.4f, 10), new Vector3(.8f, .8f, .5f), "alaram");
		GameObject alarmOn = Make.Mesh("AlaramOn", alarm.transform, Vector3.zero);
		alarmOn.SetActive(false);
		GameObject countDown = Make.Obj("TimeCountDown", bar, new Vector3(2, 3.8f, 10));
		WaitForBonus wait = countDown.AddComponent<WaitForBonus>();
		BonusTimer timer = countDown.AddComponent<BonusTimer>();
		timer._TextMesh = Make.Label("Timer", countDown.transform, Vector3.zero, "");
		timer._AlaramOn = alarmOn;

		// Level page: ButtonHandler makes the 40 icons (5 a row, pages 7 units apart) and hides this page.
		GameObject levelPage = Make.Obj("LevelSelection", null, Vector3.zero);
		GameObject buttons = Make.Obj("LevelButtonHandler", levelPage.transform, Vector3.zero);
		ButtonHandler bh = buttons.AddComponent<ButtonHandler>();
		bh._ButtonInstance = IconPrefab();
		bh._screenMag = screens;

		// Pager: moves the camera between the two icon pages; its dots ride on the camera.
		GameObject pager = Make.Obj("Pager", bar, new Vector3(0, 0, 10));
		CPageView pv = pager.AddComponent<CPageView>();
		pv._MaskData = new Maskdata[0];
		pv._ScrollType = eScrollType.ScorllHorizontal;
		pv._ScreenMag = screens;
		pv._PageSize = 7;
		pv._NumPages = 2;
		CPagingIndicator dots = pager.AddComponent<CPagingIndicator>();
		dots._PageIndicatorPrefab = Make.Mesh("PageDot", null, Vector3.zero, true);
		dots._BasePosition = new Vector3(0, -3.3f, 0);
		dots._PositionDiff = new Vector3(.5f, 0, 0);

		// Menu page: gift tree, title letters, cross-promotion icons, the "follow us" link.
		GameObject menu = Make.Obj("Menu", null, Vector3.zero);
		GameObject tree = Make.Box("GiftTree", menu.transform, new Vector3(0, .5f, 0), new Vector3(2, 2.5f, .5f), "GiftTree");
		gift g = tree.AddComponent<gift>();
		g._WaitScript = wait;
		g._screenMag = screens;
		g._GiftBox = Make.Box("GiftBox", null, Vector3.zero, new Vector3(.6f, .6f, .6f), "GiftBox", true);
		g._GiftBox.AddComponent<Rigidbody>().isKinematic = true;	// no ground here: a pushed box would fall out of view
		g._GiftBox.AddComponent<giftBox>();
		g._GiftParticals = Make.Obj("GiftParticals", null, Vector3.zero, true);
		g._Time = 1f;
		g._Distance = .1f;
		g._TreeSpeed = .5f;
		g._AlaramOn = alarmOn;

		title t = Make.Obj("Title", menu.transform, Vector3.zero).AddComponent<title>();
		t._letters = new Transform[20];
		for (int i = 0; i < 20; i++)
		{
			GameObject letter = Make.Box("Title" + (i + 1), t.transform, new Vector3(-2.925f + .65f * (i % 10), i < 10 ? 3.3f : 2.6f, 0), new Vector3(.5f, .5f, .5f), "Title");
			Make.WithId(letter, "" + (i + 1));
			letter.AddComponent<Rigidbody>().isKinematic = true;	// no joints here: a knocked letter would fall away
			t._letters[i] = letter.transform;
		}
		for (int i = 1; i <= 4; i++)
			Make.Box("icon" + i, menu.transform, new Vector3(-4f + 1.6f * i, -2.3f, 0), new Vector3(.7f, .7f, .5f), "icon" + i);
		Make.Box("FBfollowUs", menu.transform, new Vector3(-2.3f, -1.2f, 0), new Vector3(1, .6f, .5f), "FBfollowUs");
		TextMesh like = Make.Label("Like1K", menu.transform, new Vector3(-2.3f, -.6f, 0), "+500");

		// Facebook loading overlay (prefab): a cancel button tagged FBloadCancle in front of everything.
		GameObject fbLoading = Make.Obj("FbLoading", null, Vector3.zero, true);
		Make.Box("FBloadCancle", fbLoading.transform, new Vector3(0, -1, -5), new Vector3(1.5f, .6f, .5f), "FBloadCancle", true);

		// The menu controller starts last: everything it touches in Start is in place.
		MenuHandler mh = new GameObject("MenuHandler").AddComponent<MenuHandler>();
		mh._LoadngScreen = loading;
		mh._ButtonHandler = buttons;
		mh._Menu = menu;
		mh._LevelSelection = levelPage;
		mh._PagerMove = pager;
		mh._like1Ktext = like.gameObject;
		mh._screenMag = screens;
		mh._WaitForBonus = wait;
		mh._treeGift = g;
		mh._title = t;
		mh._candyText = candyText;
		mh._FbLoadngPrefabs = fbLoading;
		mh._Indicator = dots;
	}

	/// <summary>A level icon: number, shadow, lock, cherry and three stars; collider tagged Icon.</summary>
	static GameObject IconPrefab()
	{
		GameObject icon = Make.Box("Icon", null, Vector3.zero, new Vector3(.8f, .8f, .5f), "Icon", true);
		Icon ic = icon.AddComponent<Icon>();
		ic._Text = Make.Label("Text", icon.transform, new Vector3(0, 0, -.2f), "", true).gameObject;
		ic._TextShadow = Make.Label("TextShadow", icon.transform, new Vector3(.03f, -.03f, -.1f), "", true).gameObject;
		ic._Lock = Make.Mesh("Lock", icon.transform, new Vector3(0, 0, -.3f), true);
		ic._Cherry = Make.Mesh("Cherry", icon.transform, new Vector3(.3f, .3f, -.3f), true);
		for (int i = 0; i < 3; i++)
			ic._Star[i] = Make.Mesh("Star" + (i + 1), icon.transform, new Vector3(-.25f + .25f * i, -.35f, -.3f), true);
		ic._UnlockStarMat = new Material();
		return icon;
	}
}
