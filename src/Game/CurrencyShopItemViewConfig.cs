namespace Belsavel.Game
{
	/// <summary>
	/// Data for one package entry in the shop list.
	/// </summary>
	public class CurrencyShopItemViewConfig
	{
		/// <summary>
		/// Item index.
		/// </summary>
		public int index;

		/// <summary>
		/// Amount of currency.
		/// </summary>
		public int amount;

		/// <summary>
		/// Amount of bonus.
		/// </summary>
		public int bonusAmount;

		/// <summary>
		/// Package name.
		/// </summary>
		public string packageName;

		/// <summary>
		/// Cost.
		/// </summary>
		public string cost;

		/// <summary>
		/// Path to item's image.
		/// </summary>
		public string imagePath;

		/// <summary>
		/// Determines if item is best value.
		/// </summary>
		public bool isBestValue;

		/// <summary>
		/// Determines if item is most popular.
		/// </summary>
		public bool isMostPopular;

		/// <summary>
		/// View controller.
		/// </summary>
		public CurrencyShopItemViewController controller;
	}
}
