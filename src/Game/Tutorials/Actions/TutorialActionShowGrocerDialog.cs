/*
 * Tutorial step that opens the grocer dialog so the player can buy only the ingredient the step
 * asks for. The step acts as the view's data source. Storage queries go to the shared grocer
 * model, and the step reports exactly one shop, at index 0. LoadGrocerModel builds a tutorial
 * inventory model once, with only unlocked ingredients and only the target item selectable. That
 * model counts purchase attempts, and once the count reaches the craft quantity it refuses further
 * buys and the close button appears.
 */
using UnityEngine;
using Belsavel;
using Belsavel.CellBoard;

using System.Collections.Generic;
using Belsavel.Game;
using Belsavel.UI;
using Belsavel.CellBoard.Tutorials.Actions;


namespace Belsavel.Game.Tutorials.Actions
{
	public class TutorialActionShowGrocerDialog : Belsavel.Tutorials.TutorialAction, IGrocerInventoryDataSource, Belsavel.Tutorials.ITutorialActionDialogDataSource
	{
        private Belsavel.Tutorials.TutorialActionCellInfo			_cellInfo;
		private Belsavel.Tutorials.TutorialActionCraftInfo		_craftInfo;
		private Belsavel.Tutorials.TutorialActionDialogInfo		_dialogInfo;

		private GrocerShopBehaviour								_grocerBehaviour;
		private GrocerViewController							_grocerViewController;
		private GrocerInventoryModel                            _model;
		private TutorialGrocerElementInventoryModel 			_tutorialGrocerElementInventoryModel;


        public TutorialActionShowGrocerDialog()
        {}
        #region View Hooks
        public override void OnActionStarted ()
		{
			var cell = _cellInfo.GetCell();
			if (cell == null)
			{
				return;
			}
			
			_grocerBehaviour = cell.GetComponent<GrocerShopBehaviour>();
			if (_grocerBehaviour == null)
			{
				return;
			}
			
			// The shared model returned here answers storage queries and is the fallback inventory
			// whenever the tutorial model cannot be built.
			_model = Singleton<GrocerInventoryManager>.Instance.ReorderSharedGrocerModel(_grocerBehaviour.CellId, _grocerBehaviour.ItemId);
			// Passes this step as the data source, so the view calls back into LoadGrocerModel and
			// the storage and shop members below.
			_grocerViewController = new GrocerViewController(this, _model, false);
			GrocerViewController.Present(_grocerViewController, ViewPresentation.Immediate);

			// The auto-advance timer starts after the view is presented.
			_dialogInfo.StartAutoAdvanceTimer();
		}

		public override void OnActionEnded ()
		{
		}
		
		public override bool IsFinishedLoading ()
		{
			return _grocerViewController.IsViewShown;
		}


		public override bool IsExitConditionMet ()
		{
			return _dialogInfo.IsExitConditionMet();
		}
        #endregion

        public override void LoadFromMessage(Belsavel.Tutorials.TutorialActionMessage message)
        {
            _cellInfo 			= new Belsavel.Tutorials.TutorialActionCellInfo(message);
			_craftInfo 			= new Belsavel.Tutorials.TutorialActionCraftInfo(message);
			_dialogInfo			= new Belsavel.Tutorials.TutorialActionDialogInfo(message, this);
			
			base.LoadFromMessage(message);
        }


		#region Grocer Model methods
		public int GetStorageCapacity()
		{
			return _model.GetStorageCapacity();
		}                    
		
		public bool IsStorageOverCapacity()
		{			
			return _model.IsStorageOverCapacity();
		}                   
		
		public int GetCurrentStorageCount()
		{
			return _model.GetCurrentStorageCount();
		}

		public bool ShouldShowCloseButton {
			get{
				return HasPurchasedAllIngredients;
			}
		}

		private bool HasPurchasedAllIngredients {
			get{
				// Example: with a quantity of 3, a count of 2 gives false and 3 gives true; it is
				// false before the tutorial model exists.
				return _tutorialGrocerElementInventoryModel != null && (_tutorialGrocerElementInventoryModel.PurchasedAmount >= _craftInfo.Quantity);
			}
		}

		#endregion

		/// <summary>
		/// The tutorial grocer reports no storage cell.
		/// </summary>
		public StorageCellBehaviour GetStorageCellBehaviour()
		{
			return null;
		}

