/*
 * Drives a level-select screen of six buttons that pages through SongHandler.LevelsongList six
 * levels at a time. Start shows the first page, and doNext and doBack move mIndex by one page and
 * redraw it. Each slot gets a label and is unlocked when its level number is at most the
 * LEVEL_GAME value in PlayerPrefs, which defaults to 1; otherwise it shows its lock image. The six
 * doButton handlers forward a slot only if it is unlocked, and loadLevel then stores the chosen
 * level and its mode and slides the camera before loading MainStage.
 */
using UnityEngine;
using UnityEngine.UI;


public class MangerLevel : MonoBehaviour
{
	public Text[] arrTxtShowLevel;
	public Image[] arrLockShowLevel;

	/// <summary>
	/// Per-slot flags for the current page; true means the slot's level is playable.
	/// </summary>
	public bool[] mLevelEnable = new bool[6];
	/// <summary>
	/// The 1-based level number shown in each slot, passed on to Config and SongHandler.
	/// </summary>
	public int[] mIndexLevel = new int[6];
	/// <summary>
	/// Zero-based page number. Page p covers levels p*6+1 to p*6+6.
	/// </summary>
	private int mIndex = 0;
	// Use this for initialization
	void Start ()
	{
		mIndex = 0;
		// The number of slots that hold a level on this page. With 14 levels, page 2 has 14 - 12 =
		// 2.
		int mChecker = 6;
		if (GlobalScript.Instance.getSongHandler().LevelsongList.Length -
			mIndex*6 <
			6) {
			mChecker = GlobalScript.Instance.getSongHandler().LevelsongList.Length -
				mIndex*6;
		}
		for (int i = 0; i < 6; i++) {
			mLevelEnable[i] = false;
			arrLockShowLevel[i].enabled = false;
		}
		int maxLevelEnable =PlayerPrefs.GetInt("LEVEL_GAME",1);
		for (int i = 0; i < mChecker; i++) {
			arrTxtShowLevel[i].text = "Level " + (mIndex+i+1);
			if (mIndex+i+1 <= maxLevelEnable) {
				mLevelEnable[i] = true;
			}
			else {
				arrLockShowLevel[i].enabled = true;
			}
			Debug.Log("(mIndex + i+1) "+ (mIndex+i+1));
			mIndexLevel [i] = mIndex+i+1;
		}
	}


	public void doNext ()
	{
		SoundEffectsHelper.Instance.MakeButtonSound("Next");
		if (GlobalScript.Instance.getSongHandler().
			LevelsongList.Length - 6  > mIndex*6) {
			mIndex ++;
		}
		else {
			return;
		}
		int mChecker = 6;
		if (GlobalScript.Instance.getSongHandler().LevelsongList.Length -
			mIndex*6 <
			6)
		{
			mChecker = GlobalScript.Instance.getSongHandler().LevelsongList.Length -
				mIndex*6;
		}
		for (int i = 0; i < 6; i++) {
			// Cleared first so that slots past mChecker on a short last page show no label.
			arrTxtShowLevel[i].text = string.Empty;
		}
		for (int i = 0; i < 6; i++) {
			mLevelEnable[i] = false;
			arrLockShowLevel[i].enabled = false;
		}
		int maxLevelEnable= PlayerPrefs.GetInt("LEVEL_GAME",1);
		for (int i = 0; i < mChecker; i++) {
			arrTxtShowLevel[i].text = "Level " + (mIndex*6+i+1);
			if (mIndex*6+i+1 > maxLevelEnable) {
				arrLockShowLevel[i].enabled = true;
			}
			else {
				mLevelEnable[i] = true;
			}
			mIndexLevel [i] = mIndex*6+i+1;
		}
	}

	public void doBack ()
	{
		SoundEffectsHelper.Instance.MakeButtonSound("Back");
		// Page 0 is the first page, so Back there only plays the sound.
		if (mIndex > 0) {
			mIndex --;
		}
		else {
			return;
		}
		int mChecker = 6;
		if (GlobalScript.Instance.getSongHandler().LevelsongList.Length -
			mIndex*6 <
			6) {
			mChecker = GlobalScript.Instance.getSongHandler().LevelsongList.Length -
				mIndex*6;
		}
		for (int i = 0; i < 6; i++) {
			arrTxtShowLevel[i].text = string.Empty;
		}
		for (int i = 0; i < 6; i++) {
			mLevelEnable[i] = false;
			arrLockShowLevel[i].enabled = false;
		}
		int maxLevelEnable =PlayerPrefs.GetInt("LEVEL_GAME",1);
		for (int i = 0; i < mChecker; i++) {
			arrTxtShowLevel[i].text = "Level " + (mIndex*6+i+1);
			if (mIndex*6+i+1 > maxLevelEnable) {
				arrLockShowLevel[i].enabled = true;
			}
			else {
				mLevelEnable[i] = true;
			}
			mIndexLevel [i] = mIndex*6+i+1;
		}

	}

	void playGame()
	{
		Application.LoadLevel("MainStage");
	}
	void loadLevel(int index)
	{
		// The fullscreen ad is prepared before the scene change that the tween triggers.
		MonoSingleton<AdManager>.instance.prepareFullscreenAd();
		SoundEffectsHelper.Instance.MakeLevelButtonSound(index);
		Debug.Log (mIndexLevel [index] + " index");
		Config.setLevelSelect (mIndexLevel [index]);
		// The mode comes from the level's entry in LevelListMode, so each level carries its own
		// game type.
		GlobalScript.Instance.setGameType(GlobalScript.Instance.getSongHandler().getTypeSong(mIndexLevel [index]));
		// MainStage loads only when the one-second camera slide ends.
		LeanTween.move(Camera.main.gameObject,new Vector2(-440, 0),1.0f).setEase(LeanTweenType.easeInSine).setOnComplete(playGame);
	}
	public void doButton_1()
	{
		// A locked slot does nothing when pressed.
		if (mLevelEnable [0]) {
			loadLevel (0);
		}
		else {
		}
	}
	public void doButton_2()
	{
		if (mLevelEnable [1]) {
			loadLevel (1);
		}
		else {

		}
	}
	public void doButton_3()
	{
		if (mLevelEnable [2]) {
			loadLevel (2);
		}
		else {

		}
	}
	public void doButton_4()
	{
		if (mLevelEnable [3]) {
			loadLevel (3);
		}
		else {
		}
	}
	public void doButton_5()
	{
		if (mLevelEnable [4]) {
			loadLevel (4);
		}
		else {
		}
	}
	public void doButton_6()
	{
		if (mLevelEnable [5]) {
			loadLevel (5);
		}
		else {
		}
	}
}
