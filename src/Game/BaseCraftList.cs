using System.Collections.Generic;
using Belsavel.Core;
using Belsavel.Core.Protobuf;
using Belsavel.Crafting;

namespace Belsavel.Game
{
	/// <summary>
	/// The crafts of the game context, by craft id.
	/// </summary>
	public class BaseCraftList<TCraftMessage, TSelf> : GameContextModel<ProtobufDictionary<int, TCraftMessage>, TSelf>
		where TCraftMessage : ProtobufMessage, ICraftMessage
		where TSelf : BaseCraftList<TCraftMessage, TSelf>
	{
		public TCraftMessage LoadById(int craftId)
		{
			TCraftMessage craft = null;
			if (Data != null)
			{
				Data.data.TryGetValue(craftId, out craft);
			}
			return craft;
		}

		public TCraftMessage this[int craftId]
		{
			get { return LoadById(craftId); }
		}

		public bool ContainsKey(int craftId)
		{
			return LoadById(craftId) != null;
		}

		/// <summary>
		/// Every craft, in craft id order.
		/// </summary>
		public List<TCraftMessage> GetCrafts()
		{
			var crafts = new List<TCraftMessage>();
			if (Data != null)
			{
				crafts.AddRange(Data.data.Values);
				crafts.Sort((a, b) => a.BaseCraft.craftId.CompareTo(b.BaseCraft.craftId));
			}
			return crafts;
		}

		/// <summary>
		/// A new list, in craft id order, of the crafts that make the item.
		/// </summary>
		public List<TCraftMessage> GetCraftsWithResult(int itemId)
		{
			var crafts = new List<TCraftMessage>();
			if (Data != null)
			{
				foreach (var craft in Data.data.Values)
				{
					if (craft.BaseCraft.product.itemId == itemId)
					{
						crafts.Add(craft);
					}
				}
				crafts.Sort((a, b) => a.BaseCraft.craftId.CompareTo(b.BaseCraft.craftId));
			}
			return crafts;
		}
	}
}
