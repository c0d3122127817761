/*
 * Attaches to events, receives each IEvent, and detaches from events.
 */
namespace Belsavel.Events
{
    public interface IEventListener
    {
        void AttachToEvents();
        void OnEventReceived(IEvent eventReceived);
        void DetachFromEvents();
    }
}
