using System;
using System.Linq;
using Belsavel.Core;
using Belsavel.Core.Protobuf;

namespace Belsavel.Game
{
	[Serializable]
	[ProtoContractTemplate]
	public class UserGrocerDictionaryMessage : ProtobufDictionary<int, UserGrocerMessage>
	{
	}

	/// <summary>
	/// The user's grocer shelves, by the grocer's item id, from the game context.
	/// </summary>
	public class UserGrocerItemDictionary : GameContextModel<UserGrocerDictionaryMessage, UserGrocerItemDictionary>
	{
		public UserGrocerItemDictionary()
		{
			propertyName = "UserGrocerItems";
		}

		public bool ContainsKey(int grocerItemId)
		{
			return Data != null && Data.data.ContainsKey(grocerItemId);
		}

		/// <summary>
		/// Null where the grocer's shelf has no such ingredient.
		/// </summary>
		public UserGrocerItemMessage this[int grocerItemId, int itemId]
		{
			get { return ContainsKey(grocerItemId) ? Data.data[grocerItemId].items.FirstOrDefault(item => item.itemId == itemId) : null; }
		}

		/// <summary>
		/// An upgraded grocer keeps its shelf under its new item id.
		/// </summary>
		public void MoveShelf(int fromGrocerItemId, int toGrocerItemId)
		{
			Data.data[toGrocerItemId] = Data.data[fromGrocerItemId];
			Data.data.Remove(fromGrocerItemId);
		}
	}
}
