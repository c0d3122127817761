/*
 * Holds one shared GrocerInventoryModel, created in Awake, and hands it to callers for lookups and
 * reordering. It refreshes the model when a game-context update reports "UserGrocerItems" or
 * "Board"; it subscribes to those updates in Awake and unsubscribes in OnDestroy.
 */
namespace Belsavel.Game
{
	using System.Collections.Generic;
	using UnityEngine;
	using Belsavel.Core;
	using Belsavel.Core.GameContext;

	public class GrocerInventoryManager : Singleton<GrocerInventoryManager>
	{
		private GrocerInventoryModel _sharedGrocerModel;

		public GrocerInventoryManager ()
		{
		}

		/// <summary>
		/// Returns null until Awake has created the model.
		/// </summary>
		public GrocerInventoryModel SharedGrocerModel 
		{
			get { 
				return _sharedGrocerModel;
			}
		}

		public GrocerElementInventoryModel GetGrocerElementModel(int grocerItemId) {
			// The item id is first mapped to an order index, and the model is then looked up by
			// that index.
			int grocerOrderIndex = GrocerOrderRegistry.IndexOfGrocerOrder(grocerItemId);
			return SharedGrocerModel.LoadGrocerModel(grocerOrderIndex);
		}

		public GrocerInventoryModel ReorderSharedGrocerModel(int ingredientId) {
			// The model is reordered in place and the same instance is returned, so earlier
			// holders see the new order.
			SharedGrocerModel.ReorderByIngredient(ingredientId);
			return SharedGrocerModel;
		}

		public GrocerInventoryModel ReorderSharedGrocerModel(ulong cellId, int itemId) {
			SharedGrocerModel.ReorderByCellAndItemId(cellId, itemId);
			return SharedGrocerModel;
		}

		#region Unity Methods

		void Awake() {
			GameContextController.OnGameContextUpdated += HandleOnGameContextUpdated;
			_sharedGrocerModel = new GrocerInventoryModel();
		}

		protected override void OnDestroy(){
			GameContextController.OnGameContextUpdated -= HandleOnGameContextUpdated;
			base.OnDestroy ();
		}

		#endregion

		#region Event Handler

		private void HandleOnGameContextUpdated(Dictionary<string, object> updatedKeys) {
			// Updates that touch neither key leave the model unchanged.
			if (!updatedKeys.ContainsKey("UserGrocerItems") 
				&& !updatedKeys.ContainsKey("Board")) {
				return;
			}

			_sharedGrocerModel.RefreshModel ();
		}

		#endregion
	}
}
