/*
 * Exposes the underlying ExpansionMessage through the read-only BaseExpansion property.
 */
namespace Belsavel.CellBoard
{
	public interface IExpansionMessage
	{
		ExpansionMessage BaseExpansion { get; }
	}
}
