// The "GamePlay" scene: every object, component, tag and inspector reference the scene holds, in start order.
using UnityEngine;

public static class GamePlayScene
{
	// Obstacle kinds the level layouts use (eObsType value), what each drops when broken (eCollectiblesState)
	// or falls as, and its hit sound (LevelMag.DestroyEffect 1-5).
	static readonly int[] Kinds = { 4, 5, 6, 7, 8, 33, 34, 37, 39, 40, 41, 42, 44, 45, 47, 59 };

	public static void Build()
	{
		// Camera (orthographic, size 6: the view is 8 x 12 units, x -4..4 as far as the paddle goes).
		GameObject cam = Make.Obj("Main Camera", null, new Vector3(0, 0, -10));
		cam.tag = "MainCamera";
		Camera camera = cam.AddComponent<Camera>();
		camera.orthographic = true;
		camera.orthographicSize = 6;
		GameObject bgCam = Make.Obj("BgCamera", null, new Vector3(0, 0, -20));
		bgCam.AddComponent<Camera>().orthographicSize = 6;

		// Screens: ready before GUIHandler.Start loads the first one.
		ScreenManager screens = new GameObject("ScreenManager").AddComponent<ScreenManager>();
		screens._Screens = Screens.GamePlay();

		GameObject music = new GameObject("MusicBox");
		music.AddComponent<AudioSource>();
		music.AddComponent<MusicPlayer>();
		GameObject sfx = new GameObject("SoundFXBox");
		sfx.AddComponent<AudioSource>();
		sfx.AddComponent<SoundPlayer>();
		new GameObject("LevelScoreData").AddComponent<LevelScoreData>();

		// Walls: left, right and top; the bottom is open.
		Make.Box("WallLeft", null, new Vector3(-4.25f, 0, 0), new Vector3(.5f, 14, 1), null);
		Make.Box("WallRight", null, new Vector3(4.25f, 0, 0), new Vector3(.5f, 14, 1), null);
		GameObject top = Make.Box("WallTop", null, new Vector3(0, 6.25f, 0), new Vector3(9, .5f, 1), null);

		// Level root: LevelMag with the brick container, the static container and the score.
		GameObject level = Make.Obj("Level", null, Vector3.zero);
		LevelMag lm = level.AddComponent<LevelMag>();
		GameObject pattern = Make.Obj("Pattern", level.transform, Vector3.zero);
		GameObject staticPattern = Make.Obj("StaticPattern", level.transform, Vector3.zero);
		lm._CurPattern = pattern.transform;
		lm._StaticPattern = staticPattern.transform;
		lm._ScoreMesh = Make.Label("LevelScore", level.transform, new Vector3(2.5f, 5.4f, 0), "0");
		lm._screenMag = screens;
		GameObject chop = Make.Obj("Chop", null, Vector3.zero, true);
		chop.AddComponent<Chop>();
		lm._LevelCompleteChopPref = chop;

		BlastManager blast = new GameObject("BlastManager").AddComponent<BlastManager>();
		blast._BlastPrefabs = new GameObject[] { Part("Blast"), Part("BlastDrop") };
		lm._BlastManager = blast;

		// Paddle with its touch glow and spare-life label.
		GameObject paddle = Make.Obj("Paddle", null, new Vector3(0, -4.5f, 0));
		paddle.tag = "paddle";
		paddle.AddComponent<MeshRenderer>();
		CapsuleCollider capsule = paddle.AddComponent<CapsuleCollider>();
		capsule.direction = 0;
		capsule.height = 2.53f;
		capsule.radius = .25f;
		Rigidbody prb = paddle.AddComponent<Rigidbody>();
		prb.isKinematic = true;
		prb.useGravity = false;
		paddle.AddComponent<Animation>();
		GameObject touch = Make.Obj("TouchIndicator", paddle.transform, Vector3.zero);
		TouchIndicatorScript ti = touch.AddComponent<TouchIndicatorScript>();
		ti._Indicator = Make.Obj("Glow", touch.transform, Vector3.zero);
		ti._Indicator.AddComponent<MeshRenderer>();
		ti._Indicator.SetActive(false);
		lm._Paddle = paddle;

		// Balls: the prefab rides on the paddle until launched; materials 0 normal, 1 fast, 2 slow, 3 acid, 4 multi.
		GameObject ball = Make.Obj("Ball", null, Vector3.zero, true);
		ball.tag = "ball";
		ball.AddComponent<MeshRenderer>();
		ball.AddComponent<SphereCollider>().radius = .2f;
		Rigidbody brb = ball.AddComponent<Rigidbody>();
		brb.isKinematic = true;
		brb.useGravity = false;
		Ball b = ball.AddComponent<Ball>();
		b._Speed = 8;
		b._OffsetFromPaddle = new Vector3(0, .45f, 0);
		b._ScaleUpCurve = AnimationCurve.Linear(0, 0, 1, 1);
		b._ScaleDownCurve = AnimationCurve.Linear(0, 0, 1, 1);
		BallManager bm = new GameObject("BallManager").AddComponent<BallManager>();
		bm._BallPrefabArray = new GameObject[] { ball };
		bm._DiffTexture = new Material[5];
		for (int i = 0; i < 5; i++)
			bm._DiffTexture[i] = new Material();
		bm._Paddle = paddle;
		bm._LevelOpener = lm;
		bm._SpeedMutipleBall = 8;

		// Falling items, in CollectibleHandler's order: 0 acid, 1 ball contract, 2 fast, 3 heavy, 4 multiple,
		// 5 slow, 6 candy, 7 danger, 8 paddle expand, 9 paddle contract, 10 santa hat, 11-13 socks.
		CollectibleHandler ch = new GameObject("CollectibleHandler").AddComponent<CollectibleHandler>();
		ch._CollectiblePrefs = new GameObject[] {
			Item("AcidBall", eCollectiblesState.Collectibles_Ball_Acid, ""),
			Item("SmallBall", eCollectiblesState.Collectibles_Ball_Contract, ""),
			Item("FastBall", eCollectiblesState.Collectibles_Ball_Fast, ""),
			Item("HeavyBall", eCollectiblesState.Collectibles_Ball_Heavy, ""),
			Item("MultipleBall", eCollectiblesState.Collectibles_Ball_Multiple, ""),
			Item("SlowBall", eCollectiblesState.Collectibles_Ball_Slow, ""),
			Item("Candy", eCollectiblesState.Collectibles_Candy, "candy"),
			Item("Danger", eCollectiblesState.Collectibles_Danger, ""),
			Item("PaddleExpand", eCollectiblesState.Collectibles_Paddle_Expand, ""),
			Item("PaddleContract", eCollectiblesState.Collectibles_Paddle_Contract, ""),
			Item("SantaHat", eCollectiblesState.Collectibles_SantaHat, "cap"),
			Item("Socks1", eCollectiblesState.Collectibles_SantaSocks, "socks"),
			Item("Socks2", eCollectiblesState.Collectibles_SantaSocks, "socks"),
			Item("Socks3", eCollectiblesState.Collectibles_SantaSocks, "socks") };
		ch._TopBoundryCollider = top.transform;
		ch._Paddle = paddle.transform;
		ch._levelComplete = lm;
		ch._screenMag = screens;
		ch._BallManager = bm;
		lm._CollectibleHandler = ch.gameObject;

		Paddle p = paddle.AddComponent<Paddle>();
		p._Sensitivity = 40;
		p._PaddleTwoTouchSpeed = 6;
		p._BallManager = bm;
		p._TouchIndicator = ti;
		p._BgCam = bgCam.transform;
		p._MainCam = cam.transform;
		p._screenMag = screens;
		p._CollectibleHandler = ch;
		p._LevelMag = lm;
		p._Life = Make.Label("Life", null, new Vector3(-3, 5.4f, 0), "");
		PaddlePowerUps pp = paddle.AddComponent<PaddlePowerUps>();
		pp._BallMag = bm.gameObject;
		pp._LevelMag = lm;

		// Level builder: one obstacle prefab for each kind the layouts use (index = kind - 1).
		LevelHandler lh = new GameObject("LevelHandler").AddComponent<LevelHandler>();
		lh._Player = paddle.transform;
		lh._LevelMag = lm;
		lh._Pattern = pattern;
		lh._StaticPattern = staticPattern;
		lh._ObsPrefabs = new GameObject[107];
		foreach (int k in Kinds)
			lh._ObsPrefabs[k - 1] = Obstacle(k);
		LevelManager lmgr = new GameObject("LevelManager").AddComponent<LevelManager>();
		lmgr._levelHandler = lh;

		GameObject loading = Make.Obj("LoadingScreen", null, new Vector3(.5f, .5f, 0));
		loading.AddComponent<GUIText>().text = "Loading...";

		// The scene controller starts last: the level is built and every part it hands on to is in place.
		GUIHandler gh = new GameObject("GUIHandler").AddComponent<GUIHandler>();
		gh._LoadngScreen = loading;
		gh._screenMag = screens;
		gh._LevelMag = lm;
		gh._LevelManager = lmgr;
		gh._Paddle = p;
		gh._CollectibleHandler = ch;
	}

