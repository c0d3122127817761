// Stand-in for Unity's PlayerPrefs: what the game keeps on the device, here for the run of the process.
using System.Collections.Generic;

namespace UnityEngine {

	public static class PlayerPrefs {
		static readonly Dictionary<string, int> _ints = new Dictionary<string, int>();

		public static int GetInt(string key, int defaultValue) {
			return _ints.TryGetValue(key, out var value) ? value : defaultValue;
		}

		public static void SetInt(string key, int value) {
			_ints[key] = value;
		}

		/// <summary>
		/// A fresh device.
		/// </summary>
		public static void DeleteAll() {
			_ints.Clear();
		}
	}
}
