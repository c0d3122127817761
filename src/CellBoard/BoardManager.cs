using System;
using System.Collections.Generic;
using System.Linq;
using Belsavel.Core;
using Belsavel.Events;
using Belsavel.Game;
using Belsavel.GameModes;
using UnityEngine;

namespace Belsavel.CellBoard
{
	/// <summary>
	/// Builds the board from the user's board data whenever the game context brings it, and keeps
	/// its grid: a slot is free when it is on the board and no cell stands on it. Grid slot (x, y)
	/// is at (x, 0, y). The floor has a tile under each slot, the wall one behind each slot of the
	/// back row; picking a wall item in the shop has the walls edited.
	/// </summary>
	public class BoardManager : Singleton<BoardManager>, IEventListener
	{
		private const string kWallPrefab = "Cells/Wall";
		private const string kGroundPrefab = "Cells/Ground";

		public static event Action<List<Cell>> OnInitialCellsAddedToBoard = delegate {};
		public static event Action<Cell> OnCellAddedToBoard = delegate {};
		public static event Action<Cell> OnCellRemovedFromBoard = delegate {};

		private readonly List<Cell> _cells = new List<Cell>();

		private GameObject _walls;
		private GameObject _ground;

		void Awake()
		{
			GameContextController.OnGameContextUpdated += HandleOnGameContextUpdated;
			AttachToEvents();
		}

		protected override void OnDestroy()
		{
			base.OnDestroy();
			GameContextController.OnGameContextUpdated -= HandleOnGameContextUpdated;
			DetachFromEvents();
		}

		public void AttachToEvents()
		{
			EventManager.AttachListenerToEvent(new EnterWallEditModeEvent(0), this);
			EventManager.AttachListenerToEvent(new InstantiateWallDecoItemEvent(0, null), this);
		}

		public void DetachFromEvents()
		{
			EventManager.DetachListenerForEvent(new EnterWallEditModeEvent(0), this);
			EventManager.DetachListenerForEvent(new InstantiateWallDecoItemEvent(0, null), this);
		}

		/// <summary>
		/// A wall decoration picked in the shop is made off the board, on a wall tile.
		/// </summary>
		public void OnEventReceived(IEvent eventReceived)
		{
			if (eventReceived is InstantiateWallDecoItemEvent wallDeco)
			{
				BoardCellFactory.Instance.CreateOffBoardCell(wallDeco.ItemId, cell => wallDeco.Callback(cell.GetComponent<WallDecoBlock>()));
				return;
			}
			WallEditMode.ItemId = ((EnterWallEditModeEvent)eventReceived).ItemId;
			GameModeManager.Instance.EnableGameMode<WallEditMode>(_walls.GetComponents<WallEditModeHandler>());
		}

		/// <summary>
		/// The wall behind the back row and a floor tile under each slot, each under its own root,
		/// whose handler runs the mode that edits them.
		/// </summary>
		private void BuildWallAndFloor()
		{
			Destroy(_walls);
			Destroy(_ground);
			_walls = new GameObject("Walls");
			_walls.AddComponent<WallEditModeHandler>();
			_ground = new GameObject("Ground");
			_ground.AddComponent<GroundEditModeHandler>();
			for (int x = 0; x < Board.width; x++)
			{
				Instantiate(Resources.Load<GameObject>(kWallPrefab), _walls.transform).GetComponent<WallBlock>().Setup(x, Board.height);
				for (int y = 0; y < Board.height; y++)
				{
					Instantiate(Resources.Load<GameObject>(kGroundPrefab), _ground.transform).GetComponent<GroundBlock>().Setup(x, y);
				}
			}
		}

		private BoardMessage Board
		{
			get { return SharedBoard.Instance.Data ?? new BoardMessage(); }
		}

		public Vector3 Center
		{
			get { return new Vector3((Board.width - 1) * 0.5f, 0f, (Board.height - 1) * 0.5f); }
		}

