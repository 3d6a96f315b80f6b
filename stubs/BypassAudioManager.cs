// Stand-in for the Android native-audio plug-in, a device: it registers sound files and prints which
// one plays.
using System.Collections.Generic;
using UnityEngine;

public class BypassAudioManager : MonoBehaviour
{
	List<string> files = new List<string> ();

	public int RegisterSoundFile (string path)
	{
		files.Add (path);
		return files.Count - 1;
	}

	public void PlaySound (int id, float leftVolume, float rightVolume, int priority, int loop, float rate)
	{
		Debug.Log ("sound plays: " + files [id]);
	}
}
