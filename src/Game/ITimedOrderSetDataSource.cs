/*
 * Actions of a timed order set view, plus presenting its item collection view.
 */
namespace Belsavel.Game
{
	public interface ITimedOrderSetDataSource {
		void ClosePressed();
		void ShowPrizes();
		void BuyAll();
		void SendOrders();
		void Upgrade();
		void PresentItemCollectionView(TimedOrderSetItemCollectionView data);
	}
}