		void HandleOnGameContextUpdated(Dictionary<string, object> updatedKeys)
		{
			if (!updatedKeys.ContainsKey(SharedBoard.Instance.propertyName))
			{
				return;
			}
			foreach (var cell in _cells)
			{
				CellRegistry.Instance.Remove(cell);
				Destroy(cell.gameObject);
			}
			_cells.Clear();
			foreach (var cellInfo in Board.cells)
			{
				var cell = BoardCellFactory.Instance.CreateCell(cellInfo);
				if (cell != null)
				{
					_cells.Add(cell);
				}
			}
			BuildWallAndFloor();
			OnInitialCellsAddedToBoard(_cells.ToList());
			EventManager.BroadcastEvent(ChangePopulationEvent.GetSharedEvent());
		}

		/// <summary>
		/// Places a new cell on the board.
		/// </summary>
		public Cell AddCell(ICellMessage cellInfo)
		{
			var cell = BoardCellFactory.Instance.CreateCell(cellInfo);
			if (cell != null)
			{
				_cells.Add(cell);
				OnCellAddedToBoard(cell);
				EventManager.BroadcastEvent(ChangePopulationEvent.GetSharedEvent());
			}
			return cell;
		}

		/// <summary>
		/// A cell made off the board, such as one from the shop, joins it and the user's board.
		/// </summary>
		public void AddCellToBoard(Cell cell)
		{
			_cells.Add(cell);
			Board.cells.Add((AppCellInfoMessage)cell.CellInfo);
			OnCellAddedToBoard(cell);
			if (cell.GetComponent<WallDecoBlock>() != null)
			{
				BoardWallFeature.AddWallDeco(cell);
			}
			EventManager.BroadcastEvent(ChangePopulationEvent.GetSharedEvent());
		}

		public bool IsOnBoard(Cell cell)
		{
			return _cells.Contains(cell);
		}

		/// <summary>
		/// What the board's items bring together.
		/// </summary>
		public int getNumberOfPopulation()
		{
			return _cells.Sum(cell => AppItemList.Instance.LoadById(cell.ItemId).CellBoardItem.population);
		}

		public bool IsOnBoard(int x, int y)
		{
			return x >= 0 && y >= 0 && x < Board.width && y < Board.height;
		}

		public bool IsFree(int x, int y)
		{
			return IsFree(x, y, null);
		}

		/// <summary>
		/// Free of every cell but the one given.
		/// </summary>
		public bool IsFree(int x, int y, Cell except)
		{
			return IsOnBoard(x, y) && !_cells.Any(cell => cell != except && cell.Footprint.Contains((x, y)));
		}

		/// <summary>
		/// A tile of the wall, behind the back row, on which no decoration hangs but the one given.
		/// </summary>
		public bool IsFreeWall(int x, int y, Cell except)
		{
			return x >= 0 && x < Board.width && y == Board.height && !_cells.Any(cell => cell != except && cell.Footprint.Contains((x, y)));
		}

		public Vector3 SlotPosition(int x, int y)
		{
			return new Vector3(x, 0f, y);
		}

		/// <summary>
		/// The slot under a point of the board.
		/// </summary>
		public (int x, int y) SlotAt(Vector3 position)
		{
			return (Mathf.RoundToInt(position.x), Mathf.RoundToInt(position.z));
		}

		/// <summary>
		/// Where the cell stands: the middle of the slots it covers.
		/// </summary>
		public Vector3 CellPosition(Cell cell)
		{
			var slots = cell.Footprint.ToList();
			return new Vector3((float)slots.Average(slot => slot.x), 0f, (float)slots.Average(slot => slot.y));
		}

		public List<Vector3> FreeSlotPositions()
		{
			var free = new List<Vector3>();
			for (int x = 0; x < Board.width; x++)
			{
				for (int y = 0; y < Board.height; y++)
				{
					if (IsFree(x, y))
					{
						free.Add(SlotPosition(x, y));
					}
				}
			}
			return free;
		}

		public List<Vector3> FreeWallSlotPositions()
		{
			return Enumerable.Range(0, Board.width).Where(x => IsFreeWall(x, Board.height, null)).Select(x => SlotPosition(x, Board.height)).ToList();
		}
	}
}
