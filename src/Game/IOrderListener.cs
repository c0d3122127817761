/*
 * Supplies the next order ticket for a given order slot id.
 */
namespace Belsavel.Game
{
	public interface IOrderListener
	{
		AppOrderSlot GetNextTicket(int slotId);
	}
}
