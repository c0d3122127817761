/*
 * A byte-array serializable change event that exposes its ChangeEventMessage.
 */
namespace Belsavel.Core.ChangeEvents
{
    public interface IChangeEvent : ISerializableByteArray
    {
        ChangeEventMessage ChangeEventMessage { get; }
    }
}
