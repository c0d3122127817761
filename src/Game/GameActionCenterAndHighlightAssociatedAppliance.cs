using System.Collections.Generic;
using UnityEngine;
using Belsavel.Core;
using Belsavel.Actions;
using Belsavel.CellBoard;
using Belsavel.Crafting;

namespace Belsavel.Game {

	/// <summary>
	/// This class does two things. 
	/// It gets the list of items stocked in the cells that are mapped to the 
	/// particular appliance. If the appliance is not on the board, then the
	/// item is highlighted in the shop (must have an entry in AppCategorySlotList.xml)
	/// </summary>
	public class GameActionCenterAndHighlightAssociatedAppliance : IGameAction {
		int _appItemId;
		float _duration;
		GameActionCenterCameraOnTransform _centerOnCellAction;
		GameActionHighlightTransform _highlightCellAction;
		GameActionHighlightItemInMarket _highlightInMarketAction;

		/// <summary>
		/// Only stores the arguments; no lookup happens until Execute, so the board and shop state
		/// are read at that time.
		/// </summary>
		public GameActionCenterAndHighlightAssociatedAppliance(int appItemId, float duration) {			
			_appItemId = appItemId;
			_duration = duration;
		}

		/// <summary>
		/// Order of preference: an idle craft cell of any appliance of the same type, then a busy
		/// craft cell, then a plain cell holding the item, and finally the shop entry.
		/// </summary>
		public void Execute() {
			AppItemMessage message = AppItemList.Instance[_appItemId];
			// Unknown item ids and non-appliance items do nothing, so none of the sub-actions is
			// created and Stop and Undo have nothing to act on.
			if (message == null) {
				return;
			}
			if (message.ApplianceItem == null) {
				return;
			}
			int applianceType = (int)message.ApplianceItem.ApplianceType;
			AppItemMessage[] appItemMessages = AppItemList.Instance.GetApplianceItemsOfType(applianceType);

			// These stay set across iterations, so after the loop they hold values from the last
			// item that reached them, not the first.
			int itemId = 0;
			Transform emptyTransform = null;
			Transform cellTransform = null;
			for (int i = 0; i < appItemMessages.Length; ++i) {
				itemId = appItemMessages[i].ItemId;
				ICellMessage[] cellMessages = SharedBoard.Instance.GetCellsWithItemId(itemId);
				// Items of this type with no placed cell are skipped so another item of the same
				// type can still be found on the board.
				if (cellMessages.IsEmpty()) {
					//IF the item does not have cell messages then try to center the next item?
					continue;
				}

				CraftCellBehaviour[] craftCellBehaviours = GetCraftCellBehaviours(cellMessages);

				//We map many ingredient appliances to the same cell
				//We should be able to cycle through them
				if (!craftCellBehaviours.IsEmpty()) {
					// Fallback target if no idle cell turns up; later items with craft cells
					// overwrite it.
					emptyTransform = craftCellBehaviours[0].Cell.transform;
					for (int j = 0; j < craftCellBehaviours.Length; j ++) {
						// A busy appliance is skipped so the hint points at one the player can use
						// right away.
						if (!craftCellBehaviours[j].IsIdle()) {
							continue;
						}
						//We've found an appliance cell that is not busy
						CenterAndHighlightCell(craftCellBehaviours[j].Cell.transform);
						return;
					}
					//We've reached the end of the cycle of appliance cells for this type. We should find a feasible appliance cell
					//and center and highlight it. If we dont center then the profile might be wrong.
					if (i == appItemMessages.Length - 1) {
						CenterAndHighlightCell(craftCellBehaviours[0].transform);
						return;
					}
					//continue with the outer loop till we hit the last element then cell the same function
					continue;
				} 

				// Only reached when cells exist but none has a CraftCellBehaviour; the first cell
				// is used.
				ICellMessage cellMessage = cellMessages[0];
				cellTransform = Cell.GetCellWithCellId(cellMessage.BaseCell.cellId).transform;
			}

			if (emptyTransform != null) {
				//We've reached this step when we found cell behaviours but none of them was idle
				CenterAndHighlightCell(emptyTransform);
				return;
			}		

			if (cellTransform != null) {
				//We've reached this step when we found cell messages but could not find cell behaviours
				CenterAndHighlightCell(cellTransform);
				return;
			}		
			// itemId stays 0 only when the list of items of this type is empty, so there is
			// nothing to show in the shop.
			if (itemId == 0) {
				return;
			}
			// No cell of this type is placed anywhere, so the shop is opened at an item of this
			// type instead.
			AppItemMessage firstItem = AppCraftMessageUtil.GetFirstNonFavorItem(appItemMessages);
			HighlightItemInMarket(firstItem.ItemId);
		}

