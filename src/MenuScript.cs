using UnityEngine;

public class MenuScript : MonoBehaviour
{
	public bool onMore =false;
	// Use this for initialization
	void Start ()
	{
		// Forces a portrait 0.6 width-to-height view regardless of the device screen.
		Camera.main.aspect = 0.6f;

	}
	
	// Update is called once per frame
	void Update ()
	{
		// Escape, which is also the Android back key, quits from the menu.
		if (Input.GetKeyDown (KeyCode.Escape)) {
			Application.Quit ();
		}
	}
}
