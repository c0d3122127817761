/*
 * Quest action that immediately opens the grocer view for the cell holding an item id, taken from
 * the second command component. It returns false and presents nothing when the id is absent, no
 * cell holds it, or that cell lacks a grocer shop component.
 */
using System;
using Belsavel.QuestActions;
using Belsavel.UI;
using UnityEngine;
using Belsavel.CellBoard;

namespace Belsavel.Game
{
	public class AppHighlightGrocerUpgradeQuestAction : IQuestAction
	{
		private const int INDEX_OF_ITEM_ID = 1;

		public bool Perform (string[] commandComponents)
		{
			if (commandComponents.Length <= INDEX_OF_ITEM_ID)
			{
				return false;
			}

			// Convert.ToInt32 throws on non-numeric text instead of returning false.
			int itemId = Convert.ToInt32(commandComponents[INDEX_OF_ITEM_ID]);
			Cell cellToHighlight = Cell.GetCellWithItemId(itemId);

			if (cellToHighlight == null)
			{
				return false;
			}

			GrocerShopBehaviour grocerShopBehaviour = cellToHighlight.GetComponent<GrocerShopBehaviour>();

			if (grocerShopBehaviour == null)
			{
				return false;
			}

			GrocerInventoryModel inventoryModel = grocerShopBehaviour.GetReorderedSharedGrocerModel();
			GrocerViewController controller = new GrocerViewController(inventoryModel, inventoryModel, true);
			GrocerViewController.Present(controller, ViewPresentation.Immediate);

			return true;
		}

		public string GetCommand ()
		{
			return "appHighLightGrocerUpgradeQuestAction";
		}

		public QuestActionPriority GetPriority ()
		{
			return QuestActionPriority.GameSpecific;
		}
	}
}
