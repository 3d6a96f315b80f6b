// Stand-in for the Unity engine's value types and maths, as the game's scripts call them.
namespace UnityEngine
{
	public record struct Vector2 (float x, float y)
	{
		public static Vector2 zero { get { return new Vector2 (0, 0); } }
		public static Vector2 one { get { return new Vector2 (1, 1); } }

		public static implicit operator Vector3 (Vector2 value)
		{
			return new Vector3 (value.x, value.y);
		}

		public static implicit operator Vector2 (Vector3 value)
		{
			return new Vector2 (value.x, value.y);
		}
	}

	public record struct Vector3 (float x, float y, float z = 0)
	{
		public static Vector3 one { get { return new Vector3 (1, 1, 1); } }
		public static Vector3 up { get { return new Vector3 (0, 1); } }

		public static Vector3 operator + (Vector3 a, Vector3 b)
		{
			return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator - (Vector3 a, Vector3 b)
		{
			return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z);
		}

		public static Vector3 operator * (Vector3 a, float k)
		{
			return new Vector3 (a.x * k, a.y * k, a.z * k);
		}
	}

	public record struct Color (float r, float g, float b, float a = 1)
	{
		public static Color white { get { return new Color (1, 1, 1); } }
		public static Color black { get { return new Color (0, 0, 0); } }
		public static Color grey { get { return new Color (0.5f, 0.5f, 0.5f); } }
		public static Color red { get { return new Color (1, 0, 0); } }
		public static Color green { get { return new Color (0, 1, 0); } }

		/// <summary>
		/// Five colours print by name; Unity's Color.ToString always prints RGBA values.
		/// </summary>
		public override string ToString ()
		{
			return this == white ? "white" : this == black ? "black" : this == grey ? "grey" :
				this == red ? "red" : this == green ? "green" : System.FormattableString.Invariant ($"RGBA({r}, {g}, {b}, {a})");
		}
	}

	public record struct Rect (float x, float y, float width, float height)
	{
		internal bool holds (Vector2 point)
		{
			return point.x >= x && point.x <= x + width && point.y >= y && point.y <= y + height;
		}
	}

	public static class Mathf
	{
		public static float Floor (float value)
		{
			return (float)System.Math.Floor (value);
		}

		public static int FloorToInt (float value)
		{
			return (int)System.Math.Floor (value);
		}

		public static int RoundToInt (float value)
		{
			return (int)System.Math.Round (value);
		}
	}

	public static class Random
	{
		static System.Random random = new System.Random ();

		/// <summary>
		/// NextDouble never returns 1, whereas Unity's Random.value includes both 0 and 1.
		/// </summary>
		public static float value { get { return (float)random.NextDouble (); } }

		// The int form leaves out its maximum.
		public static int Range (int min, int max)
		{
			return random.Next (min, max);
		}
	}
}
