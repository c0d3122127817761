/*
 * Four ways a navigation can be interrupted: pause, resume, restart or stop.
 */
namespace Belsavel.CellBoard.NPCs
{
	public enum NavigationInterruptMode
	{
		Pause,
		Resume,
		Restart,
		Stop
	}
}
