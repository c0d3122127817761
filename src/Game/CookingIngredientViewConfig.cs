/*
 * Holds the quantities, image name and controller for setting up one ingredient view.
 */
namespace Belsavel.Game
{
	public class CookingIngredientViewConfig
	{
		public int quantityNeeded;		
		public int quantityOwned;
		
		public string imageName;
		public CookingIngredientViewController controller;
		
		public CookingIngredientViewConfig ()
		{
		}
	}
}
