using System;
using System.Collections;
using System.Linq;
using Belsavel.Game;
using UnityEngine;

namespace Belsavel.CellBoard.NPCs
{
	/// <summary>
	/// A character that walks the board: the baker and the customers. It walks straight from
	/// waypoint to waypoint at the constants' pace, and stands still while navigation is paused.
	/// </summary>
	public class NPC : MonoBehaviour
	{
		private const float kArrivedDistance = 0.01f;

		public static event Action<NPC> GameObjectDestroyedEvent = delegate {};

		protected Animator _animator;

		public NPCWaypoint CurrentWaypoint { get; private set; }

		void Awake()
		{
			BoardManager.OnCellAddedToBoard += HandleCellAddedToBoard;
			HandleAwake();
			SetupStateMachine();
		}

		protected virtual void HandleAwake()
		{
		}

		/// <summary>
		/// The animator of the NPC's prefab runs its behaviour; the NPC hands itself to the states.
		/// </summary>
		protected virtual void SetupStateMachine()
		{
			_animator = GetComponent<Animator>();
			if (_animator == null)
			{
				return;
			}
			foreach (var state in _animator.GetBehaviours<NPCStateMachineBehaviour>())
			{
				state.NPC = this;
			}
		}

		protected virtual void HandleNPCDestroy()
		{
		}

		protected virtual void HandleCellPlacedOnTopOfNPC(Cell cell)
		{
		}

		private void HandleCellAddedToBoard(Cell cell)
		{
			if (cell.Footprint.Contains(BoardManager.Instance.SlotAt(transform.position)))
			{
				HandleCellPlacedOnTopOfNPC(cell);
			}
		}

		/// <summary>
		/// Takes the NPC off the board.
		/// </summary>
		public void DestroyNPC()
		{
			HandleNPCDestroy();
			Destroy(gameObject);
		}

		/// <summary>
		/// Walks to the waypoint, and calls back there.
		/// </summary>
		public void GoToWaypoint(NPCWaypoint waypoint, Action onArrived)
		{
			StopAllCoroutines();
			StartCoroutine(GoTo(waypoint, onArrived));
		}

		private IEnumerator GoTo(NPCWaypoint waypoint, Action onArrived)
		{
			yield return WalkToWaypoint(waypoint);
			onArrived();
		}

		/// <summary>
		/// Units a second: a step's size at the steps a second.
		/// </summary>
		private static float Speed
		{
			get { return AppConstants.Instance.AvatarStepSize * AppConstants.Instance.AvatarStepFrequency; }
		}

		/// <summary>
		/// Leaves the waypoint it stands at and walks to the next, which is told of the arrival.
		/// </summary>
		protected IEnumerator WalkToWaypoint(NPCWaypoint waypoint)
		{
			if (CurrentWaypoint != null)
			{
				CurrentWaypoint.OnNPCLeftMe(this);
			}
			CurrentWaypoint = null;
			yield return WalkTo(waypoint.transform.position);
			ArriveAt(waypoint);
		}

		protected void ArriveAt(NPCWaypoint waypoint)
		{
			CurrentWaypoint = waypoint;
			waypoint.OnNPCArrivedToMe(this);
		}

		protected IEnumerator WalkTo(Vector3 position)
		{
			while (Vector3.Distance(transform.position, position) > kArrivedDistance)
			{
				if (!NPCEventManager.IsNavigationPaused)
				{
					var step = Speed * Time.deltaTime;
					var distance = Vector3.Distance(transform.position, position);
					transform.position = distance <= step ? position : Vector3.Lerp(transform.position, position, step / distance);
				}
				yield return null;
			}
		}

		/// <summary>
		/// The cleanup runs as the NPC is destroyed, on OnDisable, which the baker's own OnDestroy
		/// does not hide.
		/// </summary>
		void OnDisable()
		{
			BoardManager.OnCellAddedToBoard -= HandleCellAddedToBoard;
			GameObjectDestroyedEvent(this);
		}
	}
}
