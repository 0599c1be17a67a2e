// The "GamePlay" scene: every object, component, tag and inspector reference the scene holds, in start order.
using UnityEngine;
using static eCollectiblesState;

public static class GamePlayScene
{
	// Obstacle kinds the level layouts use (eObsType value), what each drops when broken (eCollectiblesState)
	// or falls as, and its hit sound (LevelMag.DestroyEffect 1-5).
	static readonly int[] Kinds = { 4, 5, 6, 7, 8, 33, 34, 37, 39, 40, 41, 42, 44, 45, 47, 59 };

	// Falling items, in CollectibleHandler's order: 0 acid, 1 ball contract, 2 fast, 3 heavy, 4 multiple,
	// 5 slow, 6 candy, 7 danger, 8 paddle expand, 9 paddle contract, 10 santa hat, 11-13 socks.
	static readonly eCollectiblesState[] Items = { Collectibles_Ball_Acid, Collectibles_Ball_Contract, Collectibles_Ball_Fast,
		Collectibles_Ball_Heavy, Collectibles_Ball_Multiple, Collectibles_Ball_Slow, Collectibles_Candy, Collectibles_Danger,
		Collectibles_Paddle_Expand, Collectibles_Paddle_Contract, Collectibles_SantaHat, Collectibles_SantaSocks, Collectibles_SantaSocks,
		Collectibles_SantaSocks };

	public static void Build()
	{
		// Camera (orthographic, size 6: the view is 8 x 12 units, x -4..4 as far as the paddle goes).
		GameObject loading;
		ScreenManager screens = Make.Scene(6, Screens.GamePlay(), out loading);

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
		lm._LevelCompleteChopPref = Make.Obj("Chop", null, Vector3.zero, true);
		lm._LevelCompleteChopPref.AddComponent<Chop>();

		BlastManager blast = new GameObject("BlastManager").AddComponent<BlastManager>();
		blast._BlastPrefabs = new GameObject[] { Make.Mesh("Blast", null, Vector3.zero, true), Make.Mesh("BlastDrop", null, Vector3.zero, true) };
		lm._BlastManager = blast;

		// Paddle with its touch glow and spare-life label.
		GameObject paddle = Make.Mesh("Paddle", null, new Vector3(0, -4.5f, 0));
		paddle.tag = "paddle";
		CapsuleCollider capsule = paddle.AddComponent<CapsuleCollider>();
		capsule.direction = 0;
		capsule.height = 2.53f;
		capsule.radius = .25f;
		paddle.AddComponent<Rigidbody>().isKinematic = true;
		paddle.AddComponent<Animation>();
		GameObject touch = Make.Obj("TouchIndicator", paddle.transform, Vector3.zero);
		TouchIndicatorScript ti = touch.AddComponent<TouchIndicatorScript>();
		ti._Indicator = Make.Mesh("Glow", touch.transform, Vector3.zero);
		ti._Indicator.SetActive(false);
		lm._Paddle = paddle;

		// Balls: the prefab rides on the paddle until launched; materials 0 normal, 1 fast, 2 slow, 3 acid, 4 multi.
		GameObject ball = Make.Mesh("Ball", null, Vector3.zero, true);
		ball.tag = "ball";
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
		bm._DiffTexture = new[] { new Material(), new Material(), new Material(), new Material(), new Material() };
		bm._Paddle = paddle;
		bm._LevelOpener = lm;
		bm._SpeedMutipleBall = 8;

		CollectibleHandler ch = new GameObject("CollectibleHandler").AddComponent<CollectibleHandler>();
		ch._CollectiblePrefs = System.Array.ConvertAll(Items, Item);
		ch._TopBoundryCollider = top.transform;
		ch._Paddle = paddle.transform;
		ch._levelComplete = lm;
		ch._screenMag = screens;
		lm._CollectibleHandler = ch.gameObject;

		Paddle p = paddle.AddComponent<Paddle>();
		p._Sensitivity = 40;
		p._PaddleTwoTouchSpeed = 6;
		p._BallManager = bm;
		p._TouchIndicator = ti;
		p._BgCam = Make.Obj("BgCamera", null, new Vector3(0, 0, -20)).transform;
		p._MainCam = Camera.main.transform;
		p._screenMag = screens;
		p._CollectibleHandler = ch;
		p._LevelMag = lm;
		p._Life = Make.Label("Life", null, new Vector3(-3, 5.4f, 0), "");
		PaddlePowerUps pp = paddle.AddComponent<PaddlePowerUps>();
		pp._BallMag = bm.gameObject;
		pp._LevelMag = lm;

		// Level builder: one obstacle prefab for each kind the layouts use (index = kind - 1).
		LevelHandler lh = new GameObject("LevelHandler").AddComponent<LevelHandler>();
		lh._LevelMag = lm;
		lh._Pattern = pattern;
		lh._StaticPattern = staticPattern;
		lh._ObsPrefabs = new GameObject[107];
		foreach (int k in Kinds)
			lh._ObsPrefabs[k - 1] = Obstacle(k);
		LevelManager lmgr = new GameObject("LevelManager").AddComponent<LevelManager>();
		lmgr._levelHandler = lh;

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
			case 4: case 5: case 6: case 7: case 8: bl._PowerUpID = (int)Collectibles_Candy; break;
			case 33: bl._FallObjectID = "cap"; break;
			case 34: bl._FallObjectID = "socks"; break;
			case 37: bl._FallObjectID = "coin"; break;
			case 39: bl._PowerUpID = (int)Collectibles_Ball_Multiple; break;
			case 40: bl._PowerUpID = (int)Collectibles_Ball_Heavy; break;
			case 41: bl._PowerUpID = (int)Collectibles_Ball_Fast; break;
			case 42: bl._PowerUpID = (int)Collectibles_Ball_Slow; break;
			case 44: bl._PowerUpID = (int)Collectibles_Ball_Acid; break;
			case 45: bl._PowerUpID = (int)Collectibles_Paddle_Expand; break;
			case 47: bl._PowerUpID = (int)Collectibles_Ball_Contract; break;
			case 59: bl._PowerUpID = (int)Collectibles_Paddle_Contract; break;
		}
		return go;
	}

	/// <summary>A falling item prefab: trigger sphere with a body, tagged "collectibles", named after its kind.</summary>
	static GameObject Item(eCollectiblesState id)
	{
		GameObject go = Make.Mesh(id.ToString().Substring("Collectibles_".Length), null, Vector3.zero, true);
		go.tag = "collectibles";
		go.AddComponent<SphereCollider>().radius = .3f;
		go.AddComponent<Rigidbody>();
		Collectibles c = go.AddComponent<Collectibles>();
		c.collectibleID = id;
		c._Curve = AnimationCurve.Linear(0, 0, 1, 1);
		c._FinalScale = Vector3.one;
		c._Duration = .5f;
		c._FrameRateDependant = true;
		return go;
	}
}
