// The start, doing the engine's part: it builds the three scenes as the editor would hold them
// (objects, prefabs and button wiring; art and sounds are blank placeholders with names), loads
// TitleScene and plays the game from commands typed one a line. README.md lists the commands.
using System;
using System.Globalization;
using System.IO;
using UnityEngine;

static class Program
{
	static void Main(string[] args)
	{
		Host.SetDataPath(args.Length > 0 ? args[0] : Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "puzzle-game"));
		Host.Register("TitleScene", buildTitleScene);
		Host.Register("LevelScene", buildLevelScene);
		Host.Register("GameScene", buildGameScene);
		Host.Load("TitleScene");
		string line;
		while(!Host.quit && (line = Console.ReadLine()) != null)
		{
			string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if(words.Length == 0)
				continue;
			if(words[0] == "quit")
				break;
			run(words);
			Host.Run(0.1f);
		}
	}

	static void run(string[] words)
	{
		switch(words[0])
		{
			case "click":
			case "tap":
			case "hold":
			case "fall":
				GameObject target = find(words[1], words.Length > 2 ? int.Parse(words[2]) : 1);
				if(target == null)
					Console.WriteLine("no active object " + words[1]);
				else if(words[0] == "click")
					UIEventListener.Get(target).OnClick();
				else if(words[0] == "tap")
					tap(target);
				else if(words[0] == "hold")
					Host.Hold(Camera.main.WorldToScreenPoint(target.transform.position));
				else
					fall(target);
				break;
			case "key":
				Host.Key((KeyCode)Enum.Parse(typeof(KeyCode), words[1]));
				break;
			case "wait":
				Host.Run(float.Parse(words[1], CultureInfo.InvariantCulture));
				break;
			case "snap":
				Eventhandler.onSnappedView();
				break;
			case "fill":
				Eventhandler.onFilledView();
				break;
			case "pause":
			case "resume":
				Host.Pause(words[0] == "pause");
				break;
			case "show":
				show();
				break;
			default:
				Console.WriteLine("unknown command " + words[0]);
				break;
		}
	}

	static GameObject find(string name, int n)
	{
		foreach(GameObject go in Host.objects())
			if(go.name == name && --n == 0)
				return go;
		return null;
	}

	static void tap(GameObject target)
	{
		Vector2 point = Camera.main.WorldToScreenPoint(target.transform.position);
		Host.Touch(TouchPhase.Began, point);
		Host.Run(Host.STEP);
		Host.Touch(TouchPhase.Ended, point);
	}

	/// <summary>
	/// The physics' part: a dynamic body drops below the screen.
	/// </summary>
	static void fall(GameObject target)
	{
		Rigidbody2D body = target.GetComponent<Rigidbody2D>();
		if(body == null || body.isKinematic)
		{
			Console.WriteLine(target.name + " has no dynamic body");
			return;
		}
		float bottom = Camera.main.ScreenToWorldPoint(Vector3.zero).y;
		target.transform.position = new Vector3(target.transform.position.x, bottom - 1);
	}

	static void show()
	{
		AudioSource music = GameObject.Find("SoundManager").audio;
		Console.WriteLine("scene " + Application.loadedLevelName + ", volume " + AudioListener.volume + ", music " + (music.isPlaying ? music.clip.name : "none"));
		foreach(GameObject go in Host.objects())
		{
			string line = go.name;
			for(Transform parent = go.transform.parent; parent != null; parent = parent.parent)
				line = "  " + line;
			UILabel label = go.GetComponent<UILabel>();
			if(label != null)
				line += " \"" + (label.text ?? "").Replace("\n", "\\n") + "\"";
			UISprite button = go.GetComponent<UISprite>();
			if(button != null)
				line += " sprite " + button.spriteName;
			Character character = go.GetComponent<Character>();
			if(character != null)
				line += character.SHAPE == Constants.SHAPE_ROUND ? " round" : " square";
			SpriteRenderer renderer = go.GetComponent<SpriteRenderer>();
			if(renderer != null)
				line += string.Format(CultureInfo.InvariantCulture, " sprite {0} at {1:0.##},{2:0.##} scale {3},{4}", renderer.sprite.name, go.transform.position.x, go.transform.position.y, go.transform.localScale.x, go.transform.localScale.y);
			if(go.transform.eulerAngles.z != 0)
				line += string.Format(CultureInfo.InvariantCulture, " rot {0:0.#}", go.transform.eulerAngles.z);
			if(go.GetComponent<BoxCollider2D>() != null && go.GetComponent<BoxCollider2D>().enabled)
				line += " box";
			if(go.GetComponent<CircleCollider2D>() != null && go.GetComponent<CircleCollider2D>().enabled)
				line += " circle";
			if(go.GetComponent<Rigidbody2D>() != null && !go.GetComponent<Rigidbody2D>().isKinematic)
				line += " dynamic";
			Console.WriteLine(line);
		}
	}

	static GameObject add(GameObject parent, string name)
	{
		GameObject go = new GameObject(name);
		if(parent != null)
			go.transform.parent = parent.transform;
		return go;
	}

	static T add<T>(GameObject parent, string name) where T : Component, new()
	{
		return add(parent, name).AddComponent<T>();
	}

	static GameObject hidden(GameObject go)
	{
		go.SetActive(false);
		return go;
	}

	static GameObject button(GameObject parent, string name, Action onClick)
	{
		GameObject go = add(parent, name);
		UIEventListener.Get(go).onClick += clicked => onClick();
		return go;
	}

	static Sprite sprite(string name)
	{
		return new Sprite { name = name };
	}

	static AudioClip clip(string name)
	{
		return new AudioClip { name = name };
	}

	static void buildTitleScene()
	{
		add<Camera>(null, "Main Camera");
		SoundManager sound = add<SoundManager>(null, "SoundManager");
		sound.gameObject.AddComponent<AudioSource>();
		sound.mBGClips = new AudioClip[] { clip("music_1"), clip("music_2") };
		sound.mGameSuccessSFX = new AudioClip[] { clip("success") };
		sound.mGameFailureSFX = new AudioClip[] { clip("failure") };
		add<Eventhandler>(null, "Eventhandler");
		add<AdHelper>(null, "AdHelper").mInterstitialUnitId = "interstitial";
		TitleScene title = add<TitleScene>(null, "TitleScene");
		button(title.gameObject, "Play", title.onPlay);
		button(title.gameObject, "Help", title.onHelp);
		title.mLeaderboardBtn = button(title.gameObject, "Leaderboard", title.onShowLeaderboard);
		title.mSignInBtn = button(title.gameObject, "SignIn", title.toggleSignIn);
	}

	static void buildLevelScene()
	{
		add<Camera>(null, "Main Camera");
		LevelScene screen = add<LevelScene>(null, "LevelScene");
		screen.mGrid = add(screen.gameObject, "Grid");
		screen.mLevelPrefab = add(hidden(add(screen.gameObject, "Prefabs")), "level");
		screen.mLevelPrefab.AddComponent<Level>();
		GameObject bg = add(screen.mLevelPrefab, "bg");
		add<UILabel>(bg, "level_num");
		add(bg, "lock");
		GameObject stars = add(bg, "stars");
		for(int i = 1; i <= 3; i++)
			hidden(add(stars, "star_" + i));
	}

	static void buildGameScene()
	{
		add<Camera>(null, "Main Camera");
		add<AdHelper>(null, "AdHelper").mInterstitialUnitId = "interstitial";
		GameObject game = add(null, "Game");
		Controller controller = game.AddComponent<Controller>();
		game.AddComponent<LevelManager>();
		ScoreBoard board = game.AddComponent<ScoreBoard>();
		GameObject gameView = add(game, "GameView");
		controller.mTimerLabel = add<UILabel>(gameView, "Timer");
		controller.mCounterLabel = add<UILabel>(gameView, "Counter");
		controller.mSoundBtn = button(gameView, "Sound", controller.onToggleSound);
		controller.mSoundBtn.AddComponent<UISprite>().spriteName = "Sound_on";
		SnapViewHandler snap = add<SnapViewHandler>(null, "SnapViewHandler");
		snap.mGameView = gameView;
		snap.mSnapView = hidden(add(game, "SnapView"));
		for(int i = 0; i < 2; i++)
			controller.mHints.Add(hidden(add(game, "hint_" + i)));
		board.mScreen = hidden(add(game, "ScoreScreen"));
		board.mTitle = add<UILabel>(board.mScreen, "Title");
		board.mStars = new GameObject[3];
		for(int i = 0; i < 3; i++)
			board.mStars[i] = hidden(add(board.mScreen, "star_" + (i + 1)));
		button(board.mScreen, "Replay", controller.replay);
		button(board.mScreen, "Levels", controller.onLevelScreen);
		board.mNextLevelBtn = button(board.mScreen, "Next", controller.onNextLevel);
		GameObject prefabs = hidden(add(game, "Prefabs"));
		for(int i = 0; i < 2; i++)
		{
			controller.mHeros.Add(character(prefabs, "hero", i, false));
			controller.mEnemies.Add(character(prefabs, "enemy", i, true));
		}
		for(int i = 0; i < 3; i++)
			controller.mPlatforms.Add(platform(prefabs, i));
	}

	/// <summary>
	/// A root with the anchor over a child named after its kind, which holds the Character.
	/// </summary>
	static GameObject character(GameObject prefabs, string kind, int id, bool isEnemy)
	{
		GameObject root = add(prefabs, kind + "_" + id);
		root.AddComponent<UIAnchor>();
		GameObject body = add(root, kind);
		Character character = body.AddComponent<Character>();
		string art = kind + id + "_";
		character.mIsEnemy = isEnemy;
		// Indexed by SHAPE: round is 0, square is 1.
		character.mDefFrames = new Sprite[] { sprite(art + "round"), sprite(art + "square") };
		character.mRoundAnimFrames = new Sprite[] { sprite(art + "roll_1"), sprite(art + "roll_2") };
		character.mSquareAnimFrames = new Sprite[] { sprite(art + "land_1"), sprite(art + "land_2") };
		character.mSFX = clip(art + "flip");
		body.AddComponent<SpriteRenderer>().sprite = character.mDefFrames[Constants.SHAPE_SQUARE];
		BoxCollider2D box = body.AddComponent<BoxCollider2D>();
		box.size = new Vector2(0.2f, 0.2f);
		box.enabled = false;
		CircleCollider2D circle = body.AddComponent<CircleCollider2D>();
		circle.radius = 0.1f;
		circle.enabled = false;
		body.AddComponent<Rigidbody2D>().isKinematic = true;
		body.AddComponent<UI2DSpriteAnimation>();
		return root;
	}

	/// <summary>
	/// Platform 1 tweens its "plat"; platform 2 has a "hinge" that starts kinematic with its
	/// collider off.
	/// </summary>
	static GameObject platform(GameObject prefabs, int id)
	{
		GameObject root = add(prefabs, "platform_" + id);
		root.AddComponent<Platform>();
		root.AddComponent<UIAnchor>();
		GameObject plat = add(root, "plat");
		plat.AddComponent<SpriteRenderer>().sprite = sprite("platform_" + id);
		if(id == 1)
		{
			plat.AddComponent<TweenPosition>();
			plat.AddComponent<TweenRotation>();
		}
		if(id == 2)
		{
			GameObject hinge = add(root, "hinge");
			hinge.AddComponent<Rigidbody2D>().isKinematic = true;
			BoxCollider2D pin = hinge.AddComponent<BoxCollider2D>();
			pin.size = new Vector2(0.05f, 0.05f);
			pin.enabled = false;
		}
		return root;
	}
}
