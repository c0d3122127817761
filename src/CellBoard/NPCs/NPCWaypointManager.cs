using System.Collections.Generic;
using System.Linq;

namespace Belsavel.CellBoard.NPCs
{
	/// <summary>
	/// The waypoints on the board, by type.
	/// </summary>
	public static class NPCWaypointManager
	{
		private static readonly List<NPCWaypoint> _waypoints = new List<NPCWaypoint>();

		public static void Add(NPCWaypoint waypoint)
		{
			_waypoints.Add(waypoint);
		}

		public static void Remove(NPCWaypoint waypoint)
		{
			_waypoints.Remove(waypoint);
		}

		/// <summary>
		/// The open waypoints of the type: those enabled on active objects.
		/// </summary>
		public static NPCWaypoint[] GetWaypointsOfType(NPCWaypointType waypointType)
		{
			return _waypoints.Where(waypoint => waypoint != null && waypoint.isActiveAndEnabled && waypoint.waypointType == waypointType).ToArray();
		}

		/// <summary>
		/// The first waypoint of the type, or null.
		/// </summary>
		public static NPCWaypoint GetAnyWaypointOfType(NPCWaypointType waypointType)
		{
			return GetWaypointsOfType(waypointType).FirstOrDefault();
		}
	}
}
