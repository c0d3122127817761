/*
 * The same four members, in the same order, as ActionTiming.
 */
namespace Belsavel.Core
{
	public enum SetParameterTiming
	{
		OnStateEnter,
		OnStateMachineEnter,
		OnStateExit,
		OnStateMachineExit,
	}
}
