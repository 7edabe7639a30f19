using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The three levels, built in code since engine scenes are not written: the objects, names, tags
/// and components the scripts look up, prefabs wired to their public fields, blank placeholder
/// sprites for art, collider boxes and animation clip events.
/// </summary>
public static class Levels {
	static Dictionary<string, GameObject> prefabs;

	/// <summary>
	/// Each level name maps to the method that builds its objects when that level loads.
	/// </summary>
	public static void Register() {
		Engine.levels["GameMenu"] = GameMenu;
		Engine.levels["GamePlay"] = GamePlay;
		Engine.levels["GameLeaderboard"] = GameLeaderboard;
	}

	static void GameMenu() {
		// Each level starts an empty prefab table, so Wire only ever finds prefabs made for the
		// level being built.
		prefabs = new Dictionary<string, GameObject>();
		// Wired before anything else exists, so every empty GameObject field of GameMenuScript
		// gets a plain prefab.
		Wire(Obj("GameMenu").AddComponent<GameMenuScript>());
		foreach (MenuScript.ButtonType type in Enum.GetValues(typeof(MenuScript.ButtonType))) {
			// Buttons stack one unit apart downwards in enum order: value 2 sits at y = -2.
			Obj(type.ToString(), 0, -(int)type).AddComponent<MenuScript>()._buttonType = type;
		}
		Obj("Load").AddComponent<Canvas>();
	}

