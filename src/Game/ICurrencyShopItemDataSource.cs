/*
 * Gives the integer bonus amount for the item at an index.
 */
namespace Belsavel.Game
{
	public interface ICurrencyShopItemDataSource
	{
		int BonusAmount(int itemIndex);
	}
}
