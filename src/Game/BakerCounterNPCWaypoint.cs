/*
 * Makes the spot where the baker stands to put food on a counter: a child object of the counter,
 * marked as a baker-counter waypoint, linked back to that counter.
 */
using Belsavel.CellBoard.NPCs;
using UnityEngine;

namespace Belsavel.Game
{
	/// <summary>
	/// Where the baker stands to put food on a counter.
	/// </summary>
	public class BakerCounterNPCWaypoint : NPCWaypoint
	{
		public CounterCellBehaviour Counter { get; private set; }

		/// <summary>
		/// The caller picks the object's name, unlike the appliance waypoint, whose name is fixed.
		/// </summary>
		public static BakerCounterNPCWaypoint MakeWaypoint(string name, CounterCellBehaviour counter)
		{
			var waypointObject = new GameObject(name);
			waypointObject.transform.SetParent(counter.transform);
			// The spot sits at the counter's own origin, with no offset.
			waypointObject.transform.localPosition = Vector3.zero;
			var waypoint = waypointObject.AddComponent<BakerCounterNPCWaypoint>();
			waypoint.waypointType = NPCWaypointType.BakerCounter;
			waypoint.Counter = counter;
			return waypoint;
		}
	}
}
