/*
 * Thumbnail, name and count of an item for a discard confirmation view.
 */
namespace Belsavel.Game
{
	public interface ICounterConfirmDiscardViewDataSource
	{
		string ItemThumbnail { get; }
		
		string ItemName { get; }
		
		int ItemCount { get; }
	}
}
