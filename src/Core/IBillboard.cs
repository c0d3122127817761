/*
 * An object that refreshes its billboard state when UpdateBillboard is called.
 */
namespace Belsavel.Core
{
    public interface IBillboard
    {
        void UpdateBillboard();
    }
}
