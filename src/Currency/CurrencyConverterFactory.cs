/*
 * Hands out one shared AppCurrencyConverter, created once, to every caller.
 */
namespace Belsavel.Currency
{
	public static class CurrencyConverterFactory
	{
		private static readonly ICurrencyConverter _converter = new AppCurrencyConverter();

		public static ICurrencyConverter GetFactory()
		{
			return _converter;
		}
	}
}
