using System;
using UnityEngine;

namespace Belsavel.CellBoard.NPCs
{
	/// <summary>
	/// A place on the board that NPCs walk to, such as the door's entry; it tells who arrives and
	/// who leaves.
	/// </summary>
	public class NPCWaypoint : MonoBehaviour
	{
		public NPCWaypointType waypointType;

		public event Action<NPCWaypoint, NPC> OnNPCArrivedToWaypoint = delegate {};
		public event Action<NPCWaypoint, NPC> OnNPCLeftWaypoint = delegate {};

		/// <summary>
		/// A child of the parent, listed with the waypoint manager while it exists.
		/// </summary>
		public static NPCWaypoint MakeWaypoint(NPCWaypointType waypointType, string name, Transform parent)
		{
			var waypointObject = new GameObject(name);
			waypointObject.transform.SetParent(parent);
			waypointObject.transform.localPosition = Vector3.zero;
			var waypoint = waypointObject.AddComponent<NPCWaypoint>();
			waypoint.waypointType = waypointType;
			return waypoint;
		}

		void Awake()
		{
			NPCWaypointManager.Add(this);
		}

		void OnDestroy()
		{
			NPCWaypointManager.Remove(this);
		}

		public virtual void OnNPCArrivedToMe(NPC npc)
		{
			OnNPCArrivedToWaypoint(this, npc);
		}

		public virtual void OnNPCLeftMe(NPC npc)
		{
			OnNPCLeftWaypoint(this, npc);
		}

		/// <summary>
		/// Whether a board cell stands on the waypoint.
		/// </summary>
		public bool IsInsideCell()
		{
			var slot = BoardManager.Instance.SlotAt(transform.position);
			return BoardManager.Instance.IsOnBoard(slot.x, slot.y) && !BoardManager.Instance.IsFree(slot.x, slot.y);
		}

		/// <summary>
		/// A waypoint with a cell on it is closed to NPCs: it is disabled until the cell moves.
		/// </summary>
		public virtual void UpdateState()
		{
			enabled = !IsInsideCell();
		}
	}
}
