namespace Belsavel.Tutorials
{
	/// <summary>
	/// The item and the quantity that an action asks for; none without craft info.
	/// </summary>
	public class TutorialActionCraftInfo
	{
		public int ItemId { get; private set; }
		public int Quantity { get; private set; }

		public TutorialActionCraftInfo(TutorialActionMessage message)
		{
			if (message.craftInfo != null)
			{
				ItemId = message.craftInfo.itemId;
				Quantity = message.craftInfo.quantity;
			}
		}
	}
}
