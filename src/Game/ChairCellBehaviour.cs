using System.Collections.Generic;
using System.Linq;
using Belsavel.CellBoard;
using Belsavel.CellBoard.NPCs;
using UnityEngine;

namespace Belsavel.Game
{
	/// <summary>
	/// A chair: its seat, and the table beside it that customers eat at.
	/// </summary>
	[RequireComponent(typeof(Cell))]
	public class ChairCellBehaviour : MonoBehaviour
	{
		public List<NPCWaypoint> waypoints = new List<NPCWaypoint>();

		void Awake()
		{
			waypoints.Add(ChairNPCWaypoint.MakeWaypoint(this));
		}

		/// <summary>
		/// The table beside the chair, or null.
		/// </summary>
		public TableCellBehaviour Table
		{
			get
			{
				var chair = GetComponent<Cell>();
				return Object.FindObjectsOfType<TableCellBehaviour>().FirstOrDefault(table => table.IsBeside(chair));
			}
		}
	}
}
