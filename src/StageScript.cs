/*
 * Runs one piano-tile stage. Start positions the camera, places a start tile and three random
 * rows, then loads the level's notes, time limit and arcade speeds. Tiles call back into addScore,
 * generateTopRowOfTile and addTimerCustom when tapped, while Update counts time up in play mode,
 * counts down in zen and relay, or in arcade scrolls the shared tile container and adds a row at
 * each tile-height step. Rows stop once the mode's limit is passed and a single end tile is placed
 * in their stead. Escape loads the Menu scene.
 */
using UnityEngine;
using System;

public class StageScript : MonoBehaviour
{
	/// <summary>
	/// Raised by one on each black-tile tap through addScore.
	/// </summary>
	public float score;
	//Stage settings
	public int rowGenerated;
	/// <summary>
	/// Half a screen pixel in world units, used as the gap between columns and rows; for a world
	/// height of 10 units on a 1000-pixel screen it is 10 / 1000 / 2 = 0.005.
	/// </summary>
	public float lineWidth;

	//Frequently access
	public Transform buttonWhite;
	public Transform buttonBlack;
	public Transform buttonStart;
	public Transform buttonEnd;
	public Transform buttonWrong;
	public Config.MODE_PIANO gameType;
	/// <summary>
	/// Set by the first black-tile tap and cleared by stopGame; every timer and the arcade scroll
	/// in Update wait for it.
	/// </summary>
	public bool startGame;
	/// <summary>
	/// Seconds counted up in play mode and shown with two decimals.
	/// </summary>
	public float timer;
	/// <summary>
	/// Seconds left in zen and relay; starts at 30 and is replaced by the song's time in
	/// setLevelSong.
	/// </summary>
	private float timerCustom;
	private TextMesh scoreUI;
	/// <summary>
	/// Parent of every tile, so moving it moves all rows together.
	/// </summary>
	public Transform tombolContainer;

	private string[] song;
	public bool isLostLevel;

	//Speed
	private float tileSize;
	/// <summary>
	/// Arcade scroll step per frame, in world units; it stays zero in other modes.
	/// </summary>
	private float speed = 0;
	private float minSpeed = 0.08f;
	private float maxSpeed = 0.22f;
	private float dtIncreaseSpeed;
	public int beforeEnd = 1;
	public bool isWin = true;

	/// <summary>
	/// Index of the next note in song for addScore.
	/// </summary>
	private int cursorSound;
	private string soundPlayed;

	private TilePressedScript[] tiles;

	// Use this for initialization
	void Start ()
	{
		MonoSingleton<AdManager>.instance.prepareFullscreenAd ();
		// Stores the selected level's game type globally before it is read back further down.
		GlobalScript.Instance.setGameType (GlobalScript.Instance.getSongHandler ().getTypeSong (Config.getLevelSelect ()));
		isWin = true;
		// The camera starts ten units below and eases to the origin in half a second.
		Camera.main.aspect = 0.6f;
		Camera.main.transform.position = new Vector3 (0, -10, -10);
		LeanTween.move (Camera.main.gameObject, new Vector2 (0, 0), 0.5f).setEase (LeanTweenType.easeInSine);

		score = 0;
		timer = 0;
		timerCustom = 30;
		rowGenerated = 0;
		gameType = GlobalScript.Instance.getGameType ();
		tileSize = 2.5f;

		//Setting line width
		Vector3 vec1 = Camera.main.ViewportToWorldPoint (Vector2.zero);
		Vector3 vec2 = Camera.main.ViewportToWorldPoint (Vector2.one);
		// World height of the view divided by the screen height in pixels, halved.
		lineWidth = (vec2.y - vec1.y) / Screen.height / 2;
		Debug.Log ("Line width: " + lineWidth);

		scoreUI = Instantiate (GlobalScript.Instance.textUI);
		scoreUI.transform.position = new Vector3 (0, 4.2f, -3);
		scoreUI.text = "0";

		// Zen's label is set before setLevelSong replaces timerCustom, so it shows 30 until Update
		// rewrites it once the game starts.
		if (gameType == Config.MODE_PIANO.TYPE_ZEN)
			scoreUI.text = timerCustom + "''";

		generateStartTile ();

		// With a line width of zero the rows land at y -1.25, 1.25 and 3.75, one tile height apart
		// above the start tile.
		for (int counter = 1; counter < 4; counter++)  // Da = 1 perché 0 è il tile del PLAY
			generateRowOfTile (-3.75f - lineWidth + counter * (tileSize + lineWidth));

		// Must run before any tap, since addScore and getLengthSong read the song it loads.
		setLevelSong ();

		if (gameType == Config.MODE_PIANO.TYPE_RELAY)
			scoreUI.text = timerCustom + "''";
	}

