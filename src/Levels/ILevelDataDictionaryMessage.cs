/*
 * Exposes a LevelDataDictionaryMessage through a read-only property.
 */
namespace Belsavel.Levels
{
	public interface ILevelDataDictionaryMessage
	{
		LevelDataDictionaryMessage LevelDataDictionary { get; }
	}
}
