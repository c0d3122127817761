/*
 * Exposes a LevelProgressMessage through a read-only property.
 */
namespace Belsavel.Levels
{
	public interface ILevelProgressMessage
	{
		LevelProgressMessage LevelProgress { get; }
	}
}
