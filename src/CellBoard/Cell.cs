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
	/// cell prefab. The board factory gives it its cell info before it wakes. Edited, it has the move
	/// panel beside it: a new cell is moved and turned, then bought onto the board; a cell of the
	/// board keeps where it is dropped. Selling it or putting it back into storage is not offered.
	/// </summary>
	public class Cell : MonoBehaviour, IEditableItem
	{
		public const string kCellLayerName = "Cell";

		public CellItem item;
		public Transform pivot;

		public event Action<Cell> CellItemLoaded = delegate {};
		public event Action<Cell, TransformData, TransformData> CellTransformDidChange = delegate {};

		public ICellMessage CellInfo { get; private set; }

		private (int x, int y, int rotation) _committedPlace;
		private ItemMoveViewController _itemMoveViewController;
		private bool _removed;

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
			_committedPlace = Place;
			StandOnPlace();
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
			return free.Count == 0 ? null : free.OrderBy(position => Vector3.Distance(position, transform.position)).First();
		}

		private (int x, int y, int rotation) Place
		{
			get { return (CellInfo.BaseCell.x, CellInfo.BaseCell.y, CellInfo.BaseCell.rotation); }
			set
			{
				CellInfo.BaseCell.x = value.x;
				CellInfo.BaseCell.y = value.y;
				CellInfo.BaseCell.rotation = value.rotation;
				StandOnPlace();
			}
		}

		private void StandOnPlace()
		{
			transform.position = BoardManager.Instance.CellPosition(this);
			transform.localRotation = Quaternion.Euler(0f, 90f * CellInfo.BaseCell.rotation, 0f);
		}

		public Transform ObjectTransform
		{
			get { return transform; }
		}

		public Belsavel.Core.MeshMerge.MeshMergeController MeshMergeController
		{
			get { return GetComponent<Belsavel.Core.MeshMerge.MeshMergeController>(); }
		}

		public bool CanStoreEditableItem()
		{
			return false;
		}

		public bool StoreEditableItem()
		{
			return false;
		}

		public bool CanSellEditableItem()
		{
			return false;
		}

		public void SellEditableItem()
		{
		}

		public bool CanRotateEditableItem()
		{
			return GetComponent<RotatableCell>() != null;
		}

		public void RotateEditableItem()
		{
			Place = (Place.x, Place.y, (Place.rotation + 1) % 4);
			UpdateMovePanel();
		}

		/// <summary>
		/// Dragged, the cell stands on the slots under it; a wall decoration slides along the wall.
		/// </summary>
		void DidDragAlongPlane()
		{
			var slots = Footprint.ToList();
			var corner = transform.position - new Vector3((slots.Max(slot => slot.x) - slots.Min(slot => slot.x)) * 0.5f, 0f, (slots.Max(slot => slot.y) - slots.Min(slot => slot.y)) * 0.5f);
			var slot = BoardManager.Instance.SlotAt(corner);
			Place = (slot.x, GetComponent<WallDecoBlock>() != null ? Place.y : slot.y, Place.rotation);
			UpdateMovePanel();
		}

		/// <summary>
		/// A cell of the board keeps where it is dropped, where it fits.
		/// </summary>
		void DidEndDragAlongPlane()
		{
			CommitPosition();
		}

		private void UpdateMovePanel()
		{
			if (_itemMoveViewController != null)
			{
				_itemMoveViewController.BuyEnabled(IsItemPlacementValid());
			}
		}

		/// <summary>
		/// Every slot under the cell is on the board and free of the others; a wall decoration's are
		/// free tiles of the wall.
		/// </summary>
		public bool IsItemPlacementValid()
		{
			var onWall = GetComponent<WallDecoBlock>() != null;
			return Footprint.All(slot => onWall ? BoardManager.Instance.IsFreeWall(slot.x, slot.y, this) : BoardManager.Instance.IsFree(slot.x, slot.y, this));
		}

		public bool IsPlacedInWorld()
		{
			return BoardManager.Instance.IsOnBoard(this);
		}

		/// <summary>
		/// Puts a new cell on the board where it stands: one from storage is taken from there, any
		/// other is bought for its price. Refused where it does not fit or without the currency.
		/// </summary>
		public bool AddItem()
		{
			var itemMessage = AppItemList.Instance.LoadById(ItemId);
			var fromStorage = BoardStorageManager.Instance.HasItem(ItemId);
			if (IsPlacedInWorld() || !IsItemPlacementValid()
				|| (!fromStorage && !Belsavel.Currency.CurrencyManager.Instance.SpendCurrency(itemMessage.GetCurrencyCost(), itemMessage.GetCurrencyType())))
			{
				return false;
			}
			if (fromStorage)
			{
				BoardStorageManager.Instance.UnstoreItem(ItemId, 1);
			}
			Belsavel.Core.ChangeEvents.ChangeEventController.Instance.AddChangeEvent(new Belsavel.Game.ChangeEvents.PlaceCellChangeEventMessage(CellId, ItemId, Place.x, Place.y, Place.rotation, fromStorage));
			_committedPlace = Place;
			BoardManager.Instance.AddCellToBoard(this);
			return true;
		}

		public void RemoveItem()
		{
			_removed = true;
			Destroy(gameObject);
		}

		public bool IsItemRemoved()
		{
			return _removed;
		}

		/// <summary>
		/// A cell of the board keeps where it was moved to.
		/// </summary>
		public bool CommitPosition()
		{
			if (!IsPlacedInWorld() || !IsItemPlacementValid())
			{
				return false;
			}
			if (Place != _committedPlace)
			{
				Belsavel.Core.ChangeEvents.ChangeEventController.Instance.AddChangeEvent(new Belsavel.Game.ChangeEvents.MoveCellChangeEventMessage(CellId, Place.x, Place.y, Place.rotation));
				var to = new TransformData(transform);
				var moved = Place;
				Place = _committedPlace;
				var from = new TransformData(transform);
				Place = _committedPlace = moved;
				CellTransformDidChange(this, from, to);
			}
			return true;
		}

		public void ResetPosition()
		{
			Place = _committedPlace;
		}

		/// <summary>
		/// The move panel stands beside the edited cell: it buys a new one where it stands, turns it,
		/// or puts it back.
		/// </summary>
		void DidEnterCellEditMode()
		{
			_itemMoveViewController = new ItemMoveViewController(this);
			_itemMoveViewController.Present(Belsavel.UI.ViewPresentation.Immediate);
		}

		void WillLeaveCellEditMode()
		{
			if (_itemMoveViewController != null)
			{
				_itemMoveViewController.Dismiss();
				_itemMoveViewController = null;
			}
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
