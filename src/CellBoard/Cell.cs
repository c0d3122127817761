using System;
using System.Collections.Generic;
using System.Linq;
using Belsavel.Game;
using Belsavel.Items;
using UnityEngine;

namespace Belsavel.CellBoard
{
	/// <summary>
	/// One cell of the board: the item that stands on some grid slots, with the behaviours of its
	/// cell prefab. The board factory gives it its cell info before it wakes.
	/// </summary>
	public class Cell : MonoBehaviour
	{
		public const string kCellLayerName = "Cell";

		public CellItem item;
		public Transform pivot;

		public event Action<Cell> CellItemLoaded = delegate {};
		public event Action<Cell, TransformData, TransformData> CellTransformDidChange = delegate {};

		public ICellMessage CellInfo { get; private set; }

		public ulong CellId
		{
			get { return CellInfo.BaseCell.cellId; }
		}

		public int ItemId
		{
			get { return CellInfo.BaseCell.itemId; }
		}

		private CellBoardItemMessage BoardItem
		{
			get { return AppItemList.Instance.LoadById(ItemId).CellBoardItem; }
		}

		public void Setup(ICellMessage cellInfo)
		{
			CellInfo = cellInfo;
			transform.position = BoardManager.Instance.CellPosition(this);
			transform.localRotation = Quaternion.Euler(0f, 90f * cellInfo.BaseCell.rotation, 0f);
			CellRegistry.Instance.Add(this);
		}

		void Awake()
		{
			item.Load(BoardItem.prefab, () => CellItemLoaded(this));
		}

		/// <summary>
		/// Shows the model of the item the cell now holds, such as after an upgrade.
		/// </summary>
		public void ReloadItem()
		{
			if (item.LoadedItem != null)
			{
				Destroy(item.LoadedItem);
			}
			item.Load(BoardItem.prefab, () => CellItemLoaded(this));
		}

		void OnDestroy()
		{
			CellRegistry.Instance.Remove(this);
		}

		/// <summary>
		/// The grid slots the cell stands on; a quarter turn swaps its width and depth.
		/// </summary>
		public IEnumerable<(int x, int y)> Footprint
		{
			get
			{
				var cell = CellInfo.BaseCell;
				bool turned = cell.rotation % 2 != 0;
				int width = turned ? BoardItem.sizeY : BoardItem.sizeX;
				int depth = turned ? BoardItem.sizeX : BoardItem.sizeY;
				for (int x = cell.x; x < cell.x + width; x++)
				{
					for (int y = cell.y; y < cell.y + depth; y++)
					{
						yield return (x, y);
					}
				}
			}
		}

		/// <summary>
		/// The free slots beside the cell, not across its corners.
		/// </summary>
		public List<Vector3> GetFreeAdjacentPositions()
		{
			var footprint = Footprint.ToList();
			var board = BoardManager.Instance;
			return footprint
				.SelectMany(slot => new[] { (slot.x - 1, slot.y), (slot.x + 1, slot.y), (slot.x, slot.y - 1), (slot.x, slot.y + 1) })
				.Distinct()
				.Where(slot => !footprint.Contains(slot) && board.IsFree(slot.Item1, slot.Item2))
				.Select(slot => board.SlotPosition(slot.Item1, slot.Item2))
				.ToList();
		}

		/// <summary>
		/// The free slot nearest the cell, wherever it is; null on a full board.
		/// </summary>
		public Vector3? GetNearestFreePosition()
		{
			var free = BoardManager.Instance.FreeSlotPositions();
			return free.Count == 0 ? (Vector3?)null : free.OrderBy(position => Vector3.Distance(position, transform.position)).First();
		}

		public static IEnumerable<Cell> GetCellsWithCategory(int category, CategoryType categoryType)
		{
			return CellRegistry.Instance.Cells.Where(cell => cell.BoardItem.category == category).ToList();
		}

		public static Cell GetCellWithCellId(ulong cellId)
		{
			return CellRegistry.Instance.GetCellById(cellId);
		}

		public static Cell GetCellWithItemId(int itemId)
		{
			return CellRegistry.Instance.Cells.FirstOrDefault(cell => cell.ItemId == itemId);
		}

		public static int CompareCellsByDistanceToBoardCenter(Cell a, Cell b)
		{
			var center = BoardManager.Instance.Center;
			return Vector3.Distance(a.transform.position, center).CompareTo(Vector3.Distance(b.transform.position, center));
		}
	}
}
