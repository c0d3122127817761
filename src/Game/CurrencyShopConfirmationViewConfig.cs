namespace Belsavel.Game
{
	/// <summary>
	/// Data for the purchase confirmation view; isFavor selects gems over coins.
	/// </summary>
	public class CurrencyShopConfirmationViewConfig
	{
		/// <summary>
		/// Path to item image.
		/// </summary>
		public string itemImagePath;

		/// <summary>
		/// The amount of item.
		/// </summary>
		public int itemAmount;

		/// <summary>
		/// Determines if is a favor.
		/// </summary>
		public bool isFavor;
	}
}
