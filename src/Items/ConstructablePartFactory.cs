/*
 * Keeps one shared factory instance, which makes a ConstructablePart from a part id and the
 * quantity needed.
 */
namespace Belsavel.Items
{
	public class ConstructablePartFactory : IConstructablePartFactory
	{
		private static readonly ConstructablePartFactory _factory = new ConstructablePartFactory();

		public static IConstructablePartFactory GetFactory()
		{
			return _factory;
		}

		public ConstructablePart MakeConstructablePart(int partId, int quantity)
		{
			return new ConstructablePart(partId, quantity);
		}
	}
}
