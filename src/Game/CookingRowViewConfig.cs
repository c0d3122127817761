/*
 * Pairs a craft message with the collection controller for one cooking row.
 */
namespace Belsavel.Game
{
	public class CookingRowViewConfig
	{
		public CookingCollectionViewController controller;
		public AppCraftMessage craftMessage;
		public CookingRowViewConfig ()
		{
		}
	}
}
