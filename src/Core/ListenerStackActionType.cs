/*
 * Listener stack operations with explicit values: Push 0, Pop 1 and Remove 2.
 */
namespace Belsavel.Core
{
	public enum ListenerStackActionType
	{
		Push		= 0,
		Pop			= 1,
		Remove		= 2
	}
}
