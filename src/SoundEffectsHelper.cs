/*
 * Registers every clip with a BypassAudioManager under a path built from its name and extension,
 * and keeps the returned index for each clip name. The play methods resolve a clip to that index
 * through the dictionary, so loadAllSound in Start must run before any sound is played. Failures
 * fall back to a default sound: an unknown or unparsable piano note plays outSound, a bad level
 * index plays the first combo clip, and a failing named button sound plays ErrorSound.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Sound effects helper.
/// Registers the sound clips with the audio manager and plays them by clip name.
/// </summary>
public class SoundEffectsHelper : MonoBehaviour
{

	/// Singleton
	public static SoundEffectsHelper Instance;

	/// AudioClips for button
	public  AudioClip ButtonSound;
	public  AudioClip[] levelButtonSound;
	public  AudioClip againButtonSound;
	public  AudioClip exitButtonSound;
	public  AudioClip[] ComboSoundList;
	public  AudioClip outSound;
	public  BypassAudioManager bypassAudioManager;
	public  AudioClip ErrorSound;
    public AudioClip backButtonSound;
    public AudioClip nextButtonSound;
	public int[][] inttt;

	/// <summary>
	/// Keyed by clip name. When two clips share a name, the first registered index is kept.
	/// </summary>
	private Dictionary<string, int> soundNameDic = new Dictionary<string, int>();

	void Awake ()
	{
		if (Instance != null) {
			Debug.LogError("Multiple instances of SoundEffectsHelper!");
		}
		Instance = this;
	}
	// Use this for initialization
	void Start () {
		loadAllSound ();
	}

	void loadAllSound()
	{
		foreach (AudioClip sndClip in levelButtonSound) {
			addSoundToDic (sndClip);
		}
		for(int i=0; i<ComboSoundList.Length;i++)
		{
			// The first 20 combo clips are registered as .wav files and later ones as .mp3.
			if (i < 20) {
				addSoundToDic(ComboSoundList[i]);
			} else {
				addSoundToDic(ComboSoundList[i],".mp3");
			}
		}
		addSoundToDic (ButtonSound);
		addSoundToDic (againButtonSound);
		addSoundToDic (exitButtonSound);
		addSoundToDic (outSound);
		addSoundToDic (backButtonSound);
		addSoundToDic (nextButtonSound);
		addSoundToDic (ErrorSound,".mp3");

	}
	private void addSoundToDic(AudioClip soundClip)
	{
		addSoundToDic (soundClip, ".wav");
	}
	private void addSoundToDic(AudioClip soundClip, string ext)
	{
		int index = bypassAudioManager.RegisterSoundFile ("ResourcesWTF/Sounds/" + soundClip.name+ext);
		if (!soundNameDic.ContainsKey (soundClip.name)) {
			soundNameDic.Add (soundClip.name, index);
		}
	}
	public void MakeButtonSound()
	{
		MakeSound(ButtonSound);
	}
	public void MakePianoSound(string value)
	{
		Debug.Log ("MakePianoSound => " + value);
		if (value != null) {
			try{
				// Notes are 1-based, so "12" plays ComboSoundList[11]. Zero, an out-of-range note
				// or a null slot plays outSound.
				int indx = int.Parse(value.Trim());
				indx--;
				Debug.Log ("MakePianoSound => index=" + indx);
				if (indx >= 0 && indx < ComboSoundList.Length && ComboSoundList[indx] != null) {
					MakeSound (ComboSoundList[indx]);
				} else {
					MakeSound (outSound);
				}
			} catch (System.Exception exp) {
				// Non-numeric text lands here.
				MakeSound (outSound);
				Debug.Log (exp.Message);
			}
		} else {
			MakeSound (outSound);
		}
		
	} 
	public void MakeErrorSound()
	{
		MakeSound(ErrorSound);
	}
	public void MakeLevelButtonSound(int index)
	{
		try {
			// An index past the end of the array throws and falls back to the first combo clip.
			MakeSound(levelButtonSound[index]);
		} catch (System.Exception) {
			MakeSound(ComboSoundList[0]);
			Debug.LogError("Sound not found");
		}
	}
	public void MakeButtonSound(string btnName)
	{

		try{
			switch(btnName){
			case "Again":
				MakeSound(againButtonSound);
				break;
			case "Exit":
				MakeSound(exitButtonSound);
				break;
            case "Back":
                    MakeSound(backButtonSound);
                    break;
            case "Next":
                MakeSound(nextButtonSound);
                break;
            default:
				Debug.LogError("Invalid button name");
				break;
			}
		}catch(System.Exception){
			// Reached when a clip is unassigned or its name is not in the dictionary.
			Debug.LogError("Sound not found, please add Audio Clip in SoundEffectHelper!");
			MakeErrorSound();
		}
	}


	// originalClip.name as a key
	private void MakeSound(AudioClip originalClip)
	{
		// Throws if the clip's name was never registered. The catching callers above fall back to
		// another sound.
		bypassAudioManager.PlaySound (soundNameDic [originalClip.name], 1.0f, 1.0f, 1, 0,1.0f);
	}

}
