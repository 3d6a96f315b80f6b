using UnityEngine;

/// <summary>
/// instance is the T in the scene; with none, a new GameObject holds one.
/// </summary>
public class MonoSingleton<T> : MonoBehaviour where T : MonoBehaviour
{
	private static T _instance;

	public static T instance {
		get {
			if (_instance == null)
				_instance = FindObjectOfType<T> ();
			if (_instance == null)
				_instance = new GameObject (typeof (T).Name).AddComponent<T> ();
			return _instance;
		}
	}
}
