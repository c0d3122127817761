/*
 * Exposes the base EntityMessage through a read-only property.
 */
namespace Belsavel.Items
{
	public interface IEntityMessage
	{
		EntityMessage BaseEntity { get; }
	}
}
