/*
 * Exposes a LevelsLeaderboardMessage through a read-only property.
 */
namespace Belsavel.Levels
{
	public interface ILevelsLeaderboardMessage
	{
		LevelsLeaderboardMessage LeaderboardMessage { get; }
	}
}
