using System;
using System.Collections.Generic;
using System.Linq;
using Belsavel.Actions;
using Belsavel.CellBoard;
using Belsavel.Core;
using Belsavel.Crafting;
using Belsavel.Currency;
using Belsavel.Game.Mastery;
using Belsavel.UI;
using UnityEngine;

namespace Belsavel.Game
{
	/// <summary>
	/// The cooking dialog of an appliance: its recipes, and for the one selected its ingredients,
	/// its mastery, and cooking it, learning it, or buying what it lacks.
	/// </summary>
	public class CookingViewController : IViewEventSubscriber, IViewDismissSubscriber, IViewControllerPoolDelegate<CookingIngredientViewController>
	{
		private const string kPrefabName = "CookingDialog";
		private const string kDiscoverCostIcon = "icon_coin";
		private const float kHighlightSeconds = 3f;

		/// <summary>
		/// Raised with the appliance's cell once its dialog has gone.
		/// </summary>
		public static event Action<ulong> ViewWasDismissed = delegate { };

		private readonly List<AppCraftMessage> _crafts;
		private readonly ulong _cellId;
		private readonly bool _showCloseButton;
		private readonly ViewControllerPool<CookingIngredientViewController> _ingredientViewControllerPool;
		private Dialog _dialog;
		private CookingView _view;
		private RectTransform _ingredientContainer;

		public CookingViewController(List<AppCraftMessage> crafts, ulong cellId, AppItemMessage applianceItemMessage, int selectedCraftIndex, bool showCloseButton)
		{
			_crafts = crafts;
			_cellId = cellId;
			SelectedCraftIndex = selectedCraftIndex;
			_showCloseButton = showCloseButton;
			_ingredientViewControllerPool = new ViewControllerPool<CookingIngredientViewController>(this);
		}

		public int SelectedCraftIndex { get; private set; }

		public bool IsViewShown { get; private set; }

		public bool IsViewDismissed { get; private set; }

		public bool ShouldShowCloseButton
		{
			get { return _showCloseButton; }
		}

		public bool IsCraftSelected
		{
			get { return SelectedCraft != null; }
		}

		private AppCraftMessage SelectedCraft
		{
			get { return SelectedCraftIndex >= 0 && SelectedCraftIndex < _crafts.Count ? _crafts[SelectedCraftIndex] : null; }
		}

		/// <summary>
		/// The craft that cooking starts: the recipe, or the discovery craft that teaches it. Either
		/// takes the recipe's ingredients.
		/// </summary>
		private AppCraftMessage CraftToPerform
		{
			get { return IsKnownRecipe() ? SelectedCraft : DiscoveryManager.Instance.DiscoveryCraftForRecipe(SelectedCraft.BaseCraft.craftId); }
		}

		private CookingCellBehaviour CookingCell
		{
			get { return CellRegistry.Instance.GetCellById(_cellId).GetComponent<CookingCellBehaviour>(); }
		}

		private ItemMasteryInfo MasteryInfo
		{
			get { return ItemMasteryManager.Instance.GetMasteryInfoForItem(SelectedCraft.ProductItemId); }
		}

		public static void Present(CookingViewController controller, ViewPresentation type)
		{
			Singleton<ViewPresentationManager>.Instance.Push(controller.ShowView, type, 0f);
		}

		private void ShowView()
		{
			ViewManagerRegistry.MainViewManager.Create<Dialog>(kPrefabName, dialog => {
				_dialog = dialog;
				_view = dialog.GetComponent<CookingView>();
				_view.Configure(this);
				// While the close button is hidden, back does nothing.
				if (ShouldShowCloseButton)
				{
					dialog.GetOrAddComponent<AndroidBackDefaultHideBehavior>();
				}
				else
				{
					dialog.GetOrAddComponent<AndroidBackNoOpBehavior>();
				}
				dialog.SubscribeToViewEvents(this);
				dialog.Show();
				IsViewShown = true;
			});
		}

		public void Dismiss()
		{
			if (_dialog != null)
			{
				_dialog.Hide();
			}
			else
			{
				Singleton<ViewPresentationManager>.Instance.Remove(ShowView);
			}
		}

		public void OnViewDismiss(GameObject view)
		{
			Singleton<ViewPresentationManager>.Instance.Remove(ShowView);
			_dialog.UnsubscribeToViewEvents(this);
			_ingredientViewControllerPool.Clear();
			_dialog = null;
			IsViewDismissed = true;
			ViewWasDismissed(_cellId);
		}

