/*
 * Reports a selection mode as a string.
 */
namespace Belsavel.InputHandling
{
	public interface ISelectionMode
	{
		string SelectionMode { get; }
	}
}
