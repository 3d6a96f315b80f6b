// Stand-in for the Unity engine, which is not rebuilt: the objects, components and transforms that
// the game's scripts call, with the work behind them. Player.cs runs the frames.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		string objectName;
		internal bool destroyed;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		// A destroyed Object compares equal to null, as in Unity.
		public static bool operator == (Object a, Object b)
		{
			bool aNull = (object)a == null || a.destroyed, bNull = (object)b == null || b.destroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals (a, b);
		}

		public static bool operator != (Object a, Object b)
		{
			return !(a == b);
		}

		// Clones the whole object, its children and their components, then wakes the copies.
		public static T Instantiate<T> (T original) where T : Object
		{
			GameObject source = original is Component part ? part.gameObject : original as GameObject;
			var copies = new Dictionary<Object, Object> ();
			source.clone (null, copies).name = source.name + "(Clone)";
			foreach (MonoBehaviour copy in copies.Values.OfType<MonoBehaviour> ().ToArray ())
				Player.call (copy, "Awake");
			return (T)copies [original];
		}

		/// <summary>
		/// Destruction happens at once here, removing the object from the scene immediately; in
		/// Unity, Destroy waits until after the current Update loop.
		/// </summary>
		public static void Destroy (Object target)
		{
			if (target is GameObject gameObject) {
				gameObject.destroy ();
			} else {
				target.destroyed = true;
				(target as Component)?.gameObject.components.Remove (target as Component);
			}
		}

		public static void DontDestroyOnLoad (Object target)
		{
			((target as Component)?.gameObject ?? (GameObject)target).kept = true;
		}

		public static T FindObjectOfType<T> () where T : Object
		{
			return FindObjectsOfType<T> ().FirstOrDefault ();
		}

		public static T[] FindObjectsOfType<T> () where T : Object
		{
			return Player.objects.SelectMany (o => o.components).OfType<T> ().ToArray ();
		}
	}

	public sealed class GameObject : Object
	{
		internal List<Component> components = new List<Component> ();
		// asset: a prefab, in no scene. kept: survives scene loads.
		internal bool asset, kept;

		public Transform transform { get; private set; }

		public GameObject (string name)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			Player.objects.Add (this);
		}

		public T AddComponent<T> () where T : Component
		{
			T part = System.Activator.CreateInstance<T> ();
			part.gameObject = this;
			components.Add (part);
			if (!asset && part is MonoBehaviour behaviour)
				Player.call (behaviour, "Awake");
			return part;
		}

		public T GetComponent<T> ()
		{
			return components.OfType<T> ().FirstOrDefault ();
		}

		internal GameObject clone (Transform parent, Dictionary<Object, Object> copies)
		{
			GameObject copy = new GameObject (name);
			copy.transform.SetParent (parent);
			copy.transform.localPosition = transform.localPosition;
			copy.transform.localScale = transform.localScale;
			copies [this] = copy;
			copies [transform] = copy.transform;
			foreach (Component part in components) {
				Component partCopy = part.copy ();
				partCopy.gameObject = copy;
				if (partCopy is MonoBehaviour behaviour)
					behaviour.started = false;
				copy.components.Add (partCopy);
				copies [part] = partCopy;
			}
			foreach (Transform child in transform.children)
				child.gameObject.clone (copy.transform, copies);
			return copy;
		}

		internal void destroy ()
		{
			foreach (Transform child in transform.children.ToArray ())
				child.gameObject.destroy ();
			transform.SetParent (null);
			destroyed = transform.destroyed = true;
			foreach (Component part in components)
				part.destroyed = true;
			Player.objects.Remove (this);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform { get { return gameObject.transform; } }

		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public T GetComponent<T> ()
		{
			return gameObject.GetComponent<T> ();
		}

		internal Component copy ()
		{
			return (Component)MemberwiseClone ();
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		public static void print (object message)
		{
			Debug.Log (message);
		}
	}

	public class Transform : Component
	{
		internal Vector3 localPosition;
		internal List<Transform> children = new List<Transform> ();
		Transform parentTransform;
		public Vector3 localScale = Vector3.one;

		// In world space, through the parent.
		public Vector3 position {
			// The world position here is only the parent's position plus localPosition; Unity also
			// applies the parent's rotation and scale.
			get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
			set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
		}

		public Transform parent { get { return parentTransform; } set { SetParent (value); } }

		// Keeps the world position, as Unity does by default.
		public void SetParent (Transform value)
		{
			Vector3 world = position;
			parentTransform?.children.Remove (this);
			parentTransform = value;
			value?.children.Add (this);
			position = world;
		}

		public Transform FindChild (string childName)
		{
			return children.FirstOrDefault (child => child.name == childName);
		}
	}

	// An orthographic camera of size 5.
	public class Camera : Behaviour
	{
		public float aspect = 0.6f;

		/// <summary>
		/// This returns the first Camera found, with no tag check; Unity returns the first enabled
		/// camera tagged MainCamera.
		/// </summary>
		public static Camera main { get { return FindObjectOfType<Camera> (); } }

		public Vector3 ViewportToWorldPoint (Vector3 point)
		{
			Vector3 at = transform.position;
			return new Vector3 (at.x + (point.x - 0.5f) * 10 * aspect, at.y + (point.y - 0.5f) * 10, at.z + point.z);
		}
	}

	public class TextMesh : Component
	{
		public string text;
		public int fontSize;
	}

	public class SpriteRenderer : Component
	{
		public Color color = Color.white;
	}

	public class Animator : Behaviour
	{
	}

	public class BoxCollider2D : Behaviour
	{
		public Vector2 size = Vector2.one;

		/// <summary>
		/// There is no offset here, unlike Unity's BoxCollider2D; the box is always centred on the
		/// object.
		/// </summary>
		internal bool holds (Vector2 point)
		{
			Vector3 at = transform.position;
			return System.Math.Abs (point.x - at.x) * 2 <= size.x * transform.localScale.x &&
				System.Math.Abs (point.y - at.y) * 2 <= size.y * transform.localScale.y;
		}
	}

	public class TextAsset : Object
	{
		public TextAsset (string text)
		{
			this.text = text;
		}

		public string text { get; private set; }
	}

	public class AudioClip : Object
	{
	}

	public class GUISkin : Object
	{
		public GUIStyle[] customStyles;
	}

	public class GUIStyle
	{
		public int fontSize;
		public RectOffset padding = new RectOffset ();
	}

	public class RectOffset
	{
		public int left;
	}

	public class SerializeField : System.Attribute
	{
	}

	public class AndroidJavaObject
	{
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
	}
}

namespace UnityEngine.UI
{
	public class Text : MonoBehaviour
	{
		public string text;
	}

	public class Image : MonoBehaviour
	{
	}
}
