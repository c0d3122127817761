using Belsavel.Crafting;
using Belsavel.InputHandling;
using Belsavel.UI;
using UnityEngine;

namespace Belsavel.Game
{
	/// <summary>
	/// A cell that crafts: its model runs the craft, and its animator's state follows it (0 idle,
	/// 1 crafting, 2 ready to harvest).
	/// </summary>
	[RequireComponent(typeof(AppCell))]
	[RequireComponent(typeof(Animator))]
	public class CraftCellBehaviour : MonoBehaviour
	{
		private const string kCraftStateParameter = "CraftState";

		private Animator _animator;

		public AppCell Cell { get; private set; }

		protected CraftModel CraftModel { get; private set; }

		public int SecondaryItemId
		{
			get { return Cell.CellInfo.BaseCell.secondaryItemId; }
		}

		public int CraftTimeRemaining
		{
			get { return CraftModel.CraftTimeRemaining; }
		}

		public int CraftTimeElapsed
		{
			get { return CraftModel.CraftTimeElapsed; }
		}

		/// <summary>
		/// The craft last started here, or 0.
		/// </summary>
		public int MostRecentCraftId { get; private set; }

		protected virtual void Awake()
		{
			Cell = GetComponent<AppCell>();
			CraftModel = LoadCraftModel(Cell.CellId);
			_animator = GetComponent<Animator>();
			foreach (var state in _animator.GetBehaviours<CraftStateMachineBehaviour>())
			{
				state.CraftCellBehaviour = this;
			}
			UpdateState();
		}

		protected virtual CraftModel LoadCraftModel(ulong cellId)
		{
			return new CookingCraftModel(cellId);
		}

		protected virtual IHarvestCraftModel LoadHarvestCraftModel(ulong cellId)
		{
			return new HarvestCookingCraftModel(cellId);
		}

		/// <summary>
		/// A tap on a finished craft harvests it.
		/// </summary>
		void OnObjectTapEnded(TappableObject tappableObject)
		{
			if (tappableObject.IsHolding || !IsReadyToHarvest())
			{
				return;
			}
			Harvest();
		}

		/// <summary>
		/// Food wants a free counter, or an order that takes it, and an ingredient room in storage;
		/// without them the player is told.
		/// </summary>
		public bool Harvest()
		{
			var harvestCraftModel = LoadHarvestCraftModel(Cell.CellId);
			if (harvestCraftModel.HarvestCraft())
			{
				UpdateState();
				return true;
			}
			if (harvestCraftModel.ErrorCode() == HarvestCookingCraftModel.CANNOT_HARVEST_CRAFT_NO_COUNTER)
			{
				MessageViewController.Present(new MessageViewController(AppSharedStrings.FailMessageTitle, AppSharedStrings.FailMessageBodyNotEnoughCounters), ViewPresentation.Immediate);
			}
			else if (harvestCraftModel.ErrorCode() == HarvestCookingCraftModel.CANNOT_HARVEST_CRAFT_INGREDIENT_NO_STORAGE)
			{
				StorageFullViewController.Present(new StorageFullViewController(), ViewPresentation.Immediate);
			}
			return false;
		}

		void Update()
		{
			UpdateState();
		}

		protected virtual void UpdateState()
		{
			_animator.SetInteger(kCraftStateParameter, IsIdle() ? 0 : (IsCrafting() ? 1 : 2));
		}

		public bool IsIdle()
		{
			return Cell.CellInfo.BaseCell.craftId == 0;
		}

		public bool IsCrafting()
		{
			return !IsIdle() && CraftTimeRemaining > 0;
		}

		public bool IsReadyToHarvest()
		{
			return !IsIdle() && CraftTimeRemaining <= 0;
		}

		public bool StartCraft(int craftId)
		{
			if (!CraftModel.StartCraft(craftId))
				return false;

			MostRecentCraftId = craftId;
			UpdateState();
			Events.EventManager.BroadcastEvent(new Events.StartCraftEvent(craftId));
			return true;
		}

		public int FertilizeCost
		{
			get { return CraftModel.FertilizeCost; }
		}

		public bool Fertilize()
		{
			if (!CraftModel.Fertilize())
				return false;

			UpdateState();
			return true;
		}
	}
}
