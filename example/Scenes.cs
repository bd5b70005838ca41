// Unity's part: the game's scenes, built from the scripts in src/ as the scene files would hold them. Fields are
// set as the Inspector would (private ones through reflection, as Unity's serializer does), and each button calls
// its handler by name, as a scene's persistent listener does. Links and ids are placeholders.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;
using BallType = WinBallsCollection.BallType;

public static class Scenes {
	public static void Register() {
		Engine.Register("Main", BuildMain);
		Engine.Register("Balls", BuildBalls);
		Engine.Register("Game", BuildGame);
		Engine.Register("TestAds", BuildTestAds);
		Engine.Register("TestFacebook", BuildTestFacebook);
	}

	public static void BuildMain() {
		AddAds();
		Set(Add<ElriDexHelper>("ElriDexHelper"),
			"androidDefaultMoreGames", "https://store.example.com/developer?id=example",
			"androidLikeUs", "https://social.example.com/example-games",
			"androidDefaulRateUs", "https://store.example.com/details?id=com.example.juggling",
			"appStoreRateUs", "https://apps.example.com/app/id000000000",
			"appStoreLikeUs", "https://social.example.com/example-games");
		AddFacebook();
		Set(Add<LeaderboardHelper>("LeaderboardHelper"), "leaderboardID", "highscore");
		Transform ui = Obj("Canvas").transform;
		GUIWinMain gui = Add<GUIWinMain>("GUIWinMain", ui);
		GameObject loading = Obj("loadingWin", ui);
		loading.SetActive(false);
		Set(gui, "loadingWin", loading, "splashWin", Add<CanvasGroup>("splashWin", ui));
		GameObject avatar = Obj("Avatar");
		avatar.AddComponent<Avatar>();
		Sprite(avatar, BallType.FootBall.ToString());
		Box(avatar, 2, 2);
		Buttons(gui, ui, "btRate", "btLike", "btMoreGames", "btLeaderboard");
	}

	public static void BuildBalls() {
		Transform ui = Obj("Canvas").transform;
		WinBallsCollection win = Add<WinBallsCollection>("WinBallsCollection", ui);
		ScrollRect scroll = Add<ScrollRect>("ScrollView", win.transform);
		HorizontalScrollSnap snap = scroll.gameObject.AddComponent<HorizontalScrollSnap>();
		scroll.content = Obj("Content", scroll.transform).transform;
		scroll.onValueChanged.AddListener(win.ItemChanged);
		List<Image> balls = new List<Image>(), locks = new List<Image>();
		BallType[] listed = { BallType.FootBall, BallType.Basketball, BallType.Bowling, BallType.KidBall, BallType.BaseBall, BallType.Tennis, BallType.PoolBall, BallType.Moon, BallType.Earth };
		foreach (BallType type in listed) {
			Transform page = Obj("Page" + type, scroll.content).transform;
			balls.Add(Image("img" + type, page, type.ToString()));
			locks.Add(Image("imgLock" + type, page, "lock"));
		}
		Buttons(win, ui, "btPlay", "btUnlock", "btUsed", "btBack");
		Add<Button>("btNext", ui).onClick.AddListener(() => snap.GoToScreen(snap.CurrentPage + 1));
		Add<Button>("btPrev", ui).onClick.AddListener(() => snap.GoToScreen(snap.CurrentPage - 1));
		Engine.Find("btUnlock").SetActive(false);
		Set(win, "txtName", Add<Text>("txtName", ui), "txtBounceness", Add<Text>("txtBounceness", ui),
			"txtMass", Add<Text>("txtMass", ui), "txtStar", Add<Text>("txtStar", ui), "btPlay", Find<Button>("btPlay"),
			"btUnlock", Find<Button>("btUnlock"), "btUsed", Find<Button>("btUsed"), "btNext", Find<Button>("btNext"),
			"btPrev", Find<Button>("btPrev"), "imgUsed", Image("imgUsed", ui, "used"), "avatarImages", balls, "lockImages", locks);

		WinReward reward = Add<WinReward>("WinReward", ui);
		GameObject watch = Obj("watch", reward.transform), box = Obj("messageBox", reward.transform);
		AudioSource player = Add<AudioSource>("player", reward.transform);
		player.clip = new AudioClip { name = "reward" };
		Set(reward, "watch", watch, "messageBox", box, "txtInfo", Add<Text>("txtInfo", box.transform),
			"star", Image("star", box.transform, "star").gameObject, "player", player);
		Buttons(reward, watch.transform, "btWatch");
		Buttons(reward, reward.transform, "btClose");
	}

