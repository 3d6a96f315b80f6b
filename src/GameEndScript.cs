using UnityEngine;
using System;

/// <summary>
/// Root of the game-over screen: stops the stage, records and shows the result, unlocks the next
/// level on a win and counts the ad turn. Its buttons call retry and exit.
/// </summary>
public class GameEndScript : MonoBehaviour
{
	void Start ()
	{
		StageScript stage = FindObjectOfType<StageScript> ();
		stage.stopGame ();

		// Play mode records the best time of a won stage; the other modes a higher score.
		if (stage.gameType == Config.MODE_PIANO.TYPE_PLAY) {
			if (stage.isWin)
				GlobalScript.Instance.setTimer (stage.timer);
			GlobalScript.Instance.createTextMesh (Math.Round (stage.timer, 2) + "''", new Vector3 (0, 2, -6));
			GlobalScript.Instance.createTextMesh ("Best " + Math.Round (GlobalScript.Instance.getBestTime (), 2) + "''", new Vector3 (0, 1, -6), 150);
		} else {
			if (stage.score > GlobalScript.Instance.getHighScore ())
				GlobalScript.Instance.setHighScore (stage.score);
			GlobalScript.Instance.createTextMesh (stage.score.ToString (), new Vector3 (0, 2, -6));
			GlobalScript.Instance.createTextMesh ("Best " + GlobalScript.Instance.getHighScore (), new Vector3 (0, 1, -6), 150);
		}

		// A won level opens the next one; a relay won only with time left. The counter never drops.
		int nextLevel = Config.getLevelSelect () + 1;
		if (stage.isWin && (stage.gameType != Config.MODE_PIANO.TYPE_RELAY || stage.getTimer () > 0) &&
			PlayerPrefs.GetInt ("LEVEL_GAME", 1) < nextLevel) {
			GlobalScript.Instance.setNewLevelByType (stage.gameType, nextLevel);
		}

		GlobalScript.Instance.ShowAdToken++;
		if (GlobalScript.Instance.ShowAdToken >= GlobalScript.Instance.ShowAdTurnDelay) {
			GlobalScript.Instance.ShowAdToken = 0;
			MonoSingleton<AdManager>.instance.showFullsreenAd ();
		}
	}

	public void retryButtonClicked ()
	{
		Application.LoadLevel ("MainStage");
	}

	public void exitButtonClicked ()
	{
		Application.LoadLevel ("Menu");
	}
}