	/// <summary>
	/// Loads the note list and time limit for the selected level; levelSpeed is read at levelSelect
	/// - 1, so levels are numbered from one.
	/// </summary>
	private void setLevelSong ()
	{
		int levelSelect = Config.getLevelSelect ();
		SongHandler songHandler = FindObjectOfType<SongHandler> ();
		song = songHandler.selectSong (levelSelect);
		timerCustom = songHandler.getTimeSong (levelSelect, gameType);

		// custom velocity
		if (gameType == Config.MODE_PIANO.TYPE_ARCADE) {
			// lineWidth is about the world height over twice the screen height, so multiplying by
			// Screen.height / 600 cancels the screen size: the step comes to about world height /
			// 1200 times the level factor and multiplier.
			minSpeed = songHandler.levelSpeed [levelSelect - 1].x * songHandler.levelSpeedMultiplier * lineWidth * (Screen.height / 600.0f);
			maxSpeed = songHandler.levelSpeed [levelSelect - 1].y * songHandler.levelSpeedMultiplier * lineWidth * (Screen.height / 600.0f);

			// From v² = v0² + 2ad with d the song's full height in tiles, speed reaches maxSpeed
			// once the container has scrolled song.Length tiles; with speeds 0.1 and 0.2 and 50
			// notes this gives (0.04 - 0.01) / 250 = 0.00012 per frame.
			dtIncreaseSpeed = (maxSpeed * maxSpeed
					- minSpeed * minSpeed) / (2 * song.Length * tileSize);
			Debug.Log ("a = " + dtIncreaseSpeed);
			speed = minSpeed;
		}

		Debug.Log ("set level song: {timerCustom=" + timerCustom + ", song.Length=" + song.Length + ", speed=" + speed);
	}

	// don't use this 
	private void setRandomSong ()
	{
		print ("setting random song");
		// Highest index in songList, so randomSong falls between 1 and the list length and the
		// enabled check is made on randomSong - 1.
		int songLength = FindObjectOfType<SongHandler> ().songList.Length - 1;
		// generate between min (0+1) and max (length-1+1) -> exclude 0
		int randomSong = (1 + Mathf.RoundToInt (UnityEngine.Random.value * songLength)); 
		print ("random song get= " + randomSong);

		// A disabled pick draws again by calling itself.
		if (!FindObjectOfType<SongHandler> ().getSongEnableNum (randomSong - 1)) {
			Debug.LogWarning ("song " + randomSong + " disabled, setting another random song");
			setRandomSong ();
		} else {
			print ("song enable, applying song number " + randomSong);
			song = FindObjectOfType<SongHandler> ().selectSong (randomSong);
		}
	}

	public int getLengthSong ()
	{
		// Zero while no song is loaded.
		if (song != null)
			return song.Length;
		return 0;
	}

	public void addScore ()
	{
		// Each tap plays the next note, up to the last one; past the end the last note repeats.
		if (cursorSound < song.Length) {
			soundPlayed = song [cursorSound];
			cursorSound++;
		} else {
		}
		SoundEffectsHelper.Instance.MakePianoSound (soundPlayed);

		// Score text shows only in arcade and free; the other modes show their timer in that label
		// instead.
		score++;
		if (gameType == Config.MODE_PIANO.TYPE_ARCADE || gameType == Config.MODE_PIANO.TYPE_FREE)
			scoreUI.text = score.ToString ();
	}

	private void generateStartTile ()
	{
		// Parented to the container so it scrolls with the rows.
		Transform tombolGenerated = Instantiate (buttonStart);
		tombolGenerated.transform.parent = tombolContainer.transform;
		tombolGenerated.position = new Vector2 (0, -3.73f); // settato a mano percentuale giusta
	}

	public void generateRowOfTile (float posY)
	{
		int randButtonToMark = 4;
		// Column 0 to 3 for the black tile; the int Range leaves out its maximum.
		int buttonBlackPos = UnityEngine.Random.Range (0, randButtonToMark);

		for (int counter = 0; counter < randButtonToMark; counter++) { //setta il resto dei tile della row
			Transform tileGenerated;
			float posZ = 0;
			// The black tile sits at z -1, in front of the white ones.
			if (buttonBlackPos == counter) {
				tileGenerated = buttonBlack;
				posZ = -1;
			} else {
				tileGenerated = buttonWhite;
			}

			tileGenerated = Instantiate (tileGenerated);
			tileGenerated.SetParent (tombolContainer.transform);
			// Columns are 1.5 wide plus the gap, so with a line width of zero they are centred at
			// x -2.25, -0.75, 0.75 and 2.25.
			tileGenerated.position = new Vector3 (-2.25f + counter * (1.5f + lineWidth), posY + lineWidth, posZ);

			// The column index goes to the tile as its id.
			tileGenerated.GetComponent<TilePressedScript> ().tileID = counter;
		}

		// Counts every row, the three from Start included.
		rowGenerated++;
	}

