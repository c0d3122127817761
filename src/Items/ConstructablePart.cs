namespace Belsavel.Items
{
	/// <summary>
	/// A part that a recipe or a building needs, and how many of it.
	/// </summary>
	public class ConstructablePart
	{
		public ConstructablePart(int partId, int quantityNeeded)
		{
			PartId = partId;
			QuantityNeeded = quantityNeeded;
		}

		public int PartId { get; private set; }

		public int QuantityNeeded { get; private set; }
	}
}
