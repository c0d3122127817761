// Stand-in for UnityEngine.Time: a simulated clock that each frame of the player loop advances by a fixed step.
namespace UnityEngine {

	public static class Time {
		internal const float kFrameStep = 1f / 30f;

		static double _time;

		public static float time {
			get { return (float)_time; }
		}

		public static float deltaTime {
			get { return kFrameStep; }
		}

		/// <summary>
		/// Simulated too, so the game's clocks advance with the frames.
		/// </summary>
		public static float realtimeSinceStartup {
			get { return (float)_time; }
		}

		internal static int frameCount { get; private set; }

		internal static void Advance() {
			frameCount++;
			_time += kFrameStep;
		}

		internal static void Reset() {
			frameCount = 0;
			_time = 0;
		}
	}
}
