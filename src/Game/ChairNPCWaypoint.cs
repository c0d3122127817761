/*
 * Keeps a chair's seat as a waypoint that Reserve claims for a customer on its way and arrival
 * claims too; leaving frees it only for its occupant. The seat is free only while unclaimed and a
 * table stands beside it.
 */
using Belsavel.CellBoard.NPCs;
using UnityEngine;

namespace Belsavel.Game
{
	/// <summary>
	/// The seat of a chair: one customer at a time, from the moment one heads for it until it goes.
	/// </summary>
	public class ChairNPCWaypoint : NPCWaypoint
	{
		public ChairCellBehaviour Chair { get; private set; }

		public NPC Occupant { get; private set; }

		public TableCellBehaviour Table
		{
			get { return Chair.Table; }
		}

		public bool IsFree
		{
			// The table is searched for again on each read, so a seat stops being free once its
			// table is moved away.
			get { return Occupant == null && Table != null; }
		}

		public static ChairNPCWaypoint MakeWaypoint(ChairCellBehaviour chair)
		{
			var waypointObject = new GameObject("Chair Waypoint");
			waypointObject.transform.SetParent(chair.transform);
			waypointObject.transform.localPosition = Vector3.zero;
			var waypoint = waypointObject.AddComponent<ChairNPCWaypoint>();
			waypoint.waypointType = NPCWaypointType.Chair;
			waypoint.Chair = chair;
			return waypoint;
		}

		public void Reserve(NPC npc)
		{
			Occupant = npc;
		}

		public override void OnNPCArrivedToMe(NPC npc)
		{
			Occupant = npc;
			base.OnNPCArrivedToMe(npc);
		}

		public override void OnNPCLeftMe(NPC npc)
		{
			// Another NPC passing through must not free a seat reserved for someone else.
			if (Occupant == npc)
			{
				Occupant = null;
			}
			base.OnNPCLeftMe(npc);
		}
	}
}
