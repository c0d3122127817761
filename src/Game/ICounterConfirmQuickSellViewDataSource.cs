/*
 * Item thumbnail, name, reward value, count, social cost and favor cost for a quick-sell
 * confirmation.
 */
namespace Belsavel.Game
{
	public interface ICounterConfirmQuickSellViewDataSource
	{
		string ItemThumbnail { get; }
		
		string ItemName { get; }
		
		int ItemRewardValue { get; }
		
		int ItemCount { get; }
		
		int ItemSocialCost { get; }
		
		int ItemFavorCost { get; }
	}
}
