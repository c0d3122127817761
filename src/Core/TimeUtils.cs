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

		public static void SyncServerTime(long serverTime)
		{
			_serverTime = serverTime;
			_syncedAt = Time.realtimeSinceStartup;
		}
	}
}
