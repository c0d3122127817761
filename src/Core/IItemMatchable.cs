/*
 * A matchable object that also reports an integer item id.
 */
namespace Belsavel.Core
{
    public interface IItemMatchable : IMatchable
    {
        int ItemId { get; }
    }
}
