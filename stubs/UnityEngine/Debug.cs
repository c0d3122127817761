// Stand-in for UnityEngine.Debug: the log goes to the console, or where the player points it.
using System;

namespace UnityEngine {

	public static class Debug {
		internal static System.IO.TextWriter Output = Console.Out;

		public static void Log(object message) {
			Output.WriteLine(message);
		}

		public static void LogWarning(object message) {
			Output.WriteLine("Warning: " + message);
		}

		public static void LogException(Exception exception) {
			Console.Error.WriteLine("Exception: " + exception);
		}
	}
}