		public void PresentCollectionViewController(CookingCollectionView collectionView)
		{
			collectionView.Configure(new CookingCollectionViewController(this, _crafts));
		}

		public void PresentIngredientViewControllers(RectTransform ingredientContainer)
		{
			_ingredientContainer = ingredientContainer;
			_ingredientViewControllerPool.Refresh();
		}

		/// <summary>
		/// Shows the recipe at the index, or none for -1.
		/// </summary>
		public void SelectCraft(int index)
		{
			SelectedCraftIndex = index;
			Refresh();
		}

		private void Refresh()
		{
			if (_view != null)
			{
				_view.Configure(this);
				_ingredientViewControllerPool.Refresh();
			}
		}

		#region Ingredients

		CookingIngredientViewController IViewControllerPoolDelegate<CookingIngredientViewController>.MakePoolableViewController(int index)
		{
			return new CookingIngredientViewController(_ingredientContainer.gameObject, SelectedCraft.BaseCraft.parts[index]);
		}

		void IViewControllerPoolDelegate<CookingIngredientViewController>.RefreshPoolableViewController(CookingIngredientViewController controller, int index)
		{
			controller.Part = SelectedCraft.BaseCraft.parts[index];
			controller.Refresh();
		}

		int IViewControllerPoolDelegate<CookingIngredientViewController>.PoolCount
		{
			get { return IsCraftSelected ? SelectedCraft.BaseCraft.parts.Count : 0; }
		}

		private IEnumerable<CraftItemMessage> MissingParts
		{
			get { return SelectedCraft.BaseCraft.parts.Where(part => BoardStorageManager.Instance.GetNumberInStorage(part.itemId) < part.quantity); }
		}

		#endregion

		#region Mastery

		public bool IsMasteryRecipe()
		{
			return SelectedCraft.IsMastery;
		}

		public bool IsMaxMasteryLevel()
		{
			return ItemMasteryManager.Instance.IsMaxMasteryLevel(SelectedCraft.ProductItemId);
		}

		public string GetMasteryNextLevelIcon()
		{
			return CraftMasteryDataSource.MasteryLevelIcon(MasteryInfo.MasteryLevel + 1);
		}

		public int GetMasteryCurrentProgress()
		{
			return MasteryInfo.MasteryProgress;
		}

		public int GetMasteryNextThresold()
		{
			return MasteryInfo.MasteryThreshold;
		}

		public float GetMasteryProgress()
		{
			return MasteryInfo.MasteryThreshold <= 0 ? 1f : (float)MasteryInfo.MasteryProgress / MasteryInfo.MasteryThreshold;
		}

		/// <summary>
		/// Shows the recipe's mastery and what its next level gives.
		/// </summary>
		public void OpenMasteryInfoView()
		{
			CraftMasteryViewController.Present(new CraftMasteryViewController(SelectedCraft.CraftMasteryDataSource), ViewPresentation.Immediate);
		}

		#endregion

		#region Recipe

		public bool IsKnownRecipe()
		{
			return DiscoveryManager.Instance.IsKnownRecipe(SelectedCraft.BaseCraft.craftId);
		}

		public bool CanPerformCraft()
		{
			return SelectedCraft.CanCraft();
		}

		public string GetCookLabelForAppliance()
		{
			return AppSharedStrings.CookButtonDefaultString;
		}

		public bool HasEventLoot()
		{
			return !string.IsNullOrEmpty(SelectedCraft.eventLootImage);
		}

		public string GetEventLootImage()
		{
			return SelectedCraft.eventLootImage;
		}

		public string GetDiscoverCostIcon()
		{
			return kDiscoverCostIcon;
		}

		public int GetDiscoveryCost()
		{
			return CraftToPerform.discoveryCost;
		}

		public int GetDiscoveryTime()
		{
			return CraftToPerform.Maturity;
		}

		/// <summary>
		/// The gems that buy the missing ingredients.
		/// </summary>
		public int GetCraftPerformCost()
		{
			return MissingParts.Sum(part => (part.quantity - BoardStorageManager.Instance.GetNumberInStorage(part.itemId)) * AppItemList.Instance[part.itemId].CellBoardItem.favorCost);
		}

