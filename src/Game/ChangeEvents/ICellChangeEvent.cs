using Belsavel.Core.ChangeEvents;

namespace Belsavel.Game.ChangeEvents
{
	/// <summary>
	/// A change event that acts on one board cell.
	/// </summary>
	public interface ICellChangeEvent : IChangeEvent
	{
		CellChangeEventMessage CellChangeEventMessage { get; }
	}
}