	/// <summary>An obstacle prefab: a block tagged "block" with what it drops (gift boxes, balls, ice) or falls as.</summary>
	static GameObject Obstacle(int kind)
	{
		GameObject go = Make.Box(((eObsType)kind).ToString(), null, Vector3.zero, new Vector3(1, .5f, 1), "block", true);
		Block bl = go.AddComponent<Block>();
		bl._TypeOfBlock = kind;
		bl._Score = 2000;
		bl._HitType = kind <= 8 ? 4 : kind == 37 ? 5 : kind == 47 ? 2 : kind == 44 ? 3 : 1;
		switch (kind)
		{
			case 4: case 5: case 6: case 7: case 8: bl._PowerUpID = (int)eCollectiblesState.Collectibles_Candy; break;
			case 33: bl._FallObjectID = "cap"; break;
			case 34: bl._FallObjectID = "socks"; break;
			case 37: bl._FallObjectID = "coin"; break;
			case 39: bl._PowerUpID = (int)eCollectiblesState.Collectibles_Ball_Multiple; break;
			case 40: bl._PowerUpID = (int)eCollectiblesState.Collectibles_Ball_Heavy; break;
			case 41: bl._PowerUpID = (int)eCollectiblesState.Collectibles_Ball_Fast; break;
			case 42: bl._PowerUpID = (int)eCollectiblesState.Collectibles_Ball_Slow; break;
			case 44: bl._PowerUpID = (int)eCollectiblesState.Collectibles_Ball_Acid; break;
			case 45: bl._PowerUpID = (int)eCollectiblesState.Collectibles_Paddle_Expand; break;
			case 47: bl._PowerUpID = (int)eCollectiblesState.Collectibles_Ball_Contract; break;
			case 59: bl._PowerUpID = (int)eCollectiblesState.Collectibles_Paddle_Contract; break;
		}
		return go;
	}

	/// <summary>A falling item prefab: trigger sphere with a body, tagged "collectibles".</summary>
	static GameObject Item(string name, eCollectiblesState id, string fallName)
	{
		GameObject go = Make.Obj(name, null, Vector3.zero, true);
		go.tag = "collectibles";
		go.AddComponent<MeshRenderer>();
		go.AddComponent<SphereCollider>().radius = .3f;
		go.AddComponent<Rigidbody>();
		Collectibles c = go.AddComponent<Collectibles>();
		c.collectibleID = id;
		c._name = fallName;
		c._Curve = AnimationCurve.Linear(0, 0, 1, 1);
		c._FinalScale = Vector3.one;
		c._Duration = .5f;
		c._FrameRateDependant = true;
		return go;
	}

	static GameObject Part(string name)
	{
		GameObject go = Make.Obj(name, null, Vector3.zero, true);
		go.AddComponent<MeshRenderer>();
		return go;
	}
}
