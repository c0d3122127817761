/*
 * Reports the currency type and integer cost needed to buy this.
 */
namespace Belsavel.Currency
{
    public interface ICurrencyPurchasable
    {
        CurrencyManager.CurrencyType GetCurrencyType();
        int GetCurrencyCost();
    }
}