	static void GamePlay() {
		prefabs = new Dictionary<string, GameObject>();
		// Tagged "Player" so other scripts can find the hero by tag.
		GameObject pacman = Obj("Pacman", 0, -3.5f, null, "Player");
		PacmanScript game = pacman.AddComponent<PacmanScript>();
		Animator animator = pacman.AddComponent<Animator>();
		animator.AddClip("isPlayerShot", "endShot", 0.3f);
		animator.AddClip("isPlayer2Shot", "endShot2", 0.3f);
		Art(pacman, "pacman");
		Box(pacman, 0.6f, 0.8f);
		Obj("PacmanShadow", 0, -0.45f, pacman);
		Obj("Main Camera").AddComponent<AudioSource>();
		Obj("Background").AddComponent<Animator>();
		GameObject warningPanel = Obj("Warning");
		warningPanel.AddComponent<Animator>();
		warningPanel.AddComponent<Image>();
		game.txtdan = Label("txtdan", -2.5f, 4.5f, null);
		game.txtdiem = Label("txtdiem", 0, 4.5f, null);
		game.warning = Obj("warning", -2.5f, 4f);
		game.bullet2 = Obj("bullet2", -2.5f, 3.5f);
		game.txtdan2 = Label("txtdan2", 0.4f, 0, game.bullet2);
		game.BgWarning = Obj("BgWarning");
		game.BgWarning.AddComponent<Image>();
		Obj("pause", 2.8f, 4.5f).AddComponent<PlayerUIScript>()._buttonType = PlayerUIScript.ButtonType.btnPause;

		GameObject gameOver = Obj("GameOver");
		Obj("gameover", 0, 2.5f, gameOver);
		GameObject stars = Obj("sao", 0, 1.8f, gameOver);
		// Four stars at x = -0.9, -0.3, 0.3 and 0.9, drawn grey (0.3) until lit.
		game.stars = new GameObject[4];
		for (int i = 0; i < 4; i++) {
			game.stars[i] = Obj("star" + (i + 1), i * 0.6f - 0.9f, 0, stars);
			Art(game.stars[i], "star").color = new Color(0.3f, 0.3f, 0.3f, 1);
		}
		GameObject texts = Obj("txt", 0, 1f, gameOver);
		game.txtScore = Label("txtScore", 0, 0.3f, texts);
		game.txtBest = Label("txtBest", 0, -0.3f, texts);
		Obj("ImgBuy", 0, 0.5f, gameOver);
		string[] buttons = { "resume", "play", "music", "home", "effect", "share", "option", "back", "1do", "2do", "3do", "Buy", "BackBuy", "Free" };
		PlayerUIScript.ButtonType[] types = {
			PlayerUIScript.ButtonType.btnResume, PlayerUIScript.ButtonType.btnPlayAgain, PlayerUIScript.ButtonType.btnMusic,
			PlayerUIScript.ButtonType.btnHome, PlayerUIScript.ButtonType.btnEffect, PlayerUIScript.ButtonType.btnShare,
			PlayerUIScript.ButtonType.btnOption, PlayerUIScript.ButtonType.btnBack, PlayerUIScript.ButtonType.btn1Do,
			PlayerUIScript.ButtonType.btn2Do, PlayerUIScript.ButtonType.btn3Do, PlayerUIScript.ButtonType.btnBuy,
			PlayerUIScript.ButtonType.btnBackBuy, PlayerUIScript.ButtonType.btnFree
		};
		// Three columns at x = -1.5, 0 and 1.5, rows 0.7 apart from y = -0.5; "effect" (i = 4)
		// sits at (0, -1.2). buttons and types must stay the same length and order.
		for (int i = 0; i < buttons.Length; i++) {
			Obj(buttons[i], (i % 3 - 1) * 1.5f, -0.5f - i / 3 * 0.7f, gameOver).AddComponent<PlayerUIScript>()._buttonType = types[i];
		}
		// Must follow the loop, since Find needs "music" and "effect" to exist; a null parent
		// would leave the tick at the root.
		Art(Obj("musicTick", 0.5f, 0, GameObject.Find("music")), "tick");
		Art(Obj("effectTick", 0.5f, 0, GameObject.Find("effect")), "tick");

		// Prefabs are made before the scripts that name them are wired: Wire only fills fields
		// still null and makes a plain prefab for any name not yet in the table.
		GameObject dan = Prefab("dan");
		Wire(dan.AddComponent<DanScript>());
		dan.AddComponent<AudioSource>();
		Box(dan, 0.1f, 0.3f);
		Sound<VolumeMonsterHit>("monsterDie");
		Sound<XacSvDvNhen>("xacnhen");
		// The prefab is named "hopdan" but tagged "Homdan".
		Box(Prefab("hopdan", "Homdan"), 0.5f, 0.5f);
		Box(Prefab("sungdoi", "SungDoi"), 0.5f, 0.5f);
		GameObject playerDie = Prefab("playerDie");
		Wire(playerDie.AddComponent<PlayerDieScript>());
		animator = playerDie.AddComponent<Animator>();
		animator.AddClip("die", "PlayerDie", 0.5f);
		// The death clip is the entry state, so it plays without a trigger.
		animator.entry = "die";
		Prefab("may1").AddComponent<May1>();
		Prefab("may2").AddComponent<May2>();
		GameObject dannhen = Prefab("dannhen", "DanNhen");
		dannhen.AddComponent<DanNhenScript>();
		dannhen.AddComponent<Animator>();
		dannhen.AddComponent<AudioSource>();
		Box(dannhen, 0.3f, 0.3f);

		GameObject nhen = Prefab("nhen");
		NhenScript spider = nhen.AddComponent<NhenScript>();
		nhen.AddComponent<Animator>();
		GameObject[] eyes = new GameObject[4];
		// Eyes 0.3 apart at x = -0.45, -0.15, 0.15 and 0.45, each with a 0.2-wide box tagged
		// "MatNhen".
		for (int i = 0; i < 4; i++) {
			eyes[i] = Obj("MatNhen", i * 0.3f - 0.45f, -0.6f, nhen, "MatNhen");
			Art(eyes[i], "eye");
			Box(eyes[i], 0.2f, 0.3f);
		}
		spider.mat1 = eyes[0];
		spider.mat2 = eyes[1];
		spider.mat3 = eyes[2];
		spider.mat4 = eyes[3];
		// The body box (1.4 wide) spans past the eye row, so a shot outside the eyes still meets
		// NhenMiss.
		Box(Obj("NhenMiss", 0, 0.2f, nhen, "NhenMiss"), 1.4f, 0.8f);
		Wire(spider);

		Enemy<CaMapScript>("camap", "isDame");
		Enemy<HaMaScript>("hama", "isDame");
		Enemy<NamScript>("nam", "isDame");
		Enemy<Nam1Script>("nam1", "isDame");
		// The robot's hit trigger is lower-case "isdame", unlike the other enemies.
		Enemy<RoBotScript>("robot", "isdame").AddClip("isbay", "endBay", 0.5f);
		// Set after Enemy, since Prefab tags it "Untagged".
		prefabs["robot"].tag = "RoBot";
		// Last, so PacmanScript's enemy, cloud and effect fields point at the prefabs built above,
		// not at plain ones.
		Wire(game);
	}

