using Belsavel.Game;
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
	}
}
