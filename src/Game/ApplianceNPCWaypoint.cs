/*
 * Makes the spot where the baker stands to work at an appliance. The spot is a new child object of
 * the appliance, marked as an appliance waypoint, and it keeps a link back to that appliance.
 */
using Belsavel.CellBoard.NPCs;
using UnityEngine;

namespace Belsavel.Game
{
	/// <summary>
	/// Where the baker stands to work at an appliance.
	/// </summary>
	public class ApplianceNPCWaypoint : NPCWaypoint
	{
		/// <summary>
		/// Set only by MakeWaypoint, so the baker's logic can reach the appliance from the waypoint
		/// it walks to.
		/// </summary>
		public CookingCellBehaviour Appliance { get; private set; }

		public static ApplianceNPCWaypoint MakeWaypoint(CookingCellBehaviour appliance)
		{
			var waypointObject = new GameObject("ApplianceWaypoint");
			waypointObject.transform.SetParent(appliance.transform);
			// Local (0, 0, -1) is one unit back along the appliance's forward axis. Because the
			// object is parented, the spot moves and turns with the appliance.
			waypointObject.transform.localPosition = Vector3.forward * -1.0f;
			var waypoint = waypointObject.AddComponent<ApplianceNPCWaypoint>();
			waypoint.waypointType = NPCWaypointType.Appliance;
			waypoint.Appliance = appliance;
			return waypoint;
		}
	}
}
