using System.Collections.Generic;

namespace Belsavel.Market
{
	/// <summary>
	/// One category of the shop: its name, its icon and its items in order.
	/// </summary>
	public interface ICategorySlotMessage
	{
		string Name { get; }

		string Icon { get; }

		List<int> ItemIds { get; }
	}
}
