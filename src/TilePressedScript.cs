/*
 * Handles one tile's taps, misses and removal. A black tap starts the game, outside arcade tweens
 * the shared container down 2.5 and asks the stage for a new top row, then scores and greys the
 * tile; a white tap, or a black tile falling below y -5.5 unpressed, shows game over with the
 * wrong-tile marker. An end tile, on Start, scrolls the container one more step if the score
 * already passed its mode's threshold, and opens the result screen once it falls below y -3. Every
 * tile removes itself below y -6.
 */
using UnityEngine;

public class TilePressedScript : MonoBehaviour
{
	public int tileID;
	public bool isWhite;
	public bool isNeutral;
	public bool isEnd;
	/// <summary>
	/// Blocks a second tap and the miss check once set.
	/// </summary>
	bool pressed;
	Transform cont;
	StageScript theStage;
	Transform tombolWrong;
	/// <summary>
	/// Makes DeleteMe act only once.
	/// </summary>
	bool isDestroy;
	/// <summary>
	/// One-shot latch so a missed or end tile shows its screen once.
	/// </summary>
	bool isGameOver;
	private SpriteRenderer spriteRenderer;
	private Animator anim;

	void Start ()
	{
		isDestroy = false;
		// The stage's tile container, moved by the tweens below.
		cont = transform.parent;
		theStage = FindObjectOfType<StageScript> ();
		spriteRenderer = GetComponent<SpriteRenderer> ();

		tombolWrong = theStage.buttonWrong;

		if (!isWhite)
			anim = GetComponent<Animator> ();

		if (isEnd) {
			if (theStage.gameType == Config.MODE_PIANO.TYPE_PLAY) {
				// In play mode the end tile scrolls in at once when the score is already above 60.
				if (theStage.score > 60) {
					GlobalScript.Instance.setTimer (theStage.timer);
					LeanTween.move (cont.gameObject, new Vector2 (cont.position.x, cont.position.y - 2.5f), 0.15f).setEase (LeanTweenType.easeOutSine);
					theStage.generateTopRowOfTile ();
				}
			} else if (theStage.gameType == Config.MODE_PIANO.TYPE_ARCADE) {
				if (theStage.score > theStage.getLengthSong ()) {
					GlobalScript.Instance.setTimer (theStage.timer);
					LeanTween.move (cont.gameObject, new Vector2 (cont.position.x, cont.position.y - 2.5f), 0.15f).setEase (LeanTweenType.easeOutSine);
					theStage.generateTopRowOfTile ();
				}
			} else if (theStage.gameType == Config.MODE_PIANO.TYPE_RELAY) {
				if (theStage.score > theStage.getLengthSong ()) {
					GlobalScript.Instance.setTimer (theStage.timer);
					LeanTween.move (cont.gameObject, new Vector2 (cont.position.x, cont.position.y - 2.5f), 0.15f).setEase (LeanTweenType.easeOutSine);
					theStage.generateTopRowOfTile ();
				}
			}
		}
	
	}

	void OnMouseDown ()
	{
		if (isNeutral || pressed)
			return;

		// In play mode only tiles in the lower half of the screen, at or below y 0, take taps.
		if (transform.position.y > 0 && theStage.gameType == Config.MODE_PIANO.TYPE_PLAY)
			return;
		
		// A white tap loses the level and sets the stored timer to zero.
		if (isWhite) {
			print ("Game over");
			GlobalScript.Instance.setTimer (0);
			theStage.isLostLevel = true;
			GlobalScript.Instance.setGameOverPos (transform.position);
			ShowGameOver ();
			return;
		}


		if (!theStage.startGame)
			theStage.startGame = true;

		// Arcade is left out because Update scrolls the container there.
		if (theStage.gameType == Config.MODE_PIANO.TYPE_PLAY ||
		    theStage.gameType == Config.MODE_PIANO.TYPE_FREE ||
		    theStage.gameType == Config.MODE_PIANO.TYPE_ZEN ||
		    theStage.gameType == Config.MODE_PIANO.TYPE_RELAY) {
			LeanTween.move (cont.gameObject, new Vector2 (cont.position.x, cont.position.y - 2.5f), 0.15f).setEase (LeanTweenType.easeOutSine); //Sposta tutti gli oggetti in giù
			theStage.generateTopRowOfTile ();

		}
		theStage.addScore ();

		// ogni 50 tile ->+ 10 secondi
		if (theStage.gameType == Config.MODE_PIANO.TYPE_RELAY && theStage.score % 50 == 0) {
			theStage.addTimerCustom (10); 

		} 

		// Grey marks the tile as played.
		spriteRenderer.color = Color.grey;
		pressed = true;
	}

	void bounceBack ()
	{
		if (isDestroy)
			return;
		LeanTween.scale (gameObject, new Vector2 (1, 1), 0.2f).setEase (LeanTweenType.easeInSine).setOnComplete (DeleteMe);
	}

	void DeleteMe ()
	{
		// A second call does nothing, so a tile is destroyed only once.
		if (isDestroy)
			return;
		
		isDestroy = true;
		if (gameObject != null)
			Destroy (gameObject);
	}

	void ShowGameOver ()
	{
		theStage.isWin = false;
		Instantiate (GlobalScript.Instance.gameOverInterfacePrefab);

		// The wrong-tile marker goes where the game-over position was stored and is parented to
		// the container.
		Transform tombolGenerated = Instantiate (tombolWrong);
		tombolGenerated.transform.parent = theStage.tombolContainer.transform;
		tombolGenerated.position = GlobalScript.Instance.getGameOverPos ();	
		SoundEffectsHelper.Instance.MakeErrorSound ();
	}

	void Update ()
	{
		if (!isWhite && !isEnd) {
			// A missed black tile below the line shows the game-over screen once.
			if (transform.position.y < -5.5f && !pressed && !isGameOver) {
				isGameOver = true;
				GlobalScript.Instance.setGameOverPos (transform.position);
				ShowGameOver ();
				// Moves the container so the missed tile ends at y -3.75; a tile at -5.6 lifts
				// everything by 1.85.
				LeanTween.move (cont.gameObject, new Vector2 (cont.position.x, cont.position.y - transform.position.y - 3.75f), 0.2f).setEase (LeanTweenType.easeOutSine);
			}
		}

		if (isEnd) {
			if (transform.position.y < -3 && !isGameOver) {
				isGameOver = true;
				print ("End");
				// Reaching the end in arcade or relay still sets isLostLevel; the other modes
				// leave it as it is.
				if (theStage.gameType == Config.MODE_PIANO.TYPE_ARCADE ||
				    theStage.gameType == Config.MODE_PIANO.TYPE_RELAY) {
					theStage.isLostLevel = true;
				}
				SoundEffectsHelper.Instance.MakePianoSound ("7");
				Instantiate (GlobalScript.Instance.gameOverInterfacePrefab);
			}
		}
		// Below y -6 the tile leaves the scene.
		if (transform.position.y < -6) {
			DeleteMe ();
		}
	}
}
