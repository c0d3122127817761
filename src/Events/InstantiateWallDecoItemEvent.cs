using System;
using Belsavel.CellBoard;

namespace Belsavel.Events
{
	/// <summary>
	/// A wall decoration picked in the shop is to be made on a wall; the callback gets it.
	/// </summary>
	public class InstantiateWallDecoItemEvent : IEvent
	{
		public InstantiateWallDecoItemEvent(int itemId, Action<WallDecoBlock> callback)
		{
			ItemId = itemId;
			Callback = callback;
		}

		public int ItemId { get; private set; }

		public Action<WallDecoBlock> Callback { get; private set; }

		public string GetEventIdentifier()
		{
			return "InstantiateWallDecoItemEvent";
		}
	}
}
