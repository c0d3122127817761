using System;
using System.Collections.Generic;
using System.Linq;
using Belsavel.CellBoard;
using Belsavel.Core;
using Belsavel.Core.ChangeEvents;
using Belsavel.Currency;
using Belsavel.Game.ChangeEvents;
using Belsavel.Grocer;
using Belsavel.Items;
using UnityEngine;

namespace Belsavel.Game
{
	/// <summary>
	/// The grocer's building: locked below its level, then under construction until its parts are
	/// in, then waiting for the tap that opens it, then built. Its animator's states say which;
	/// each hands the grocer to its behaviours, and the visuals follow. Built, it sells ingredients
	/// from its shelves, which restock, and can be upgraded.
	/// </summary>
	[RequireComponent(typeof(AppCell))]
	[RequireComponent(typeof(Animator))]
	public class GrocerShopBehaviour : MonoBehaviour
	{
		private const int kPartsIn = 1;
		private const int kBuilt = 2;

		public event Action<Type> StateChanged = delegate { };

		private AppCell _cell;
		private Animator _animator;

		public Type CurrentStateType { get; private set; }

		public ulong CellId
		{
			get { return _cell.CellId; }
		}

		public int ItemId
		{
			get { return _cell.ItemId; }
		}

		public AppItemMessage ItemMessage
		{
			get { return AppItemList.Instance.LoadById(ItemId); }
		}

		public Transform GrocerPivot
		{
			get { return _cell.pivot; }
		}

		public bool IsUnlocked
		{
			get { return ItemMessage.IsUnlocked; }
		}

		public List<ConstructablePart> ConstructionParts
		{
			get { return PartsOf(ItemMessage); }
		}

		public GrocerItemMessage GrocerModel
		{
			get { return ItemMessage.GrocerItem; }
		}

		public bool IsFullyBuilt
		{
			get { return _cell.AppCellInfo.constructionState == kBuilt; }
		}

		public AppItemMessage UpgradeItemMessage
		{
			get { return AppItemList.Instance.LoadById(GrocerModel.upgradeItemId); }
		}

		/// <summary>
		/// What the upgrade takes: the upgraded grocer's construction parts.
		/// </summary>
		public List<ConstructablePart> UpgradeParts
		{
			get { return PartsOf(UpgradeItemMessage); }
		}

		private static List<ConstructablePart> PartsOf(AppItemMessage item)
		{
			return item.constructionParts.Select(part => ConstructablePartFactory.GetFactory().MakeConstructablePart(part.itemId, part.quantity)).ToList();
		}

		void Awake()
		{
			_cell = GetComponent<AppCell>();
			_animator = GetComponent<Animator>();
			foreach (var state in _animator.GetBehaviours<GrocerStateMachineBehaviour>())
			{
				state.Grocer = this;
				state.StateEntered += HandleStateEntered;
			}
			var switcher = GetComponent<GrocerShopVisualStateSwitcher>();
			if (switcher != null)
			{
				switcher.GrocerShopInitialized(this);
			}
			if (_cell.AppCellInfo.constructionState == kBuilt)
			{
				_animator.SetTrigger("IsFullyBuilt");
			}
			else if (_cell.AppCellInfo.constructionState == kPartsIn)
			{
				_animator.SetTrigger("NeedsClick");
			}
			else if (IsUnlocked)
			{
				_animator.SetTrigger("IsUnderConstruction");
			}
		}

		private void HandleStateEntered(Type stateType)
		{
			CurrentStateType = stateType;
			StateChanged(stateType);
		}

		/// <summary>
		/// Puts the parts in, taking them from storage and the coins from cash; refused while one
		/// is short.
		/// </summary>
		public bool FinishConstruction()
		{
			if (!TakeParts(ConstructionParts))
			{
				return false;
			}
			_cell.AppCellInfo.constructionState = kPartsIn;
			_animator.SetTrigger("NeedsClick");
			return true;
		}

		private static bool TakeParts(List<ConstructablePart> parts)
		{
			if (parts.Any(part => !part.HasEnoughQuantity))
			{
				return false;
			}
			foreach (var part in parts)
			{
				if (part.IsCurrency)
				{
					CurrencyManager.Instance.SpendCurrency(part.QuantityNeeded, CurrencyManager.CurrencyType.CASH);
				}
				else
				{
					BoardStorageManager.Instance.UnstoreItem(part.PartId, part.QuantityNeeded);
				}
			}
			return true;
		}

		/// <summary>
		/// Becomes the upgraded grocer, whose shelves hold more, for its parts; refused while one is
		/// short. The shelf stays the grocer's under its new item id.
		/// </summary>
		public bool Upgrade(int favorCost)
		{
			var upgradeItemId = GrocerModel.upgradeItemId;
			if (!TakeParts(UpgradeParts))
			{
				return false;
			}
			ChangeEventController.Instance.AddChangeEvent(new UpgradeGrocerChangeEventMessage(CellId, upgradeItemId, favorCost));
			UserGrocerItemDictionary.Instance.MoveShelf(ItemId, upgradeItemId);
			_cell.CellInfo.BaseCell.itemId = upgradeItemId;
			_cell.ReloadItem();
			OnIsFullyBuilt();
			return true;
		}

		public GrocerInventoryModel GetReorderedSharedGrocerModel()
		{
			return GrocerInventoryManager.Instance.ReorderSharedGrocerModel(CellId, ItemId);
		}

		/// <summary>
		/// A built grocer opens its shop.
		/// </summary>
		public void OnIsFullyBuilt()
		{
			GrocerInventoryManager.Instance.SharedGrocerModel.RefreshModel();
			UpdateGrocerFullyStocked();
		}

		/// <summary>
		/// Refills the shelves whose timers have run out; the animator restocks while one is short.
		/// </summary>
		public void UpdateGrocerFullyStocked()
		{
			var shop = GrocerInventoryManager.Instance.GetGrocerElementModel(ItemId);
			_animator.SetBool("IsFullyStocked", shop == null || shop.Restock());
		}

		/// <summary>
		/// The tap that opens the finished building.
		/// </summary>
		public void TapToFinishBuilding()
		{
			ChangeEventController.Instance.AddChangeEvent(new TapOnConstructedCellChangeEventMessage(CellId, ItemId));
			_cell.AppCellInfo.constructionState = kBuilt;
			_animator.SetTrigger("IsFullyBuilt");
		}
	}
}
