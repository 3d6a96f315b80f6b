/*
 * Writes debug lines to the Unity console, prefixed with a marker and the tag set in the
 * inspector.
 */
using UnityEngine;

public class Logger : MonoSingleton<Logger>
{
	[SerializeField]
	private string tag = "Logger";
	public void logDebug(string message) {
		Debug.LogFormat("{0}", "UNITY LOGGER ========> "+ tag + " ====> " + message);
	}
}
