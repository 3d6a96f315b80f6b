using UnityEngine;

/// <summary>
/// Game types, and the level chosen in the level select, 1-based.
/// </summary>
public class Config
{
	public enum MODE_PIANO
	{
		TYPE_CLASSIC,
		TYPE_ARCADE,
		TYPE_FREE,
		TYPE_ZEN,
		TYPE_RELAY,
		TYPE_PLAY
	}

	// Starts at 1, since the stage reads it on the menu's path too, where no level was chosen.
	private static int levelSelect = 1;

	public static void setLevelSelect (int value)
	{
		levelSelect = value;
	}

	public static int getLevelSelect ()
	{
		return levelSelect;
	}
}
