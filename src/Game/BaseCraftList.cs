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
