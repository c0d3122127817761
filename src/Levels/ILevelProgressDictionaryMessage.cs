/*
 * Exposes a LevelProgressDictionaryMessage through a read-only property.
 */
namespace Belsavel.Levels
{
	public interface ILevelProgressDictionaryMessage
	{
		LevelProgressDictionaryMessage LevelProgressDictionary { get; }
	}
}
