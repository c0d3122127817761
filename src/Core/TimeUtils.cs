using System;
using UnityEngine;

namespace Belsavel.Core
{
	/// <summary>
	/// Server time in whole seconds since 1970: the time the server last reported, advanced by the
	/// game's own clock since then.
	/// </summary>
	public static class TimeUtils
	{
		private static readonly long _startTime = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
		private static long _serverTime = _startTime;
		private static float _syncedAt;

		/// <summary>
		/// The device's own clock, whatever the server says.
		/// </summary>
		public static long UnixTime
		{
			get { return _startTime + (long)Time.realtimeSinceStartup; }
		}

		public static long Now
		{
			get { return _serverTime + (long)(Time.realtimeSinceStartup - _syncedAt); }
		}

		/// <summary>
		/// A span in its two largest units: "45s", "2m 30s", "1h 5m".
		/// </summary>
		public static string FormatShortTimeString(int seconds)
		{
			if (seconds < 60)
			{
				return seconds + "s";
			}
			if (seconds < 3600)
			{
				return seconds % 60 == 0 ? seconds / 60 + "m" : string.Format("{0}m {1}s", seconds / 60, seconds % 60);
			}
			var minutes = seconds / 60 % 60;
			return minutes == 0 ? seconds / 3600 + "h" : string.Format("{0}h {1}m", seconds / 3600, minutes);
		}

		public static void SyncServerTime(long serverTime)
		{
			_serverTime = serverTime;
			_syncedAt = Time.realtimeSinceStartup;
		}
	}
}
