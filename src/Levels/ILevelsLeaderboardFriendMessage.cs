/*
 * Exposes a LevelsLeaderboardFriendMessage through a read-only property.
 */
namespace Belsavel.Levels
{
	public interface ILevelsLeaderboardFriendMessage
	{
		LevelsLeaderboardFriendMessage FriendMessage { get; }
	}
}
