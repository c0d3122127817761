using System.Linq;
using Belsavel.Game;
using Belsavel.GameModes;
using UnityEngine;

namespace Belsavel.CellBoard
{
	/// <summary>
	/// Makes a board cell from its cell info: the item's cell prefab, named after the item and the
	/// cell, given its info before its behaviours wake.
	/// </summary>
	public class BoardCellFactory : Singleton<BoardCellFactory>
	{
		private const string kCellPrefabFolder = "Cells/";

		private Transform _unwokenCells;

		/// <summary>
		/// Null, with a warning, for an item that the content lacks.
		/// </summary>
		public Cell CreateCell(ICellMessage cellInfo)
		{
			var item = AppItemList.Instance.LoadById(cellInfo.BaseCell.itemId);
			if (item == null || item.CellBoardItem == null)
			{
				Debug.LogWarning("No board item " + cellInfo.BaseCell.itemId + " for cell " + cellInfo.BaseCell.cellId);
				return null;
			}
			if (_unwokenCells == null)
			{
				_unwokenCells = new GameObject("UnwokenCells").transform;
				_unwokenCells.SetParent(transform);
				_unwokenCells.gameObject.SetActive(false);
			}
			var cellObject = Instantiate(Resources.Load<GameObject>(kCellPrefabFolder + item.CellBoardItem.cellPrefab), _unwokenCells);
			cellObject.name = item.BaseItem.name + " " + cellInfo.BaseCell.cellId;
			var cell = cellObject.GetComponent<Cell>();
			cell.Setup(cellInfo);
			cellObject.transform.SetParent(BoardManager.Instance.transform);
			return cell;
		}

		/// <summary>
		/// A new cell of the item, not yet on the board: it stands on the free slots nearest the
		/// board's centre where it fits, a wall decoration on the free wall tile nearest that centre,
		/// under the next cell id.
		/// </summary>
		public void CreateOffBoardCell(int itemId, System.Action<Cell> callback)
		{
			var board = BoardManager.Instance;
			var item = AppItemList.Instance.LoadById(itemId);
			var size = item.CellBoardItem;
			var place = (item.IsWallDeco ? board.FreeWallSlotPositions() : board.FreeSlotPositions()).OrderBy(position => Vector3.Distance(position, board.Center)).Select(board.SlotAt)
				.FirstOrDefault(slot => item.IsWallDeco || Enumerable.Range(0, size.sizeX).All(dx => Enumerable.Range(0, size.sizeY).All(dy => board.IsFree(slot.x + dx, slot.y + dy))));
			var cellId = CellRegistry.Instance.Cells.Max(cell => cell.CellId) + 1;
			callback(CreateCell(new AppCellInfoMessage { baseCell = new CellMessage { cellId = cellId, itemId = itemId, x = place.x, y = place.y } }));
		}

		/// <summary>
		/// The ground takes the floor item picked in the shop.
		/// </summary>
		public void EnterGroundEditModeWithId(int itemId)
		{
			GroundEditMode.ItemId = itemId;
			GameModeManager.Instance.EnableGameMode<GroundEditMode>(Object.FindObjectsOfType<GroundEditModeHandler>());
		}
	}
}
