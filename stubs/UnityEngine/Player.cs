// Stand-in for the Unity engine's player, which is not rebuilt: time, input, prefs, scene loading and
// IMGUI as the game's scripts call them, and Player, the host's part, which the start and the tests
// drive: it boots into scene 0, runs frames of 1/60 s, passes on taps and keys, and prints the screen.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime { get { return 1 / 60f; } }
	}

	public enum KeyCode
	{
		None,
		Escape
	}

	public static class Input
	{
		public static bool GetKeyDown (KeyCode key)
		{
			return Player.keyDown == key;
		}

		public static bool GetMouseButtonDown (int button)
		{
			return button == 0 && Player.clickAt != null;
		}
	}

	public static class Screen
	{
		public static int width { get { return 480; } }
		public static int height { get { return 800; } }
	}

	public static class Debug
	{
		public static void Log (object message)
		{
			Console.WriteLine (message);
		}

		public static void LogWarning (object message)
		{
			Log ("Warning: " + message);
		}

		public static void LogError (object message)
		{
			Log ("Error: " + message);
		}

		public static void LogFormat (string format, params object[] args)
		{
			Log (string.Format (format, args));
		}
	}

	// Kept in memory.
	public static class PlayerPrefs
	{
		internal static Dictionary<string, object> values = new Dictionary<string, object> ();

		public static bool HasKey (string key)
		{
			return values.ContainsKey (key);
		}

		public static void SetFloat (string key, float value)
		{
			values [key] = value;
		}

		public static void SetInt (string key, int value)
		{
			values [key] = value;
		}

		public static void SetString (string key, string value)
		{
			values [key] = value;
		}

		public static float GetFloat (string key, float defaultValue = 0)
		{
			return values.TryGetValue (key, out object value) && value is float found ? found : defaultValue;
		}

		public static int GetInt (string key, int defaultValue = 0)
		{
			return values.TryGetValue (key, out object value) && value is int found ? found : defaultValue;
		}

		public static string GetString (string key, string defaultValue = "")
		{
			return values.TryGetValue (key, out object value) && value is string found ? found : defaultValue;
		}
	}

	public static class Application
	{
		// The scene loads at the end of the frame.
		public static void LoadLevel (string name)
		{
			LoadLevel (Player.scenes.FindIndex (scene => scene.name == name));
		}

		public static void LoadLevel (int index)
		{
			Player.loading = index;
		}

		public static void Quit ()
		{
			Debug.Log ("quit");
			Player.quit = true;
		}

		public static void OpenURL (string url)
		{
			Debug.Log ("open URL " + url);
		}
	}

	public static class GUI
	{
		// Flips when the frame's click falls in its rect.
		public static bool Toggle (Rect position, bool value, string text, GUIStyle style)
		{
			if (Player.guiClick is Vector2 point && position.holds (point))
				value = !value;
			Player.toggles.Add ((position, value, text));
			return value;
		}
	}

	public static class Player
	{
		public static List<(string name, Action build)> scenes = new List<(string name, Action build)> ();
		public static string scene;
		public static bool quit;
		internal static List<GameObject> objects = new List<GameObject> ();
		internal static List<(Rect rect, bool on, string label)> toggles = new List<(Rect rect, bool on, string label)> ();
		internal static Vector2? clickAt, guiClick;
		internal static KeyCode keyDown;
		internal static int loading = -1;

		// A prefab: an asset in no scene, with no Awake, Start or Update, never found nor unloaded.
		public static GameObject prefab (string name)
		{
			GameObject asset = new GameObject (name) { asset = true };
			objects.Remove (asset);
			return asset;
		}

		// Boots from nothing: no objects, no stored prefs.
		public static void boot ()
		{
			foreach (GameObject left in objects.ToArray ())
				left.destroy ();
			PlayerPrefs.values.Clear ();
			quit = false;
			load (0);
		}

		static void load (int index)
		{
			loading = -1;
			foreach (GameObject left in objects.ToArray ())
				if (!kept (left))
					left.destroy ();
			scene = scenes [index].name;
			scenes [index].build ();
		}

		static bool kept (GameObject gameObject)
		{
			Transform parent = gameObject.transform.parent;
			return gameObject.kept || parent != null && kept (parent.gameObject);
		}

		public static void frame ()
		{
			startOwed ();
			if (clickAt is Vector2 point) {
				guiClick = toGui (point);
				BoxCollider2D hit = Object.FindObjectsOfType<BoxCollider2D> ().Where (c => c.holds (point))
					.OrderBy (c => c.transform.position.z).FirstOrDefault ();
				if (hit != null) {
					MonoBehaviour[] scripts = hit.gameObject.components.OfType<MonoBehaviour> ().ToArray ();
					send (scripts, "OnMouseDown");
					send (scripts, "OnMouseUp");
				}
				startOwed ();
			}
			send (Object.FindObjectsOfType<MonoBehaviour> (), "Update");
			toggles.Clear ();
			send (Object.FindObjectsOfType<MonoBehaviour> (), "OnGUI");
			clickAt = guiClick = null;
			keyDown = KeyCode.None;
			if (loading >= 0)
				load (loading);
		}

		// What a Start creates starts in the next pass.
		static void startOwed ()
		{
			foreach (MonoBehaviour behaviour in Object.FindObjectsOfType<MonoBehaviour> ().Where (b => !b.started).ToArray ()) {
				if (behaviour != null) {
					behaviour.started = true;
					call (behaviour, "Start");
				}
			}
		}

		static void send (MonoBehaviour[] behaviours, string method)
		{
			foreach (MonoBehaviour behaviour in behaviours)
				if (behaviour != null && behaviour.started && behaviour.enabled)
					call (behaviour, method);
		}

		// As in Unity, an exception in a script is logged and the frame goes on.
		internal static void call (MonoBehaviour behaviour, string method)
		{
			try {
				behaviour.GetType ().GetMethod (method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke (behaviour, null);
			} catch (TargetInvocationException e) {
				Debug.LogError (e.InnerException);
			}
		}

		public static void wait (float seconds)
		{
			for (int frames = (int)Math.Round (seconds * 60); frames > 0 && !quit; frames--)
				frame ();
		}

		// A tap at a world point.
		public static void click (float x, float y)
		{
			clickAt = new Vector2 (x, y);
			frame ();
		}

		public static void key (KeyCode code)
		{
			keyDown = code;
			frame ();
		}

		// A UI button's click: calls method on the object of that name.
		public static void press (string name, string method)
		{
			GameObject target = objects.Find (o => o.name == name);
			if (target != null)
				foreach (MonoBehaviour behaviour in target.components.OfType<MonoBehaviour> ().ToArray ())
					call (behaviour, method);
			frame ();
		}

		// The renderer's part: each object that shows something, top to bottom, and the toggles drawn.
		public static string screen ()
		{
			Camera camera = Camera.main;
			StringBuilder text = new StringBuilder ("== " + scene + (camera == null ? "" : ", camera at " + xy (camera.transform.position)) + "\n");
			foreach (GameObject shown in objects.OrderByDescending (o => o.transform.position.y)) {
				List<string> parts = new List<string> ();
				if (shown.GetComponent<TextMesh> () is TextMesh mesh)
					parts.Add ("\"" + mesh.text + "\"");
				if (shown.GetComponent<UI.Text> () is UI.Text label)
					parts.Add ("\"" + label.text + "\"");
				if (shown.GetComponent<SpriteRenderer> () is SpriteRenderer sprite)
					parts.Add (sprite.color.ToString ());
				if (shown.GetComponent<UI.Image> () is UI.Image image)
					parts.Add (image.enabled ? "image shown" : "image hidden");
				if (parts.Count > 0)
					text.AppendLine (shown.name + " at " + xy (shown.transform.position) + ": " + string.Join (", ", parts));
			}
			foreach (var toggle in toggles)
				text.AppendLine ("toggle [" + (toggle.on ? "x" : " ") + "] " + toggle.label + ", click at " +
					xy (toWorld (new Vector2 (toggle.rect.x + toggle.rect.width / 2, toggle.rect.y + toggle.rect.height / 2))));
			return text.ToString ();
		}

		static string xy (Vector3 point)
		{
			return FormattableString.Invariant ($"{point.x:0.##} {point.y:0.##}");
		}

		// IMGUI points are pixels from the top left of the screen.
		static Vector2 toGui (Vector2 world)
		{
			Vector3 bottomLeft = Camera.main.ViewportToWorldPoint (Vector2.zero), topRight = Camera.main.ViewportToWorldPoint (Vector2.one);
			return new Vector2 ((world.x - bottomLeft.x) / (topRight.x - bottomLeft.x) * Screen.width,
				(topRight.y - world.y) / (topRight.y - bottomLeft.y) * Screen.height);
		}

		static Vector2 toWorld (Vector2 gui)
		{
			Vector3 bottomLeft = Camera.main.ViewportToWorldPoint (Vector2.zero), topRight = Camera.main.ViewportToWorldPoint (Vector2.one);
			return new Vector2 (bottomLeft.x + gui.x / Screen.width * (topRight.x - bottomLeft.x),
				topRight.y - gui.y / Screen.height * (topRight.y - bottomLeft.y));
		}
	}
}
