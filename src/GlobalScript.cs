/*
 * Keeps one scene-surviving object that other scripts reach through Instance to read and write the
 * current mode, score, timer, player name and game-over position, and to reach the SongHandler on
 * the same GameObject. Per-mode high scores, the best time, the player name and the unlocked level
 * are stored in PlayerPrefs, and the getters seed a missing key with a default before reading it.
 * setGameType must be called before getHighScore or setHighScore, because both pick their
 * PlayerPrefs key from the stored mode.
 */
using UnityEngine;
using UnityEngine.UI;

//Persistent script that holds frequently
//used data
public class GlobalScript : MonoBehaviour
{
	/// <summary>
	/// Set in Awake. A second instance logs an error but still replaces it, so the last one to wake
	/// wins.
	/// </summary>
	public static GlobalScript Instance;
	private float score=0;//current score
	private float timer=0;

	private string username;
	Config.MODE_PIANO gameType;

	public GUIStyle styleNormalInterface;
	public GUIStyle styleToggleInterface;
	public GUIStyle styleSmallText;

	public Transform gameOverInterfacePrefab;
	public TextMesh textUI;
	public bool tileAnimation;
	private Vector3 gameoverPos;

	public int ShowAdToken;
	public int ShowAdTurnDelay;

	public bool unlockLevel;

	void Awake ()
	{
		if(Instance != null){
			Debug.LogError("Multiple instances of GlobalScript!");
		}
		Instance = this;


	}

	void Start()
	{
		// Without this the object would be destroyed when Application.LoadLevel switches scenes.
		DontDestroyOnLoad(gameObject);//make this persistent


		tileAnimation = true;


	}

	public SongHandler getSongHandler()
	{
		return GetComponent<SongHandler>();
	}
	public float getScore()
	{
		return score;
	}
	public float getHighScore()
	{
		float temp=0;
		// Only arcade, free, zen and relay have a key here. Classic matches no branch and returns
		// 0.
		if(gameType == Config.MODE_PIANO.TYPE_ARCADE) {
			if (!PlayerPrefs.HasKey ("HighScoreArcade")){
				PlayerPrefs.SetFloat ("HighScoreArcade", 0);

			}
			temp = PlayerPrefs.GetFloat("HighScoreArcade");
		}else if(gameType == Config.MODE_PIANO.TYPE_FREE) {
			if (!PlayerPrefs.HasKey ("HighScoreFree")){
				PlayerPrefs.SetFloat ("HighScoreFree", 0);

			}
			temp = PlayerPrefs.GetFloat("HighScoreFree");
		}else if(gameType == Config.MODE_PIANO.TYPE_ZEN) {
			if (!PlayerPrefs.HasKey ("HighScoreZen")){
				PlayerPrefs.SetFloat ("HighScoreZen", 0);

			}
			temp = PlayerPrefs.GetFloat("HighScoreZen");
		}else if(gameType == Config.MODE_PIANO.TYPE_RELAY) {
			if (!PlayerPrefs.HasKey ("HighScoreRelay")){
				PlayerPrefs.SetFloat ("HighScoreRelay", 0);

			}
			temp = PlayerPrefs.GetFloat("HighScoreRelay");
		}
		return temp;
	}

    public void setNewLevelByType(Config.MODE_PIANO gameType, int level)
    {
        PlayerPrefs.SetInt("LEVEL_GAME", level);
    }

	public void setHighScore(float value)
	{
		if(gameType == Config.MODE_PIANO.TYPE_ARCADE) {
			PlayerPrefs.SetFloat("HighScoreArcade", value);
		}else if(gameType == Config.MODE_PIANO.TYPE_FREE) {
			PlayerPrefs.SetFloat("HighScoreFree", value);
		}else if(gameType == Config.MODE_PIANO.TYPE_ZEN) {
			PlayerPrefs.SetFloat("HighScoreZen", value);
		}else if(gameType == Config.MODE_PIANO.TYPE_RELAY) {
			PlayerPrefs.SetFloat("HighScoreRelay", value);
		}

		// Every mode except classic expects a GameEndScript in the scene and removes its bgRed
		// child when a record is stored.
		if(gameType != Config.MODE_PIANO.TYPE_CLASSIC) {
			GameEndScript game = FindObjectOfType<GameEndScript>();
			Destroy(game.transform.FindChild("bgRed").gameObject);

		}


	}
	public void addScore(float value)
	{
		score += value;
	}
	public float getTimer()
	{
		return timer;
	}
	public void setTimer(float value)
	{
		timer = value;
		// The best time is the lowest timer seen. With a stored 60 and a timer of 42.5, 42.5
		// becomes the new best.
		if(getBestTime() > timer){
			setBestTime(timer);
		}
	}
	public float getBestTime()
	{
		if(!PlayerPrefs.HasKey("BestTime")){
			PlayerPrefs.SetFloat("BestTime",60);

		}
		return PlayerPrefs.GetFloat("BestTime");
	}
	public void setBestTime(float value)
	{
		// Zero or negative times are not stored, so a timer that never ran cannot become the best.
		if(value>0)
			PlayerPrefs.SetFloat("BestTime",value);
	}
	public void setUsername(string value)
	{
		PlayerPrefs.SetString ("PlayerName", value);
		username = value;

	}
	public string getUsername()
	{
		if(!PlayerPrefs.HasKey("PlayerName")){
			// The first read stores and returns the literal default name.
			PlayerPrefs.SetString ("PlayerName","PlayerName");

		}
		username = PlayerPrefs.GetString ("PlayerName");

		return username;
	}

	public Config.MODE_PIANO getGameType()
	{
		return gameType;
	}

	public void setGameType(Config.MODE_PIANO value)
	{
		gameType = value;
	}

	public void createTextMesh(string text, Vector3 pos, int fontsize = 250){

		TextMesh intanceText = Instantiate(textUI);
		intanceText.transform.position = pos;
		intanceText.fontSize = fontsize;
		intanceText.text = text;
	}

	public void setGameOverPos(Vector3 value)
	{
		gameoverPos = value;
	}
	public Vector3 getGameOverPos()
	{
		return gameoverPos;
	}
}