	private void generateEndTile ()
	{
		if (haveGeneratedEnd)
			return;
		haveGeneratedEnd = true;
		Transform tombolGenerated = Instantiate (buttonEnd);
		tombolGenerated.transform.parent = tombolContainer.transform;
		// Set in world space after parenting, above the highest starting row.
		tombolGenerated.position = new Vector2 (0, 6.25f); // settato a mano percentuale
	}

	public float getTimer ()
	{
		return timerCustom;
	}

	public void generateTopRowOfTile ()
	{
		bool hasTransform = true;

		// Only play, arcade and relay have a row limit; zen and free always get a new row.
		if (gameType == Config.MODE_PIANO.TYPE_PLAY ||
		    gameType == Config.MODE_PIANO.TYPE_ARCADE ||
		    gameType == Config.MODE_PIANO.TYPE_RELAY) {

			if (gameType == Config.MODE_PIANO.TYPE_PLAY) { //Play
				if (rowGenerated > 10) {
					generateEndTile ();
					hasTransform = false;
				}
			} else if (gameType == Config.MODE_PIANO.TYPE_ARCADE) {
				// rowGenerated rises after each row, so a 20-note song gets rows up to 21 in all,
				// and the next call places the end tile.
				if (rowGenerated > getLengthSong ()) {
					generateEndTile ();
					hasTransform = false;
				}
			} else if (gameType == Config.MODE_PIANO.TYPE_RELAY) {
				if (rowGenerated > getLengthSong ()) {
					generateEndTile ();
					hasTransform = false;
				}
			}
		}
		if (hasTransform) {
			// Floor for the search below, under the lowest tile position.
			float posY = -6; //Attenzione, posY dipende dalla grossezza del tile.
			//Find the highest tile; the newest tile will be generated with "posY" + "length beetween 2 tiles"
			tiles = FindObjectsOfType<TilePressedScript> ();
			foreach (TilePressedScript tileGenerated in tiles) {
				if (tileGenerated != null) {
					if (tileGenerated.transform.position.y > posY)
						posY = tileGenerated.transform.position.y;
				}
			}

			generateRowOfTile (posY + tileSize);
		}
	}

	public void stopGame ()
	{
		startGame = false;

		// Destroy is given the component, so each tile's TilePressedScript is removed and stops
		// handling taps and Update while its object stays in the scene.
		tiles = FindObjectsOfType<TilePressedScript> ();
		foreach (TilePressedScript tileGenerated in tiles) {
			if (tileGenerated != null) {
				Destroy (tileGenerated);
			}
		}
	}

	// Relay and Zen
	public void addTimerCustom (float value)
	{
		// Used by relay to add 10 seconds on every 50th point.
		timerCustom += value;

	}

	// Update is called once per frame
	void Update ()
	{
		if (gameType == Config.MODE_PIANO.TYPE_PLAY) {
			if (startGame) {
				timer += Time.deltaTime;
				scoreUI.text = Math.Round (timer, 2) + "''";
			}
		}

		if (gameType == Config.MODE_PIANO.TYPE_ZEN || gameType == Config.MODE_PIANO.TYPE_RELAY) {
			if (startGame) {
				// Clamped at zero; stopGame clears startGame, so game over is shown once.
				timerCustom -= Time.deltaTime;
				if (timerCustom <= 0) {
					timerCustom = 0;
					stopGame ();

					Instantiate (GlobalScript.Instance.gameOverInterfacePrefab);
				}
				scoreUI.text = Math.Round (timerCustom, 2) + "''";
			}
		}

		if (gameType == Config.MODE_PIANO.TYPE_ARCADE) {
			if (startGame) {
				// C# % keeps the sign of the container's falling y, so the rest lies between -2.5
				// and 0 and this holds while it is -1 or more; at y -3 the rest is -0.5 and a row
				// is added, at y -4 it is -1.5 and the latch resets.
				if (Mathf.Floor (tombolContainer.position.y % tileSize) >= -1) {
					if (!haveGeneratedTiles) {
						generateTopRowOfTile ();
						haveGeneratedTiles = true;
					}
				} else {
					haveGeneratedTiles = false;
				}
				// The step is per frame, not scaled by Time.deltaTime.
				tombolContainer.position = tombolContainer.position - (Vector3.up * speed); //Muovo TUTTI i tile


				// Speed grows until it reaches maxSpeed and can pass it by at most one step.
				if (speed < maxSpeed)
					speed += dtIncreaseSpeed;
			}
		}	

		if (Input.GetKeyDown (KeyCode.Escape)) {
			// Application.LoadLevel loads the scene named Menu.
			Application.LoadLevel ("Menu");
		}
	}

	/// <summary>
	/// Latch that allows one new arcade row per tile-height window of scrolling.
	/// </summary>
	private bool haveGeneratedTiles;

	/// <summary>
	/// Set when the end tile is placed, so later calls past the last row place no other.
	/// </summary>
	private bool haveGeneratedEnd;
}
