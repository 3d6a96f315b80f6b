/*
 * Turns a main-menu object into a clickable button. A 2D collider is added at Start so that Unity
 * sends mouse events to it, a press plays the first piano note, and a release acts on whichever
 * flags are set in the inspector. The more button toggles MenuScript.onMore and moves the camera
 * between the menu and the more window. Each mode flag stores its game type in GlobalScript and
 * slides the camera left before loading MainStage.
 */
using UnityEngine;

public class MenuButtonScript : MonoBehaviour {
	public bool classicMode;
	public bool arcadeMode;
	public bool freeMode;
	public bool zenMode;
	public bool relayMode;
	public bool moreButton;
	MenuScript theMenu;
	// Use this for initialization
	void Start () {
		theMenu = FindObjectOfType<MenuScript>();
		gameObject.AddComponent<BoxCollider2D>();
	}
	
	void OnMouseDown() {
		// SoundEffectsHelper reads this as note 1, the first combo clip.
		SoundEffectsHelper.Instance.MakePianoSound("1");
	}
	
	void OnMouseUp() {

		if(moreButton){
			// Closing hides the window at once. Opening waits until the camera reaches y -10, so
			// the GUI appears only after the slide.
			if(theMenu.onMore){
				hideMoreWindows();
				LeanTween.move(Camera.main.gameObject,new Vector2(0,0),0.5f).setEase(LeanTweenType.easeOutSine);
				theMenu.onMore = false;
			}else{
				LeanTween.move(Camera.main.gameObject,new Vector2(0,-10),0.5f).setEase(LeanTweenType.easeOutSine).setOnComplete(showMoreWindows);
				theMenu.onMore = true;
			}



		}else{
			if (classicMode) {
                GlobalScript.Instance.setGameType(Config.MODE_PIANO.TYPE_CLASSIC);
                LeanTween.move(Camera.main.gameObject, new Vector2(-6, 0), 1.0f).setEase(LeanTweenType.easeInSine).setOnComplete(playGame);
			}
			if (arcadeMode) {
				GlobalScript.Instance.setGameType(Config.MODE_PIANO.TYPE_ARCADE);
				LeanTween.move(Camera.main.gameObject,new Vector2(-6,0),1.0f).setEase(LeanTweenType.easeInSine).setOnComplete(playGame);
			}
			
			if (freeMode) {
				GlobalScript.Instance.setGameType(Config.MODE_PIANO.TYPE_FREE);
				LeanTween.move(Camera.main.gameObject,new Vector2(-6,0),1.0f).setEase(LeanTweenType.easeInSine).setOnComplete(playGame);
			}
			if (zenMode) {
				GlobalScript.Instance.setGameType(Config.MODE_PIANO.TYPE_ZEN);
				LeanTween.move(Camera.main.gameObject,new Vector2(-6,0),1.0f).setEase(LeanTweenType.easeInSine).setOnComplete(playGame);
			}
			if (relayMode) {
				GlobalScript.Instance.setGameType(Config.MODE_PIANO.TYPE_RELAY);
				LeanTween.move(Camera.main.gameObject,new Vector2(-6,0),1.0f).setEase(LeanTweenType.easeInSine).setOnComplete(playGame);
			}
		}
	}
	
	void showMoreWindows(){
		MoreMenuScript more = FindObjectOfType<MoreMenuScript>();
		more.showGUI = true;
	}
	
	void hideMoreWindows(){
		MoreMenuScript more = FindObjectOfType<MoreMenuScript>();
		more.showGUI = false;
	}
	
	void playGame()
	{
		Application.LoadLevel("MainStage");

	}
}
