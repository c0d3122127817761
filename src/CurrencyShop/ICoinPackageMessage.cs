/*
 * Exposes the base CoinPackageMessage through the read-only BaseCoinPackage property.
 */
namespace Belsavel.CurrencyShop
{
    public interface ICoinPackageMessage
    {
        CoinPackageMessage BaseCoinPackage { get; }
    }
}
