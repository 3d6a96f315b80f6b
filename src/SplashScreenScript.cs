using UnityEngine;

public class SplashScreenScript : MonoBehaviour
{
	public float duration;
	public string sponsorURL;
	// Use this for initialization
	void Start ()
	{
	
	}

	// Update is called once per frame
	void Update ()
	{
		if (duration > 0.0f) {
			duration -= Time.deltaTime;
		} else {
			// Loads build scene 1 on every frame once the time runs out; duration resets to 0, so
			// the load keeps being requested until the scene changes.
			Application.LoadLevel(1);
			duration = 0;
		}
		// Any click opens sponsorURL without skipping the splash screen.
		if (Input.GetMouseButtonDown (0)) {
			Application.OpenURL(sponsorURL);
		}

	}
}
