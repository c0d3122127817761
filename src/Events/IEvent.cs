/*
 * An event identified by the string that GetEventIdentifier returns.
 */
namespace Belsavel.Events
{
    public interface IEvent
    {
        string GetEventIdentifier();
    }
}
