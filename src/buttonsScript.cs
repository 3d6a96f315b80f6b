/*
 * Makes a result-screen button play its sound on press and, on release, call the retry or exit
 * handler of the GameEndScript on its parent, as its flags choose.
 */
using UnityEngine;

public class buttonsScript : MonoBehaviour
{

	public bool isResume, isRetry, isBackToMenu;

	// Use this for initialization
	void Start ()
	{
	
	}
	
	void OnMouseDown ()
	{
		// A missing clip throws, and the error sound plays in its place.
		try {
			if (isRetry)
				SoundEffectsHelper.Instance.MakeButtonSound ("Again");
			if (isBackToMenu)
				SoundEffectsHelper.Instance.MakeButtonSound ("Exit");
			
		} catch (System.Exception) {
			SoundEffectsHelper.Instance.MakeErrorSound ();
			Debug.LogError ("Sound not found, please add Audio Clip in SoundEffectHelper!");
		}
	}

	void OnMouseUp ()
	{
		// Nothing is called when the parent has no GameEndScript.
		if (isRetry && transform.parent.GetComponent<GameEndScript> () != null) {
			transform.parent.GetComponent<GameEndScript> ().retryButtonClicked ();
		}
		if (isBackToMenu && transform.parent.GetComponent<GameEndScript> () != null) {
			transform.parent.GetComponent<GameEndScript> ().exitButtonClicked ();
		}
	}
}
