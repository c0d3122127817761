// Stand-ins for Unity's small value types and helpers: Color, Vector2, Bounds, Mathf, Random.
namespace UnityEngine {

	public struct Color {
		public float r;
		public float g;
		public float b;
	}

	public struct Vector2 {
		public float x;
		public float y;

		public Vector2(float x, float y) {
			this.x = x;
			this.y = y;
		}
	}

	public struct Bounds {
	}

	/// <summary>
	/// A rectangle by its corner and size.
	/// </summary>
	public struct Rect {
		public Rect(float x, float y, float width, float height) {
			position = new Vector2(x, y);
			this.width = width;
			this.height = height;
		}

		public Vector2 position { get; set; }
		public float width { get; set; }
		public float height { get; set; }
	}

	public static class Mathf {
		public const float PI = (float)System.Math.PI;

		public static float Max(float a, float b) {
			return a > b ? a : b;
		}

		public static float Floor(float value) {
			return (float)System.Math.Floor(value);
		}

		public static float Sin(float radians) {
			return (float)System.Math.Sin(radians);
		}

		public static int Abs(int value) {
			return System.Math.Abs(value);
		}

		public static float Clamp(float value, float min, float max) {
			return value < min ? min : (value > max ? max : value);
		}

		public static float Round(float value) {
			return (float)System.Math.Round(value, System.MidpointRounding.ToEven);
		}

		public static int RoundToInt(float value) {
			return (int)System.Math.Round(value, System.MidpointRounding.ToEven);
		}

		/// <summary>
		/// t is clamped to 0..1, as in Unity.
		/// </summary>
		public static float Lerp(float a, float b, float t) {
			t = t < 0f ? 0f : (t > 1f ? 1f : t);
			return a + (b - a) * t;
		}
	}

	/// <summary>
	/// One shared generator, as in Unity: setting the seed makes the following draws repeat.
	/// </summary>
	public static class Random {
		static System.Random _generator = new System.Random();

		public static int seed {
			set { _generator = new System.Random(value); }
		}

		/// <summary>
		/// The generator as it stands, to put back after draws from a seed.
		/// </summary>
		public struct State {
			internal System.Random generator;
		}

		public static State state {
			get { return new State { generator = _generator }; }
			set { _generator = value.generator; }
		}

		/// <summary>
		/// A float from 0 to 1, both included.
		/// </summary>
		public static float value {
			get { return Range(0f, 1f); }
		}

		/// <summary>
		/// An int from min up to max, max left out.
		/// </summary>
		public static int Range(int min, int max) {
			return _generator.Next(min, max);
		}

		/// <summary>
		/// A float from min to max, both included.
		/// </summary>
		public static float Range(float min, float max) {
			return min + (float)(_generator.Next(0, int.MaxValue) / (double)(int.MaxValue - 1)) * (max - min);
		}
	}
}
