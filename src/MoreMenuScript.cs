/*
 * Draws the more window with IMGUI after the camera has moved down. It shows one toggle per song,
 * bound to SongHandler's enable flags, and one toggle for GlobalScript.tileAnimation. Its two
 * headings are world-space text meshes placed at Start, so they sit where the camera ends up.
 */
using UnityEngine;

public class MoreMenuScript : MonoBehaviour {
	public bool showGUI = false;
	public GUISkin testGUIskin;
	
	SongHandler song;
	
	// Use this for initialization
	void Start () {

		GlobalScript.Instance.createTextMesh("Song List", new Vector3(-1.2f,-5.75f,-1));
		GlobalScript.Instance.createTextMesh("Options", new Vector3(-1.2f,-10.8f,-1));
		song = FindObjectOfType<SongHandler>();

	}
	
	void OnGUI () {
		if (showGUI) {
			//SONG LIST
			for (int i = 0; i < song.songList.Length; i++) {
				testGUIskin.customStyles[0].fontSize = Screen.height/40;
				testGUIskin.customStyles[0].padding.left = Screen.width/10;
				// Positions scale with the screen. At a height of 800 the rows start at y 100 and
				// step by 32, and the options toggle sits at 520. The returned toggle state is
				// written back every frame.
				song.setSongEnables(i,GUI.Toggle(new Rect(30,2.5f*Screen.height/20+(Screen.height/25)*i,Screen.width/18,Screen.height/28f)
                    , song.getSongEnableNum(i), song.getSongNameNum(i), testGUIskin.customStyles[0]));

            }
            //OPTIONS
            GlobalScript.Instance.tileAnimation = GUI.Toggle(new Rect(30, 6.5f * Screen.height / 10, Screen.width / 18, Screen.height / 28f)
           , GlobalScript.Instance.tileAnimation, "Tile Pressed Animation", testGUIskin.customStyles[0]);


		}
	}
	
	
}