		/// <summary>
		/// Each sub-action is null unless that path ran, so only the actions that were started are
		/// stopped.
		/// </summary>
		public void Stop() {
			if (_centerOnCellAction != null) {
				_centerOnCellAction.Stop();
			}
			if (_highlightCellAction != null) {
				_highlightCellAction.Stop();
			}
			if (_highlightInMarketAction != null) {
				_highlightInMarketAction.Stop();
			}
		}

		public void Undo() {
			if (_centerOnCellAction != null) {
				_centerOnCellAction.Undo();
			}
			if (_highlightCellAction != null) {
				_highlightCellAction.Undo();
			}
			if (_highlightInMarketAction != null) {
				_highlightInMarketAction.Undo();
			}
		}

		/// <summary>
		/// Cells missing from the registry, or without a CraftCellBehaviour, are dropped; the
		/// result can be empty but is never null.
		/// </summary>
		CraftCellBehaviour[] GetCraftCellBehaviours(ICellMessage[] cellMessages) {
			List<CraftCellBehaviour> result = new List<CraftCellBehaviour>();
			
			for (int i = 0; i < cellMessages.Length; ++i) {
				Cell cell = CellRegistry.Instance.GetCellById(cellMessages[i].BaseCell.cellId);
				if (cell == null) {
					continue;
				}

				CraftCellBehaviour cellBehaviour = cell.GetComponent<CraftCellBehaviour>();
				if (cellBehaviour == null) {
					continue;
				}
				result.Add(cellBehaviour);
			}
			return result.ToArray();
		}

		/// <summary>
		/// Replaces any earlier center and highlight actions. The camera is centered before the
		/// highlight starts, using a zero offset for both.
		/// </summary>
		void CenterAndHighlightCell(Transform transform) {
			_centerOnCellAction = new GameActionCenterCameraOnTransform(transform, new Vector3(0.0f, 0.0f));
			_highlightCellAction = new GameActionHighlightTransform(transform, true, _duration, Direction.Down, new Vector3(0.0f, 0.0f), true, false);
			_centerOnCellAction.Execute();
			_highlightCellAction.Execute();
		}

		/// <summary>
		/// Keeps the action so Stop and Undo can reach it, although that action's Stop and Undo do
		/// nothing.
		/// </summary>
		void HighlightItemInMarket(int itemId) {
			_highlightInMarketAction = new GameActionHighlightItemInMarket(itemId);
			_highlightInMarketAction.Execute();
		}
	}

	public class GameActionHighlightItemInMarket : IGameAction {
		int _itemId;
		public GameActionHighlightItemInMarket(int itemId) {	
			_itemId = itemId;		
		}

		public void Execute() {
			// The item must be listed in a shop category slot for these indexes to point at it.
			int appCategorySlotIndex = AppCategorySlotList.Instance.GetCategorySlotIndexForItemId(_itemId);
			int itemIndex = AppCategorySlotList.Instance.GetItemIndex(appCategorySlotIndex, _itemId);
			ShopViewController shopViewController = new ShopViewController(appCategorySlotIndex, itemIndex, true);
			ShopViewController.Present(shopViewController, Belsavel.UI.ViewPresentation.Immediate);			
		}

		/// <summary>
		/// The shop view is presented and left open; there is no state here to stop or revert.
		/// </summary>
		public void Stop() {
		}

		public void Undo() {
		}
	}
}
