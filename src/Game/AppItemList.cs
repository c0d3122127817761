using System;
using System.Collections.Generic;
using System.Linq;
using Belsavel.Core;
using Belsavel.Core.Protobuf;

namespace Belsavel.Game
{
	[Serializable]
	[ProtoContractTemplate]
	public class AppItemDictionaryMessage : ProtobufDictionary<int, AppItemMessage>
	{
	}

	/// <summary>
	/// The game's items, by item id, from the game context.
	/// </summary>
	public class AppItemList : GameContextModel<AppItemDictionaryMessage, AppItemList>
	{
		/// <summary>
		/// Null for an id that the content lacks.
		/// </summary>
		public AppItemMessage LoadById(int itemId)
		{
			AppItemMessage item = null;
			if (Data != null)
			{
				Data.data.TryGetValue(itemId, out item);
			}
			return item;
		}

		public AppItemMessage this[int itemId]
		{
			get { return LoadById(itemId); }
		}

		/// <summary>
		/// The appliances of the type that stand on the board.
		/// </summary>
		public AppItemMessage[] GetApplianceItemsOfType(int applianceType)
		{
			return Data.data.Values.Where(item => item.ApplianceItem != null && (int)item.ApplianceItem.ApplianceType == applianceType && item.CellBoardItem != null && !string.IsNullOrEmpty(item.CellBoardItem.cellPrefab)).OrderBy(item => item.ItemId).ToArray();
		}

		/// <summary>
		/// The ingredients that a grocer of the type sells.
		/// </summary>
		public IEnumerable<AppItemMessage> GetIngredientsForGrocer(int grocerType)
		{
			return Data.data.Values.Where(item => item.IsIngredient && item.GrocerItem != null && item.GrocerItem.grocerType == grocerType);
		}

		public bool ContainsKey(int itemId)
		{
			return LoadById(itemId) != null;
		}
	}
}
