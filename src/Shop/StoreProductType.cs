namespace Belsavel.Shop
{
	/// <summary>
	/// How the store sells a product: a consumable can be bought again and again.
	/// </summary>
	public enum StoreProductType
	{
		Consumable
	}
}
