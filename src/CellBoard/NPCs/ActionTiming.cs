/*
 * Four points in the enter and exit lifecycle of a state or state machine.
 */
namespace Belsavel.CellBoard.NPCs
{
	public enum ActionTiming
	{
		OnStateEnter,
		OnStateMachineEnter,
		OnStateExit,
		OnStateMachineExit,
	}
}