	/// <summary>
	/// An enemy: its script on the root, a "q" health sprite, a "Box" body box and, lower so that
	/// a shot at its centre meets it first, a "Box1" weak-spot box.
	/// </summary>
	static Animator Enemy<T>(string name, string hitTrigger) where T : MonoBehaviour, new() {
		GameObject enemy = Prefab(name);
		T script = enemy.AddComponent<T>();
		Art(enemy, name);
		GameObject health = Obj("q", 0, 0.6f, enemy);
		Art(health, "health");
		// T must have public fields named mau and q; a missing one gives a null FieldInfo and the
		// call throws.
		FieldInfo mau = typeof(T).GetField("mau");
		// mau is either one Sprite or an array of sprites, filled to match its declared type.
		mau.SetValue(script, mau.FieldType == typeof(Sprite) ? (object)new Sprite { name = "health1" } : new[] { new Sprite { name = "health2" }, new Sprite { name = "health1" } });
		typeof(T).GetField("q").SetValue(script, health);
		Box(Obj("Box", 0, 0.2f, enemy, "Box"), 1f, 0.6f);
		Box(Obj("Box1", 0, -0.35f, enemy, "Box1"), 0.3f, 0.6f);
		Wire(script);
		Animator animator = enemy.AddComponent<Animator>();
		animator.AddClip(hitTrigger, "endAnimation", 0.3f);
		return animator;
	}

	static void GameLeaderboard() {
		prefabs = new Dictionary<string, GameObject>();
		GameObject item = Prefab("item");
		GameObject row = Obj("row", 0, 0, item);
		// Row children stay in this order (rank, avatar, name, score); callers read them by index.
		Label("rank", -1.5f, 0, row);
		Obj("avatar", -0.8f, 0, row).AddComponent<Image>();
		Label("name", 0.3f, 0, row);
		Label("score", 1.6f, 0, row);
		Obj("Main Camera").AddComponent<MainCam>().item = item;
		Obj("List", 0, 3f).AddComponent<RectTransform>();
		Obj("Loading");
		Obj("Load");
		Obj("back", -2.5f, 4.5f).AddComponent<BackScript>();
	}

	static GameObject Obj(string name, float x = 0, float y = 0, GameObject parent = null, string tag = "Untagged") {
		GameObject go = new GameObject(name) { tag = tag };
		if (parent != null) {
			// The parent is set first because setting it keeps the world position; the local
			// position below then counts from the parent.
			go.transform.parent = parent.transform;
		}
		go.transform.localPosition = new Vector3(x, y);
		return go;
	}

	static GameObject Prefab(string name, string tag = "Untagged") {
		GameObject go = Obj(name, 0, 0, null, tag);
		Engine.Prefab(go);
		// A repeated name replaces the earlier entry, so Wire finds only the newest one.
		prefabs[name] = go;
		return go;
	}

	/// <summary>
	/// Points each empty GameObject field at the prefab of that name, a plain one where the level
	/// has none (effects, pop-ups, wrecks: placeholders that only appear and go).
	/// </summary>
	static void Wire(MonoBehaviour script) {
		foreach (FieldInfo field in script.GetType().GetFields()) {
			// Fields already set by hand are kept; GetFields lists public fields only.
			if (field.FieldType == typeof(GameObject) && field.GetValue(script) == null) {
				GameObject prefab;
				if (!prefabs.TryGetValue(field.Name, out prefab)) {
					prefab = Prefab(field.Name);
				}
				field.SetValue(script, prefab);
			}
		}
	}

	static void Sound<T>(string name) where T : MonoBehaviour, new() {
		GameObject sound = Prefab(name);
		sound.AddComponent<AudioSource>();
		sound.AddComponent<T>();
	}

	static SpriteRenderer Art(GameObject go, string sprite) {
		SpriteRenderer renderer = go.AddComponent<SpriteRenderer>();
		renderer.sprite = new Sprite { name = sprite };
		return renderer;
	}

	static Text Label(string name, float x, float y, GameObject parent) {
		return Obj(name, x, y, parent).AddComponent<Text>();
	}

	static void Box(GameObject go, float width, float height) {
		go.AddComponent<Collider2D>().size = new Vector2(width, height);
	}
}
