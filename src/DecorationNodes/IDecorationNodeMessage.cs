/*
 * Exposes the base DecorationNodeMessage through a read-only property.
 */
namespace Belsavel.DecorationNodes
{
    public interface IDecorationNodeMessage
    {
        DecorationNodeMessage BaseDecorationNodeMessage { get; }
    }
}
