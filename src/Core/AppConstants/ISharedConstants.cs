/*
 * Exposes a SharedConstantsMessage through the read-only SharedConstants property.
 */
namespace Belsavel.Core.AppConstants
{
    public interface ISharedConstants
    {
        SharedConstantsMessage SharedConstants { get; }
    }
}