		/// <summary>
		/// Starts the craft on the appliance, and the dialog goes.
		/// </summary>
		public void PerformCraft()
		{
			if (CookingCell.StartCraft(CraftToPerform.BaseCraft.craftId))
			{
				Dismiss();
			}
		}

		/// <summary>
		/// Learning starts the discovery craft, for its coins.
		/// </summary>
		public void LearnTapped()
		{
			var cost = GetDiscoveryCost();
			if (!CurrencyManager.Instance.CheckIfUserCanAfford(cost, CurrencyManager.CurrencyType.CASH))
			{
				MessageViewController.Present(new MessageViewController(AppSharedStrings.FailMessageTitle, AppSharedStrings.FailMessageBodyNotEnoughCoins), ViewPresentation.Immediate);
				return;
			}
			if (CookingCell.StartCraft(CraftToPerform.BaseCraft.craftId))
			{
				CurrencyManager.Instance.SpendCurrency(cost, CurrencyManager.CurrencyType.CASH);
				Dismiss();
			}
		}

		/// <summary>
		/// Buys the missing ingredients with gems and cooks at once, or learns a recipe not yet known
		/// as LearnTapped does; without the gems, the gem offer shows what is missing.
		/// </summary>
		public void PurchasePartsForCraft()
		{
			var cost = GetCraftPerformCost();
			if (!CurrencyManager.Instance.CheckIfUserCanAfford(cost, CurrencyManager.CurrencyType.FAVORPOINTS))
			{
				var missing = CurrencyManager.Instance.CurrencyMissing(cost, CurrencyManager.CurrencyType.FAVORPOINTS);
				NotEnoughGemsViewController.Present(new NotEnoughGemsViewController(missing), ViewPresentation.Immediate);
				return;
			}
			CurrencyManager.Instance.SpendCurrency(cost, CurrencyManager.CurrencyType.FAVORPOINTS);
			foreach (var part in MissingParts.ToList())
			{
				BoardStorageManager.Instance.StoreBoardItem(part.itemId, part.quantity - BoardStorageManager.Instance.GetNumberInStorage(part.itemId), false);
			}
			if (IsKnownRecipe())
			{
				PerformCraft();
			}
			else
			{
				LearnTapped();
			}
		}

		/// <summary>
		/// Shows where the first missing ingredient comes from: the grocer's shop that sells it,
		/// once that grocer is built, or an appliance that cooks it, on the board or in the shop.
		/// One that no appliance makes has no source yet.
		/// </summary>
		public void GetMissingIngredient()
		{
			var missing = MissingParts.FirstOrDefault();
			if (missing == null)
			{
				return;
			}
			var ingredient = AppItemList.Instance[missing.itemId];
			if (ingredient.GrocerItem != null)
			{
				var grocer = UnityEngine.Object.FindObjectsOfType<GrocerShopBehaviour>().FirstOrDefault(shop => shop.GrocerModel.GrocerType == ingredient.GrocerItem.GrocerType);
				if (grocer == null || !grocer.IsFullyBuilt)
				{
					MessageViewController.Present(new MessageViewController(AppSharedStrings.FailMessageTitle, AppSharedStrings.FailMessageBodyRepairGrocerForIngredients), ViewPresentation.Immediate);
					return;
				}
				Dismiss();
				var model = GrocerInventoryManager.Instance.ReorderSharedGrocerModel(ingredient.ItemId);
				GrocerViewController.Present(new GrocerViewController(model, model, false), ViewPresentation.Immediate);
				return;
			}
			if (ingredient.ApplianceItem == null)
			{
				MessageViewController.Present(new MessageViewController(AppSharedStrings.FailMessageTitle, AppSharedStrings.FailMessageBodySourceNotFoundForIngredients), ViewPresentation.Immediate);
				return;
			}
			// The appliance is centred once the camera has glided back from the dialog's zoom.
			Action centerOnAppliance = null;
			centerOnAppliance = () =>
			{
				GameActionZoomToPosition.CameraUndoZoomedToPositionFinished -= centerOnAppliance;
				new GameActionCenterAndHighlightAssociatedAppliance(ingredient.ItemId, kHighlightSeconds).Execute();
			};
			GameActionZoomToPosition.CameraUndoZoomedToPositionFinished += centerOnAppliance;
			Dismiss();
		}

		#endregion
	}
}
