using System.Collections.Generic;

namespace Belsavel.Market
{
	/// <summary>
	/// The shop's categories in order, and where an item stands among them.
	/// </summary>
	public class BaseCategorySlotList<TSlot, TSelf> : Singleton<TSelf>
		where TSlot : ICategorySlotMessage
		where TSelf : BaseCategorySlotList<TSlot, TSelf>
	{
		/// <summary>
		/// Empty until the categories have come.
		/// </summary>
		protected virtual List<TSlot> Slots
		{
			get { return new List<TSlot>(); }
		}

		/// <summary>
		/// The first category that holds the item, or -1.
		/// </summary>
		public int GetCategorySlotIndexForItemId(int itemId)
		{
			return Slots.FindIndex(slot => slot.ItemIds.Contains(itemId));
		}

		/// <summary>
		/// Where the item stands in the category, or -1.
		/// </summary>
		public int GetItemIndex(int categorySlotIndex, int itemId)
		{
			return categorySlotIndex >= 0 && categorySlotIndex < Slots.Count ? Slots[categorySlotIndex].ItemIds.IndexOf(itemId) : -1;
		}
	}
}
