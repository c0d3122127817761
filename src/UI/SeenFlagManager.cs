using System.Collections.Generic;

namespace Belsavel.UI
{
	public enum SeenFlagType
	{
		Item
	}

	/// <summary>
	/// What the player has seen in this run, such as the shop's items, so that the rest shows as new.
	/// </summary>
	public static class SeenFlagManager
	{
		private static readonly HashSet<(string, SeenFlagType)> _seen = new HashSet<(string, SeenFlagType)>();

		public static void MarkSeen(string id, SeenFlagType type)
		{
			_seen.Add((id, type));
		}

		public static bool IsSeen(string id, SeenFlagType type)
		{
			return _seen.Contains((id, type));
		}
	}
}
