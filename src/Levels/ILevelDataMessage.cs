/*
 * Exposes a LevelDataMessage through a read-only property.
 */
namespace Belsavel.Levels
{
	public interface ILevelDataMessage
	{
		LevelDataMessage LevelData { get; }
	}
}
