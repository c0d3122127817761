/*
 * Exposes a LevelsLeaderboardLevelMessage through a read-only property.
 */
namespace Belsavel.Levels
{
	public interface ILevelsLeaderboardLevelMessage
	{
		LevelsLeaderboardLevelMessage LevelMessage { get; }
	}
}
