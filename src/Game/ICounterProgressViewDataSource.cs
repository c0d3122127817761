/*
 * Item details and fertilize and quick-serve costs for a counter progress view, plus its sell,
 * quickserve and discard tap handlers.
 */
namespace Belsavel.Game
{
	public interface ICounterProgressViewDataSource
	{
		string ItemThumbnail { get; }
		
		string ItemName { get; }
		
		int ItemCount { get; }
		
		int FertilizeCost { get; }
		
		int QuickServeCost { get; }

		void OnSellTapped();

		void OnQuickserveTapped();

		void OnDiscardTapped();
	}
}