		public GrocerElementInventoryModel LoadGrocerModel(int index)
		{
			// Once built, the tutorial model is returned for every index.
			if (_tutorialGrocerElementInventoryModel != null)
			{
				return _tutorialGrocerElementInventoryModel;
			}
			
			// Each missing piece (no cell, unknown item, no grocer behaviour, grocer absent from
			// the user dictionary) falls back to the shared model for that index, and nothing is
			// cached.
			var cell = _cellInfo.GetCell();
			if (cell == null)
			{
				return _model.LoadGrocerModel(index);
			}
			
			int itemId	= _craftInfo.ItemId;
			
			var itemMsg	= AppItemMessage.LoadById(itemId);
			if (itemMsg == null)
			{
				return _model.LoadGrocerModel(index);
			}
			
			_grocerBehaviour = cell.GetComponent<GrocerShopBehaviour>();
			if (_grocerBehaviour == null)
			{
				return _model.LoadGrocerModel(index);
			}
			
			int grocerItemId		= _grocerBehaviour.ItemId;
			
			if (!Singleton<UserGrocerItemDictionary>.Instance.ContainsKey(grocerItemId))
			{
				return _model.LoadGrocerModel(index);
			}
			
			int grocerType				= _grocerBehaviour.GrocerModel.GrocerType;
			var tutorialGrocerItemList	= MakeTutorialGrocerItemList(grocerItemId, grocerType);
			
			_tutorialGrocerElementInventoryModel 	= new TutorialGrocerElementInventoryModel(tutorialGrocerItemList, cell.CellId, cell.ItemId, _grocerViewController);
			// The upgrade container is hidden in the tutorial inventory.
			_tutorialGrocerElementInventoryModel.ShouldShowUpgradeContainer	= false;

			// Purchases are allowed only while the target quantity has not been reached.
			_tutorialGrocerElementInventoryModel.PurchaseGrocerItemPredicate = () => {
				return !(HasPurchasedAllIngredients);
			};

			return _tutorialGrocerElementInventoryModel;
		}


		/// <summary>
		/// The dialog offers one shop only, so the shop index is always 0.
		/// </summary>
		public int NumberOfAvailableShops {
			get {
				return 1;
			}
		}
		
		public int CurrentShopIndex {
			get {
				return 0;
			}
		}
		


		private class TutorialGrocerElementInventoryModel : GrocerElementInventoryModel
		{
			public TutorialGrocerElementInventoryModel(List<GrocerItem> grocerItems, ulong cellId, int itemId, GrocerViewController controller) : base(grocerItems, cellId, itemId)
			{
				_grocerViewController = controller;
			}

			/// <summary>
			/// Counts purchase calls, including refused ones, not only successful buys.
			/// </summary>
			public int PurchasedAmount { get; private set; }
			public System.Func<bool> PurchaseGrocerItemPredicate;

			private GrocerViewController _grocerViewController;

			/// <summary>
			/// Example with a quantity of 2: the first two calls go to the base purchase and raise
			/// the count to 1 and 2; a third is refused with false, raises the count to 3 and still
			/// refreshes the view.
			/// </summary>
			public override bool PurchaseGrocerItem (GrocerItem grocerItem)
			{
				if (!PurchaseGrocerItemPredicate())
				{
					PurchasedAmount += 1;
					_grocerViewController.RefreshView();
					return false;
				}

				bool success = base.PurchaseGrocerItem(grocerItem);

				PurchasedAmount += 1;
				_grocerViewController.RefreshView();
				return success;
			}
		}

		/// <summary>
		/// Builds the tutorial ingredient list for the grocer type. Ingredients with no entry for
		/// this grocer, or that are locked, are left out. Every ingredient except the target item
		/// stays visible but cannot be selected.
		/// </summary>
		private List<GrocerItem> MakeTutorialGrocerItemList(int grocerItemId, int grocerType)
		{
			var grocerItemListForType 	= Singleton<AppItemList>.Instance.GetIngredientsForGrocer(grocerType);
			var tutorialGrocerItemList	= new List<GrocerItem>();
			
			foreach (var item in grocerItemListForType)
			{
				int itemId					= item.BaseItem.itemId;
				var grocerMsg				= Singleton<UserGrocerItemDictionary>.Instance[grocerItemId, itemId];
				
				if (grocerMsg == null)
				{
					continue;
				}
				
				var grocerItem				= new GrocerItem(item, grocerMsg);
				if (!grocerItem.IsUnlocked)
				{
					continue;
				}
				
				if (itemId != _craftInfo.ItemId)
				{
					grocerItem.IsSelectionEnabled = false;
				}
				
				tutorialGrocerItemList.Add(grocerItem);
			}
			
			// Sorted with the regular inventory model's comparer, so the order follows the same
			// comparison.
			tutorialGrocerItemList.Sort(GrocerElementInventoryModel.ItemListCompare);
			
			return tutorialGrocerItemList;
		}

    	#region protected/private properties
		public bool IsViewShown { get { return _grocerViewController.IsViewShown; } }
    	public bool IsViewDismissed { get { return _grocerViewController.IsViewDismissed; } }
		#endregion
    }
}
