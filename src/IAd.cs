/*
 * Lets callers prepare a fullscreen ad and later show it.
 */
using UnityEngine;


public interface IAd
{ 
	void prepareFullscreenAd ();

	void showFullsreenAd ();
}
