/*
 * Links the order board cell's animator to the board's state. On Awake the cell hands itself to
 * each state behaviour on the animator, subscribes to state updates and applies the current state
 * at once. Taps on the cell raise OrderBoardWasTapped.
 */
using System;
using UnityEngine;

namespace Belsavel.Game.OrderBoard
{
	/// <summary>
	/// The order board cell: its animator follows the board's state, and the behaviours of that
	/// state take the cell's taps.
	/// </summary>
	[RequireComponent(typeof(AppCell))]
	[RequireComponent(typeof(Animator))]
	public class OrderBoardBehaviour : MonoBehaviour
	{
		private const string kStateParameter = "OrderBoardState";

		/// <summary>
		/// Starts with an empty handler, so raising it needs no null check.
		/// </summary>
		public event Action OrderBoardWasTapped = delegate { };

		private AppCell _cell;
		private Animator _animator;

		public AppItemMessage ItemMessage
		{
			get { return AppItemList.Instance.LoadById(_cell.ItemId); }
		}

		public Transform Pivot
		{
			get { return _cell.pivot; }
		}

		private void Awake()
		{
			_cell = GetComponent<AppCell>();
			_animator = GetComponent<Animator>();
			foreach (var state in _animator.GetBehaviours<OrderBoardStateMachineBehaviour>())
			{
				state.OrderBoardCell = this;
			}
			OrderBoardManager.OrderBoardStateUpdated += HandleOrderBoardStateUpdated;
			HandleOrderBoardStateUpdated(OrderBoardManager.Instance.GetCurrentState());
		}

		private void OnDestroy()
		{
			OrderBoardManager.OrderBoardStateUpdated -= HandleOrderBoardStateUpdated;
		}

		private void HandleOrderBoardStateUpdated(OrderBoardState state)
		{
			// The state's integer value drives the OrderBoardState animator parameter.
			_animator.SetInteger(kStateParameter, (int)state);
		}

		private void OnObjectTapEnded()
		{
			OrderBoardWasTapped();
		}
	}
}
