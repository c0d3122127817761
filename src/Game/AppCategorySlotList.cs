using System.Collections.Generic;
using System.Linq;
using Belsavel.Core;
using Belsavel.Core.GameContext;
using Belsavel.Market;

namespace Belsavel.Game
{
	/// <summary>
	/// The shop's categories, from the game context; the first is the featured one. A category shows
	/// the items the store rule lets it show: the unlocked ones, and those the player owns.
	/// </summary>
	public class AppCategorySlotList : BaseCategorySlotList<AppCategorySlotMessage, AppCategorySlotList>, IGameContextModel
	{
		private const string kPropertyName = "AppCategorySlotList";

		private AppCategorySlotListMessage _data;

		protected override List<AppCategorySlotMessage> Slots
		{
			get { return _data == null ? new List<AppCategorySlotMessage>() : _data.slots; }
		}

		public List<AppCategorySlotMessage> AppCategorySlots
		{
			get { return Slots; }
		}

		public void InitGameContextModel(GameContextController gcController)
		{
			gcController.RegisterModel(kPropertyName, false, bytes => {
				_data = new AppCategorySlotListMessage();
				_data.Deserialize(bytes);
				return _data;
			});
		}

		public List<AppItemMessage> GetShopItemsForCategorySlot(int categorySlotIndex)
		{
			return categorySlotIndex < Slots.Count ? Slots[categorySlotIndex].ItemIds.Select(AppItemList.Instance.LoadById).Where(item => item != null).ToList() : new List<AppItemMessage>();
		}

		/// <summary>
		/// The items the store shows, in the category's order, those the player can buy first.
		/// </summary>
		public List<AppItemMessage> GetSortedShopItemsForCategorySlot(int categorySlotIndex)
		{
			return GetShopItemsForCategorySlot(categorySlotIndex).Where(item => item.IsVisibleInStore()).OrderBy(item => item.IsUnlocked ? 0 : 1).ToList();
		}
	}
}
