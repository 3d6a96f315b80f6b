// The game's scenes in build order, built in code as Unity's scene files would hold them, in their
// plainest working form. Art is blank: a sprite is a colour.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Each builder runs after Player.load has destroyed every object that is not kept, so it fills an
/// empty scene; objects made with asset set are prefabs that stay out of the scene's object list.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// The list is cleared first, so a second call does not add the scenes twice; boot loads index
	/// 0, the splash, and LoadLevel by name finds a scene by its place in this list.
	/// </summary>
	public static void register ()
	{
		Player.scenes.Clear ();
		Player.scenes.Add (("Splash", splash));
		Player.scenes.Add (("Menu", menu));
		Player.scenes.Add (("MainStage", stage));
	}

	/// <summary>
	/// With asset set, the object comes from Player.prefab, so its behaviours get no Awake and it
	/// is never listed, found or unloaded; SetParent runs before the position is set, so x, y, z
	/// end up as the world position with or without a parent.
	/// </summary>
	static GameObject make (string name, float x, float y, float z = 0, Transform parent = null, bool asset = false)
	{
		GameObject made = asset ? Player.prefab (name) : new GameObject (name);
		made.transform.SetParent (parent);
		made.transform.position = new Vector3 (x, y, z);
		return made;
	}

	static GameObject label (string name, string text, float x, float y, float z = 0, Transform parent = null, bool asset = false)
	{
		GameObject made = make (name, x, y, z, parent, asset);
		made.AddComponent<TextMesh> ().text = text;
		return made;
	}

	/// <summary>
	/// Each clip carries only its name and no sound data.
	/// </summary>
	static AudioClip[] clips (params string[] names)
	{
		return Array.ConvertAll (names, name => new AudioClip { name = name });
	}

	/// <summary>
	/// Reads Songs/NAME.txt beside the running program; a missing file makes File.ReadAllText
	/// throw, and the scene build stops there.
	/// </summary>
	static TextAsset[] songs (params string[] names)
	{
		return Array.ConvertAll (names, name => new TextAsset (File.ReadAllText (Path.Combine (AppContext.BaseDirectory, "Songs", name + ".txt"))) { name = name });
	}

	static void splash ()
	{
		make ("Main Camera", 0, 0, -10).AddComponent<Camera> ();
		GameObject global = make ("Global", 0, 0);
		GlobalScript globalScript = global.AddComponent<GlobalScript> ();
		// The text object is a prefab, so screen() does not print it and scene loads never destroy
		// it.
		globalScript.textUI = make ("Text", 0, 0, -1, null, true).AddComponent<TextMesh> ();
		globalScript.gameOverInterfacePrefab = gameOver ();
		// GameEndScript adds one to ShowAdToken at each game over; starting from 0, the third game
		// over reaches 3, resets the token to 0 and shows the ad.
		globalScript.ShowAdTurnDelay = 3;

		SongHandler songHandler = global.AddComponent<SongHandler> ();
		songHandler.songList = songs ("Scale", "Twinkle", "Lamb", "Ode");
		// The four level arrays below each hold eight entries in the same slot order; for example,
		// slot 5 pairs Ode with TYPE_ARCADE, 30 and the faster speed (0.7, 1.4).
		songHandler.LevelsongList = songs ("Scale", "Twinkle", "Lamb", "Ode", "Lamb", "Ode", "Twinkle", "Scale");
		songHandler.LevelListMode = new[] { Config.MODE_PIANO.TYPE_PLAY, Config.MODE_PIANO.TYPE_ARCADE, Config.MODE_PIANO.TYPE_ZEN,
			Config.MODE_PIANO.TYPE_RELAY, Config.MODE_PIANO.TYPE_PLAY, Config.MODE_PIANO.TYPE_ARCADE, Config.MODE_PIANO.TYPE_RELAY, Config.MODE_PIANO.TYPE_FREE };
		songHandler.Leveltime = new float[] { 30, 30, 15, 20, 30, 30, 25, 30 };
		// Vector2 is a value type, so each of the eight entries is its own copy, and the write to
		// slot 5 changes only that slot.
		songHandler.levelSpeed = Enumerable.Repeat (new Vector2 (0.5f, 1), 8).ToArray ();
		songHandler.levelSpeed [5] = new Vector2 (0.7f, 1.4f);

		SoundEffectsHelper sounds = global.AddComponent<SoundEffectsHelper> ();
		sounds.levelButtonSound = clips ("level1", "level2", "level3", "level4", "level5", "level6");
		sounds.ComboSoundList = clips ("piano1", "piano2", "piano3", "piano4", "piano5", "piano6", "piano7");
		// The seven names map by index onto the fields below: 0 is ButtonSound and 6 is
		// ErrorSound.
		AudioClip[] buttons = clips ("button", "again", "exit", "out", "back", "next", "error");
		sounds.ButtonSound = buttons [0];
		sounds.againButtonSound = buttons [1];
		sounds.exitButtonSound = buttons [2];
		sounds.outSound = buttons [3];
		sounds.backButtonSound = buttons [4];
		sounds.nextButtonSound = buttons [5];
		sounds.ErrorSound = buttons [6];
		sounds.bypassAudioManager = global.AddComponent<BypassAudioManager> ();

		SplashScreenScript splashScreen = label ("Splash", "Sponsored by our sponsor", 0, 0).AddComponent<SplashScreenScript> ();
		splashScreen.duration = 2;
		splashScreen.sponsorURL = "https://sponsor.example/";
	}

	// The game-over prefab: bgRed, then Retry and Exit, in front of the board.
	static Transform gameOver ()
	{
		// Hits are sorted by z, lowest first, so Retry and Exit at z -6 take a tap ahead of
		// anything behind them, such as the tiles at z 0. Retry's 2 by 1 box, centred at (-1.5,
		// -2), covers x -2.5 to -0.5 and y -2.5 to -1.5.
		GameObject root = make ("GameOver", 0, 0, -5, null, true);
		root.AddComponent<GameEndScript> ();
		make ("bgRed", 0, 0, -5, root.transform, true).AddComponent<SpriteRenderer> ().color = Color.red;
		GameObject retry = label ("Retry", "Retry", -1.5f, -2, -6, root.transform, true);
		retry.AddComponent<BoxCollider2D> ().size = new Vector2 (2, 1);
		retry.AddComponent<buttonsScript> ().isRetry = true;
		GameObject exit = label ("Exit", "Exit", 1.5f, -2, -6, root.transform, true);
		exit.AddComponent<BoxCollider2D> ().size = new Vector2 (2, 1);
		exit.AddComponent<buttonsScript> ().isBackToMenu = true;
		return root.transform;
	}

	static void menu ()
	{
		make ("Main Camera", 0, 0, -10).AddComponent<Camera> ().gameObject.AddComponent<MenuScript> ();
		string[] modes = { "Classic", "Arcade", "Free", "Zen", "Relay", "More" };
		for (int i = 0; i < modes.Length; i++) {
			// i % 2 picks the column and the integer i / 2 picks the row: Classic (0) sits at
			// (-1.5, 4), Arcade (1) at (1.5, 4), Free (2) at (-1.5, 3) and More (5) at (1.5, 2).
			MenuButtonScript button = label (modes [i], modes [i], i % 2 == 0 ? -1.5f : 1.5f, 4 - i / 2).AddComponent<MenuButtonScript> ();
			// Exactly one of the six flags is true for each button.
			button.classicMode = i == 0;
			button.arcadeMode = i == 1;
			button.freeMode = i == 2;
			button.zenMode = i == 3;
			button.relayMode = i == 4;
			button.moreButton = i == 5;
		}
		// Return sets moreButton too, the same flag as the More button.
		label ("Return", "Return", 1.5f, -14).AddComponent<MenuButtonScript> ().moreButton = true;
		GUISkin skin = new GUISkin { customStyles = new[] { new GUIStyle () } };
		make ("More Menu", 0, -10).AddComponent<MoreMenuScript> ().testGUIskin = skin;

		GameObject levelSelect = make ("LevelSelect", 0, 0);
		MangerLevel levels = levelSelect.AddComponent<MangerLevel> ();
		levels.arrTxtShowLevel = new Text[6];
		levels.arrLockShowLevel = new Image[6];
		for (int i = 0; i < 6; i++) {
			// i / 2 is integer division done before the multiply, so slots 0 and 1 get y 0.5,
			// slots 2 and 3 get -1, and slots 4 and 5 get -2.5; each lock sits 1 to the right of
			// its button.
			float x = i % 2 == 0 ? -1.5f : 1.5f, y = 0.5f - i / 2 * 1.5f;
			// Player.press finds objects by name, so the command names here are Button 1 to Button
			// 6.
			levels.arrTxtShowLevel [i] = make ("Button " + (i + 1), x, y, 0, levelSelect.transform).AddComponent<Text> ();
			levels.arrLockShowLevel [i] = make ("Lock " + (i + 1), x + 1, y, 0, levelSelect.transform).AddComponent<Image> ();
		}
		// Back and Next hold only a Text, with no script of the game, so pressing them calls
		// nothing.
		make ("Back", -1.5f, -4.3f, 0, levelSelect.transform).AddComponent<Text> ().text = "Back";
		make ("Next", 1.5f, -4.3f, 0, levelSelect.transform).AddComponent<Text> ().text = "Next";
	}

	static TilePressedScript tile (string name, Color color, float width)
	{
		// Each tile is a prefab whose collider is width wide and 2.5 tall.
		GameObject made = make (name, 0, 0, 0, null, true);
		made.AddComponent<SpriteRenderer> ().color = color;
		made.AddComponent<BoxCollider2D> ().size = new Vector2 (width, 2.5f);
		return made.AddComponent<TilePressedScript> ();
	}

	static void stage ()
	{
		make ("Main Camera", 0, 0, -10).AddComponent<Camera> ();
		StageScript stageScript = make ("Stage", 0, 0).AddComponent<StageScript> ();
		stageScript.tombolContainer = make ("Tiles", 0, 0).transform;
		// White and Black tiles are 1.5 wide; Start and End span 6.
		TilePressedScript white = tile ("White", Color.white, 1.5f), start = tile ("Start", Color.white, 6), end = tile ("End", Color.green, 6);
		// The chained assignment marks White and Start as white, Start as neutral and End as the
		// end tile.
		white.isWhite = start.isWhite = start.isNeutral = end.isEnd = true;
		stageScript.buttonWhite = white.transform;
		stageScript.buttonBlack = tile ("Black", Color.black, 1.5f).transform;
		stageScript.buttonStart = start.transform;
		stageScript.buttonEnd = end.transform;
		// Wrong sits at z -2, in front of the tiles at z 0.
		GameObject wrong = make ("Wrong", 0, 0, -2, null, true);
		wrong.AddComponent<SpriteRenderer> ().color = Color.red;
		stageScript.buttonWrong = wrong.transform;
	}
}
