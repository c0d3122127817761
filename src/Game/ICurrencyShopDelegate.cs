/*
 * Notified of a purchase press with the shop item and its index.
 */
namespace Belsavel.Game
{
	public interface ICurrencyShopDelegate
	{
		void OnPurchasePressed(Belsavel.CurrencyShop.ICurrencyShopItem item, int index);
	}
}