	public static void BuildGame() {
		GameManager game = Add<GameManager>("GameManager");
		game.BallPrefabs = new GameObject[9];
		for (int i = 0; i < 9; i++) {
			GameObject ball = Prefab(((BallType)i).ToString());
			Sprite(ball, ball.name);
			Rigidbody2D body = ball.AddComponent<Rigidbody2D>();
			body.gravityScale = 3;
			Box(ball, 1, 1);
			Set(ball.AddComponent<Ball>(), "rb", body);
			game.BallPrefabs[i] = ball;
		}
		game.StarPrefab = Prefab("Star");
		game.StarPrefab.tag = "Star";
		game.StarPrefab.AddComponent<Star>();
		Sprite(game.StarPrefab, "star");
		Box(game.StarPrefab, 0.6f, 0.6f).isTrigger = true;
		game.avatar = Obj("Avatar", null, 0, -2);
		game.avatar.AddComponent<Avatar>();
		Sprite(game.avatar, "");
		Box(game.avatar, 1, 1);
		GameObject death = Obj("Death", null, 0, -7);
		death.tag = "Death";
		Box(death, 20, 2).isTrigger = true;
		Box(Obj("WallLeft", null, -3.5f, 0), 1, 40);
		Box(Obj("WallRight", null, 3.5f, 0), 1, 40);

		Transform ui = Obj("Canvas").transform;
		GUIManager gui = Add<GUIManager>("GUIManager", ui);
		GUIGameOver over = Add<GUIGameOver>("GUIGameOver", ui);
		Set(gui, "txtHighScore", Add<Text>("txtHighScore", ui), "txtStar", Add<Text>("txtStar", ui),
			"txtTapTheBall", Text("txtTapTheBall", ui, "Tap the ball"), "guiGameOver", over);
		Buttons(gui, ui, "btBack");
		Set(over, "btPlay", Add<Button>("btPlay", over.transform));
		Find<Button>("btPlay").onClick.AddListener(over.btPlaye_clicked);
		Buttons(over, over.transform, "btRate", "btLike", "btMoreGames", "btShare", "btLeaderboard", "btReward");
		Text best = Text("txtCurrentBest", ui, "Current best");
		best.gameObject.AddComponent<Winner>();
		Set(Add<GUIScore>("GUIScore", ui), "txtScore", Add<Text>("txtScore", ui), "txtCurrentBest", best);
		AudioSource score = Add<AudioSource>("scorePlayer");
		score.clip = new AudioClip { name = "score" };
		Set(Add<AudioManager>("AudioManager"), "clipKick", new AudioClip { name = "kick" }, "cheer", new AudioClip { name = "cheer" },
			"clipFailed", new AudioClip { name = "fail" }, "clipStar", new AudioClip { name = "star" },
			"player", Add<AudioSource>("player"), "scorePlayer", score);
	}

	public static void BuildTestAds() {
		AddAds();
		Transform ui = Obj("Canvas").transform;
		TestAds test = Set(Add<TestAds>("TestAds", ui), "txtInfo", Add<Text>("txtInfo", ui));
		Buttons(test, ui, "bt_ShowAds", "bt_ShowAdmob", "bt_UnityAds", "bt_ChartBoostAds", "bt_ShowVungleAds", "bt_TestChartBoost", "bt_MoreApps", "btGetReward");
	}

	public static void BuildTestFacebook() {
		AddFacebook();
		Transform ui = Obj("Canvas").transform;
		TestFacebook test = Add<TestFacebook>("TestFacebook", ui);
		GameObject panel = Obj("panelUploadScore", ui);
		Set(test, "imgAvatar", Add<Image>("imgAvatar", ui), "txtName", Add<Text>("txtName", ui),
			"txtInfo", Add<Text>("txtInfo", ui), "panelUploadScore", panel);
		Buttons(test, ui, "btFBLogin", "btUserInfo", "btGetUserName", "btGetUserAvatar", "btUploadScreenShot");
		Buttons(test, panel.transform, "btOK");
	}

	static void AddAds() {
		Set(Add<Ads>("Ads"), "UnityID_Android", "0000001", "UnityID_IOS", "0000002",
			"AdmobID_Android", "ca-app-pub-0000000000000000/0000000001", "AdmobID_IOS", "ca-app-pub-0000000000000000/0000000002",
			"vungleID", "example-vungle-id", "adsEvery", 3, "adsCrossPromotionEvery", 2, "adsDelay", 2);
	}

	static void AddFacebook() {
		FacebookHelper facebook = Add<FacebookHelper>("FacebookHelper");
		facebook.androidAppLink = "https://applinks.example.com/android";
		facebook.iOsAppLink = "https://applinks.example.com/ios";
		facebook.appLinkAvatar = "https://applinks.example.com/icon.png";
	}

	static GameObject Obj(string name, Transform parent = null, float x = 0, float y = 0) {
		GameObject go = new GameObject(name);
		go.transform.parent = parent;
		go.transform.position = new Vector3(x, y, 0);
		return go;
	}

	static GameObject Prefab(string name) {
		GameObject go = new GameObject(name);
		Engine.Asset(go);
		return go;
	}

	static T Add<T>(string name, Transform parent = null) where T : Component {
		return Obj(name, parent).AddComponent<T>();
	}

	static T Find<T>(string name) {
		return Engine.Find(name).GetComponent<T>();
	}

	static Text Text(string name, Transform parent, string text) {
		Text t = Add<Text>(name, parent);
		t.text = text;
		return t;
	}

	static Image Image(string name, Transform parent, string sprite) {
		Image image = Add<Image>(name, parent);
		image.sprite = new Sprite { name = sprite };
		return image;
	}

	static void Sprite(GameObject go, string sprite) {
		go.AddComponent<SpriteRenderer>().sprite = new Sprite { name = sprite };
	}

	static Collider2D Box(GameObject go, float width, float height) {
		Collider2D box = go.AddComponent<Collider2D>();
		box.size = new Vector2(width, height);
		return box;
	}

	/// Makes the buttons, each wired to its handler NAME_clicked on target.
	static void Buttons(Component target, Transform parent, params string[] names) {
		foreach (string name in names)
			Add<Button>(name, parent).onClick.AddListener((Action)Delegate.CreateDelegate(typeof(Action), target, name + "_clicked"));
	}

	/// Sets fields by name, private ones too, as a scene file would.
	static T Set<T>(T target, params object[] fieldsAndValues) {
		for (int i = 0; i < fieldsAndValues.Length; i += 2) {
			FieldInfo field = null;
			for (Type t = target.GetType(); field == null; t = t.BaseType)
				field = t.GetField((string)fieldsAndValues[i], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			field.SetValue(target, fieldsAndValues[i + 1]);
		}
		return target;
	}
}
