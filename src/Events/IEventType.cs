/*
 * Internal to the assembly; gives an event type's string identifier.
 */
namespace Belsavel.Events
{
    internal interface IEventType
    {
        string GetEventIdentifier();
    }
}
