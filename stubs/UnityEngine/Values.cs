// Stand-ins for Unity's small value types and helpers: Color, Vector2, Bounds, Mathf.
namespace UnityEngine {

	public struct Color {
		public float r;
		public float g;
		public float b;
	}

	public struct Vector2 {
		public float x;
		public float y;
	}

	public struct Bounds {
	}

	public static class Mathf {
		/// <summary>
		/// t is clamped to 0..1, as in Unity.
		/// </summary>
		public static float Lerp(float a, float b, float t) {
			t = t < 0f ? 0f : (t > 1f ? 1f : t);
			return a + (b - a) * t;
		}
	}
}
