/*
 * Exposes the underlying CellMessage through the read-only BaseCell property.
 */
namespace Belsavel.CellBoard
{
	public interface ICellMessage
	{
		CellMessage BaseCell { get; }
	}
}
