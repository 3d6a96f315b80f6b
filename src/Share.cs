using UnityEngine;

/// <summary>
/// Holds share text; CallShare has no body, so sharing does nothing.
/// </summary>
public class Share : MonoBehaviour
{
	public string title;
	public string content;
	
	private static AndroidJavaClass sharePluginClass;
	private static AndroidJavaClass unityPlayer;
	private static AndroidJavaObject currActivity;

	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	public static void CallShare (string handline, string subject, string text)
	{
	}
}
