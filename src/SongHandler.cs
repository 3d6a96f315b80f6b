/*
 * Holds the song assets and per-level tables set in the inspector. Level lookups take a 1-based
 * level number and read index value - 1 of the parallel arrays, so LevelsongList, Leveltime and
 * LevelListMode must line up. The free song list gets its names and enable flags built in Start,
 * with every song enabled.
 */
using UnityEngine;
using System;

public class SongHandler : MonoBehaviour
{
	public TextAsset[] songList;
	public TextAsset[] LevelsongList;
	public float[] Leveltime;

	public Vector2[] levelSpeed;
	public Config.MODE_PIANO[] LevelListMode;


	public float levelSpeedMultiplier = 10.0f;
	string[] songNames;
	bool[] songEnables;
	void Start()
	{

		songNames = new string[songList.Length];
		songEnables = new bool[songList.Length];
		for (int i = 0; i < songList.Length; i++) {
			songNames[i] = songList[i].name;
			songEnables[i] = true;
		}

	}

	public string[] selectSong (int value){

		string stringPiano = LevelsongList [value-1].text;

		Debug.Log (stringPiano);

		// A level file's text is a sequence of tokens separated by underscores.
		return stringPiano.Split (new char[]{'_'});
	}
	public float getTimeSong(int value,Config.MODE_PIANO type){
		return Leveltime [value - 1];
	}
	public Config.MODE_PIANO getTypeSong(int value){
		return LevelListMode [value - 1];
	}

	public string[] getSongNames()
	{
		return songNames;
	}
	public string getSongNameNum(int value)
	{
		return songNames[value];
	}
	/// <summary>
	/// Returns the array itself, so a caller's changes reach this handler.
	/// </summary>
	public bool[] getSongEnables()
	{
		return songEnables;
	}
	public bool getSongEnableNum(int value)
	{
		return songEnables[value];
	}
	public void setSongEnables(int num,bool value)
	{
		songEnables[num] = value;
	}


}
