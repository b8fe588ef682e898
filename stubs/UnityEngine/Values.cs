// Stand-in for the Unity engine (not Unity): vectors, rotations, rects, maths and random numbers.
namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero { get { return new Vector3(); } }

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
	}

	/// <summary>
	/// Keeps only Euler angles, unlike Unity's quaternion with its four components x, y, z and w.
	/// Identity here is zero angles.
	/// </summary>
	public struct Quaternion
	{
		public Vector3 eulerAngles;
		public static Quaternion identity { get { return new Quaternion(); } }

		public static Quaternion Euler(float x, float y, float z) { return new Quaternion { eulerAngles = new Vector3(x, y, z) }; }
	}

	public struct Rect
	{
		public float x, y, width, height;
		public float xMin { get { return x; } }
		public float xMax { get { return x + width; } }
		public float yMin { get { return y; } }
		public float yMax { get { return y + height; } }

		public Rect(float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}

		public Rect(Rect source) : this(source.x, source.y, source.width, source.height) { }
	}

	public static class Mathf
	{
		public static float Log(float f, float p) { return (float)System.Math.Log(f, p); }

		public static float Abs(float f) { return System.Math.Abs(f); }
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random();

		// max is left out; min is the answer when max <= min.
		public static int Range(int min, int max) { return max <= min ? min : random.Next(min, max); }

		/// <summary>
		/// Never returns max, unlike Unity's float Range, which can return it.
		/// </summary>
		public static float Range(float min, float max) { return min + (float)random.NextDouble() * (max - min); }
	}
}
