/*
 * Plain data holder that carries one item's controller, owned quantity, stock limit, unlock state
 * and display flags to a collection view.
 */
using UnityEngine;

namespace Belsavel.Game
{
	public class GrocerElementCollectionItemViewData {

		public GrocerElementCollectionViewController controller;
		public int quantityOwned;
		public int maxStock;
		public bool showShelf;
		public bool alreadyUnlocked;
		public bool isUnlocked;
		public bool isEnabled;
		public bool shouldJiggle;
		public int itemId;
	}

}
