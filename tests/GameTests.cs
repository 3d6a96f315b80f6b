/*
 * Plays the game end to end through a scripted player and checks what a player would see and hear.
 * The constructor sends console output into a buffer, sets the level selection to 1, registers the
 * scenes and boots from scene 0. Tests then move simulated time with wait or single frames, click
 * world coordinates or press named buttons, and check the scene name, screen text, live objects,
 * PlayerPrefs and the sounds taken from the buffer. Helpers find tiles by height, colour and flags
 * so a test can follow the board without knowing where tiles are placed.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

// The engine is static, so the tests run one at a time.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// Each test boots the game from scene 0, as the start does, and plays it as a player would.
/// </summary>
public class GameTests
{
	/// <summary>
	/// Holds every console write for the test's whole run and is never cleared, so sounds() and the
	/// output checks see everything since boot.
	/// </summary>
	StringWriter output = new StringWriter ();

	public GameTests ()
	{
		// The console is redirected before boot, so lines written while booting are captured too.
		Console.SetOut (output);
		// Resets the static level selection before booting, so each test starts on level 1
		// whatever an earlier test chose.
		Config.setLevelSelect (1);
		Scenes.register ();
		Player.boot ();
	}

	/// <summary>
	/// Looked up on each access rather than stored, so after a retry reloads the stage it returns
	/// the live object.
	/// </summary>
	StageScript stage { get { return Object.FindObjectOfType<StageScript> (); } }

	int count<T> () where T : Object
	{
		return Object.FindObjectsOfType<T> ().Length;
	}

	string[] sounds ()
	{
		// Takes the file name after the sounds folder from each "sound plays:" line, in order. For
		// example, "sound plays: ResourcesWTF/Sounds/piano1.wav" gives "piano1.wav".
		return Regex.Matches (output.ToString (), @"sound plays: ResourcesWTF/Sounds/(\S+)").Select (m => m.Groups [1].Value).ToArray ();
	}

	// Past the splash, with the levels up to unlocked open.
	void toMenu (int unlocked = 1)
	{
		// The unlock count is stored under LEVEL_GAME, the same key later checked for unlock
		// progress. The 2.1 s wait goes past the splash, which the splash test shows is still up
		// at 1.9 s and gone by 2.1 s.
		PlayerPrefs.SetInt ("LEVEL_GAME", unlocked);
		Player.wait (2.1f);
	}

	void playLevel (int button)
	{
		Player.press ("LevelSelect", "doButton_" + button);
		// The level-select test is already on MainStage 1.1 s after pressing an open level, so 1.7
		// s leaves the stage loaded and ready.
		Player.wait (1.7f);
	}

	void tap (Component target, float wait = 0.3f)
	{
		// Clicks at the component's world x and y; z is ignored.
		Vector3 at = target.transform.position;
		Player.click (at.x, at.y);
		Player.wait (wait);
	}

	// The lowest tile still to tap: a black one not yet grey, or the end tile.
	TilePressedScript nextTile ()
	{
		// Grey marks a black tile already tapped, as the tapping test checks, so it is skipped.
		// Sorting by height picks the one the player meets first. Returns null when no such tile
		// remains.
		return Object.FindObjectsOfType<TilePressedScript> ().Where (t => !t.isWhite && t.GetComponent<SpriteRenderer> ().color != Color.grey)
			.OrderBy (t => t.transform.position.y).FirstOrDefault ();
	}

	TilePressedScript tapWhite ()
	{
		// Skips the neutral start tile and any tile at or below y -2. First throws if no white
		// tile is left.
		TilePressedScript white = Object.FindObjectsOfType<TilePressedScript> ().Where (t => t.isWhite && !t.isNeutral && t.transform.position.y > -2)
			.OrderBy (t => t.transform.position.y).First ();
		tap (white, 0.1f);
		return white;
	}

	[Fact]
	public void theSplashLoadsTheMenuAfterItsDurationAndAClickOpensTheSponsor ()
	{
		// A click during the splash opens the sponsor link but does not end the splash early.
		Player.click (0, 0);
		Assert.Contains ("open URL https://sponsor.example/", output.ToString ());
		Player.wait (1.9f);
		Assert.Equal ("Splash", Player.scene);
		Player.wait (0.2f);
		Assert.Equal ("Menu", Player.scene);
	}

	[Fact]
	public void aModeButtonLoadsTheStageAfterTheSlideAndEscapeGoesBackThenQuits ()
	{
		toMenu ();
		// The press plays piano1 and sets arcade mode. The scene stays Menu while the camera
		// slides left and becomes MainStage after 1.1 s in all. The first Escape returns to the
		// menu and only the second one quits.
		Player.click (1.5f, 4);
		Assert.Equal (new[] { "piano1.wav" }, sounds ());
		Assert.Equal (Config.MODE_PIANO.TYPE_ARCADE, GlobalScript.Instance.getGameType ());
		Player.wait (0.5f);
		Assert.Equal ("Menu", Player.scene);
		Assert.True (Camera.main.transform.position.x < -1);
		Player.wait (0.6f);
		Assert.Equal ("MainStage", Player.scene);
		Player.key (KeyCode.Escape);
		Assert.Equal ("Menu", Player.scene);
		Assert.False (Player.quit);
		Player.key (KeyCode.Escape);
		Assert.True (Player.quit);
	}

	[Fact]
	public void theMorePanelShowsTheSongTogglesAfterTheSlideAndHidesOnTheNextPress ()
	{
		toMenu ();
		// The toggles appear only once the 0.6 s slide has finished.
		Player.click (1.5f, 2);
		Assert.DoesNotContain ("toggle", Player.screen ());
		Player.wait (0.6f);
		string screen = Player.screen ();
		Assert.Equal (5, Regex.Matches (screen, @"toggle \[x\] (Scale|Twinkle|Lamb|Ode|Tile Pressed Animation),").Count);
		// Takes the click point that the screen text gives for the Twinkle toggle, parsed with the
		// invariant culture so the decimal point reads the same under any locale.
		Match twinkle = Regex.Match (screen, @"toggle \[x\] Twinkle, click at (\S+) (\S+)");
		Player.click (float.Parse (twinkle.Groups [1].Value, CultureInfo.InvariantCulture), float.Parse (twinkle.Groups [2].Value, CultureInfo.InvariantCulture));
		Assert.Contains ("toggle [ ] Twinkle", Player.screen ());
		// Only the second of the four song flags is cleared. The fifth toggle, the tile animation,
		// is not among the song flags.
		Assert.Equal (new[] { true, false, true, true }, GlobalScript.Instance.getSongHandler ().getSongEnables ());
		// A press well below the panel hides it at once, and after the slide the camera is back at
		// y 0 to three places.
		Player.click (1.5f, -14);
		Assert.DoesNotContain ("toggle", Player.screen ());
		Player.wait (0.6f);
		Assert.Equal (0, Camera.main.transform.position.y, 3);
	}

	[Fact]
	public void theLevelSelectPagesThroughTheLevelsAndOpensOnlyUnlockedOnes ()
	{
		// With two levels unlocked, the first two lock icons are off and the other four are on.
		// Two doNext presses show levels 7 and 8 with four blank slots.
		toMenu (2);
		MangerLevel levels = Object.FindObjectOfType<MangerLevel> ();
		Assert.Equal (new[] { "Level 1", "Level 2", "Level 3", "Level 4", "Level 5", "Level 6" }, levels.arrTxtShowLevel.Select (t => t.text));
		Assert.Equal (new[] { false, false, true, true, true, true }, levels.arrLockShowLevel.Select (i => i.enabled));
		Player.press ("LevelSelect", "doNext");
		Player.press ("LevelSelect", "doNext");
		Assert.Equal (new[] { "Level 7", "Level 8", "", "", "", "" }, levels.arrTxtShowLevel.Select (t => t.text));
		Assert.Equal (new[] { true, true, false, false, false, false }, levels.arrLockShowLevel.Select (i => i.enabled));
		Assert.Equal (new[] { false, false, false, false, false, false }, levels.mLevelEnable);
		Player.press ("LevelSelect", "doBack");
		Assert.Equal ("Level 1", levels.arrTxtShowLevel [0].text);
		Assert.Equal (new[] { "next.wav", "next.wav", "back.wav" }, sounds ());
		// Level 3 is locked, so the scene is still Menu after 1.5 s. Open level 2 plays its own
		// sound and logs that an ad is ready.
		Player.press ("LevelSelect", "doButton_3");
		Player.wait (1.5f);
		Assert.Equal ("Menu", Player.scene);
		Player.press ("LevelSelect", "doButton_2");
		Assert.Contains ("level2.wav", sounds ());
		Assert.Contains ("ad ready", output.ToString ());
		Player.wait (1.1f);
		Assert.Equal ("MainStage", Player.scene);
		Assert.Equal (2, Config.getLevelSelect ());
		Assert.Equal (Config.MODE_PIANO.TYPE_ARCADE, GlobalScript.Instance.getGameType ());
	}

	[Fact]
	public void theStageStartsWithTheStartTileThreeRowsOfFourWithOneBlackEachAndTheScore ()
	{
		toMenu ();
		playLevel (1);
		TilePressedScript[] tiles = Object.FindObjectsOfType<TilePressedScript> ();
		Assert.Single (tiles, t => t.isNeutral);
		// Heights are rounded to one decimal so small float differences don't split one row into
		// two.
		var rows = tiles.Where (t => !t.isNeutral).GroupBy (t => Math.Round (t.transform.position.y, 1)).ToArray ();
		Assert.Equal (3, rows.Length);
		Assert.All (rows, row => Assert.Equal (new[] { 0, 1, 2, 3 }, row.Select (t => t.tileID).OrderBy (id => id)));
		Assert.All (rows, row => Assert.Single (row, t => !t.isWhite));
		Assert.Contains ("Text(Clone) at 0 4.2: \"0\"", Player.screen ());
		// Level 1's default song is 13 notes long.
		Assert.Equal (13, stage.getLengthSong ());
	}

	[Fact]
	public void tappingBlackTilesScoresGreysMovesTheBoardAndPlaysTheSongToItsLastNote ()
	{
		// The song is replaced with three notes, so each tap plays the next key: piano1 to piano3
		// after the level sound.
		GlobalScript.Instance.getSongHandler ().LevelsongList [0] = new TextAsset ("1_2_3");
		toMenu ();
		playLevel (1);
		for (int taps = 1; taps <= 3; taps++) {
			TilePressedScript black = nextTile ();
			tap (black);
			Assert.Equal (taps, stage.score);
			Assert.Equal (Color.grey, black.GetComponent<SpriteRenderer> ().color);
			// The board drops 2.5 per tap, for example to -5.0 after two taps, and one new row is
			// made per tap on top of the first three.
			Assert.Equal (-2.5f * taps, stage.tombolContainer.position.y, 3);
			Assert.Equal (3 + taps, stage.rowGenerated);
		}
		Assert.True (stage.startGame);
		Assert.Equal (new[] { "level1.wav", "piano1.wav", "piano2.wav", "piano3.wav" }, sounds ());
	}

	[Fact]
	public void aWhiteTileShowsTheGameOverScreenOnceMarksTheTileAndStopsTheBoard ()
	{
		toMenu (2);
		playLevel (2);
		// The first tap starts the scroll, so half a second later the board is below -0.5.
		tap (nextTile (), 0.5f);
		Assert.True (stage.tombolContainer.position.y < -0.5f);
		// The board height is read right after the wrong tap, and a second later it has not moved.
		// The wrong marker sits where the white tile was, and all tiles are gone.
		Vector3 at = tapWhite ().transform.position;
		float board = stage.tombolContainer.position.y;
		Player.wait (1);
		Assert.Equal (1, count<GameEndScript> ());
		Assert.Equal (at, Object.FindObjectsOfType<SpriteRenderer> ().Single (s => s.name == "Wrong(Clone)").transform.position);
		Assert.Equal (board, stage.tombolContainer.position.y);
		Assert.Equal (0, count<TilePressedScript> ());
		Assert.Equal ("error.mp3", sounds ().Last ());
	}

	[Fact]
	public void arcadeScrollsFasterToTheEndTileThatWinsAndABlackTileLetPastLoses ()
	{
		toMenu (2);
		playLevel (2);
		tap (nextTile (), 0);
		float start = stage.tombolContainer.position.y;
		Player.wait (0.5f);
		float half = stage.tombolContainer.position.y;
		Player.wait (0.5f);
		// The second half-second must cover more than 1.02 times the first. For example, if the
		// first covers 1.0, the second must cover more than 1.02.
		Assert.True (half - stage.tombolContainer.position.y > (start - half) * 1.02f);
		// Taps the next tile once it is below y 2 and is not the end tile, and otherwise advances
		// one frame, for at most 3000 steps. The end tile is never tapped; the win comes while
		// frames run.
		for (int frames = 0; count<GameEndScript> () == 0 && frames < 3000; frames++) {
			TilePressedScript next = nextTile ();
			if (next != null && !next.isEnd && next.transform.position.y < 2)
				tap (next, 0);
			else
				Player.frame ();
		}
		Player.frame ();
		Assert.True (stage.isWin);
		// Winning level 2 raises the unlock count from 2 to 3.
		Assert.Equal (3, PlayerPrefs.GetInt ("LEVEL_GAME"));

		// The button at (-1.5, -2) is retry. After one tap and 5 idle seconds a black tile goes
		// past, which loses and leaves the unlock count at 3.
		Player.click (-1.5f, -2);
		Player.wait (1.7f);
		tap (nextTile (), 5);
		Assert.Equal (1, count<GameEndScript> ());
		Assert.False (stage.isWin);
		Assert.Equal (3, PlayerPrefs.GetInt ("LEVEL_GAME"));
	}

	[Fact]
	public void zenAndRelayEndWhenTheirTimeRunsOutAndARelayOutOfTimeUnlocksNothing ()
	{
		toMenu (3);
		playLevel (3);
		// Level 3 has not ended at 13.5 s but has by 15.5 s, and running out of time there still
		// unlocks level 4.
		tap (nextTile (), 13.5f);
		Assert.Equal (0, count<GameEndScript> ());
		Player.wait (2);
		Assert.Equal (1, count<GameEndScript> ());
		Assert.Equal (4, PlayerPrefs.GetInt ("LEVEL_GAME"));

		// The button at (1.5, -2) is exit, back to the menu.
		Player.click (1.5f, -2);
		Player.wait (0.1f);
		playLevel (4);
		// Level 4 ends with its timer at 0 and unlocks nothing, so the count stays 4.
		tap (nextTile (), 21);
		Assert.Equal (1, count<GameEndScript> ());
		Assert.Equal (0, stage.getTimer ());
		Assert.Equal (4, PlayerPrefs.GetInt ("LEVEL_GAME"));
	}

	[Fact]
	public void aNewHighScoreRemovesBgRedAndStaysAndRetryAndExitGoWhereTheySay ()
	{
		toMenu (2);
		playLevel (2);
		tap (nextTile (), 0);
		tap (nextTile (), 0);
		tapWhite ();
		// Two taps set a new best of 2, so the game-end screen has no bgRed child.
		Assert.Equal (2, GlobalScript.Instance.getHighScore ());
		Assert.Null (Object.FindObjectOfType<GameEndScript> ().transform.FindChild ("bgRed"));
		Assert.Contains ("\"Best 2\"", Player.screen ());

		Player.click (-1.5f, -2);
		Assert.Equal ("again.wav", sounds ().Last ());
		Player.wait (1.7f);
		Assert.Equal (0, stage.score);
		tap (nextTile (), 0);
		// Scoring 1 after a best of 2 keeps bgRed, and the best stays 2.
		tapWhite ();
		Assert.NotNull (Object.FindObjectOfType<GameEndScript> ().transform.FindChild ("bgRed"));
		Assert.Equal (2, GlobalScript.Instance.getHighScore ());

		Player.click (1.5f, -2);
		Assert.Equal ("exit.wav", sounds ().Last ());
		Assert.Equal ("Menu", Player.scene);
	}

	[Fact]
	public void aWonPlayLevelOpensTheNextAndItsBestTimeOnlyDrops ()
	{
		toMenu ();
		playLevel (1);
		// Taps until a game-end object exists. This relies on nextTile finding a tile on every
		// pass.
		while (count<GameEndScript> () == 0)
			tap (nextTile (), 0.2f);
		float best = GlobalScript.Instance.getBestTime ();
		Assert.Equal (stage.timer, best);
		Assert.True (best < 60);
		// The best time is shown rounded to two places and followed by two apostrophes.
		Assert.Contains ("\"Best " + Math.Round (best, 2) + "''\"", Player.screen ());

		Player.click (-1.5f, -2);
		Player.wait (1.7f);
		while (count<GameEndScript> () == 0)
			tap (nextTile (), 0.4f);
		Assert.True (stage.timer > best);
		Assert.Equal (best, GlobalScript.Instance.getBestTime ());

		Player.click (1.5f, -2);
		Player.wait (0.1f);
		// Winning level 1 turns off level 2's lock icon.
		Assert.False (Object.FindObjectOfType<MangerLevel> ().arrLockShowLevel [1].enabled);
	}

	[Fact]
	public void theFullScreenAdShowsAtEveryThirdGameEndAndNotBetween ()
	{
		toMenu ();
		for (int end = 1; end <= 6; end++) {
			playLevel (1);
			tapWhite ();
			// Integer division: ends 1 and 2 expect no ad, ends 3 to 5 expect one, and end 6
			// expects two.
			Assert.Equal (end / 3, Regex.Matches (output.ToString (), "full-screen ad shows").Count);
			Player.click (1.5f, -2);
			Player.wait (0.1f);
		}
	}

	[Fact]
	public void soundsPlayPianoKeysByNumberTheOutSoundForABadOneAndButtonsByName ()
	{
		Player.frame ();
		// The expected list lines up with these calls in order. " 3 " still plays piano3, while
		// "8", "x" and null each play the out sound.
		SoundEffectsHelper.Instance.MakePianoSound (" 3 ");
		SoundEffectsHelper.Instance.MakePianoSound ("8");
		SoundEffectsHelper.Instance.MakePianoSound ("x");
		SoundEffectsHelper.Instance.MakePianoSound (null);
		SoundEffectsHelper.Instance.MakeButtonSound ("Again");
		SoundEffectsHelper.Instance.MakeLevelButtonSound (5);
		SoundEffectsHelper.Instance.MakeLevelButtonSound (6);
		SoundEffectsHelper.Instance.MakeErrorSound ();
		Assert.Equal (new[] { "piano3.wav", "out.wav", "out.wav", "out.wav", "again.wav", "level6.wav", "piano1.wav", "error.mp3" }, sounds ());
	}

	[Fact]
	public void theLoggerPrintsItsMarkerAndTag ()
	{
		MonoSingleton<Logger>.instance.logDebug ("hello");
		Assert.Contains ("UNITY LOGGER ========> Logger ====> hello", output.ToString ());
	}

	[Fact]
	public void playerRecordsReadHighScoresUnderTheirModesKeyRefuseABestTimeOfZeroAndNameAPlayer ()
	{
		GlobalScript global = GlobalScript.Instance;
		string[] keys = { "HighScoreArcade", "HighScoreFree", "HighScoreZen", "HighScoreRelay" };
		Config.MODE_PIANO[] modes = { Config.MODE_PIANO.TYPE_ARCADE, Config.MODE_PIANO.TYPE_FREE, Config.MODE_PIANO.TYPE_ZEN, Config.MODE_PIANO.TYPE_RELAY };
		// Each mode's key gets a different value from 1 to 4, so reading the wrong key would give
		// the wrong number.
		for (int i = 0; i < keys.Length; i++)
			PlayerPrefs.SetFloat (keys [i], i + 1);
		for (int i = 0; i < modes.Length; i++) {
			global.setGameType (modes [i]);
			Assert.Equal (i + 1, global.getHighScore ());
		}
		// Classic mode uses none of these keys and reads 0.
		global.setGameType (Config.MODE_PIANO.TYPE_CLASSIC);
		Assert.Equal (0, global.getHighScore ());
		// A timer of 0 gives a best time of 60, not 0.
		global.setTimer (0);
		Assert.Equal (60, global.getBestTime ());
		Assert.Equal ("PlayerName", global.getUsername ());
	}
}
