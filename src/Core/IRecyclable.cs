/*
 * Notified when an instance is stored and when it is reused.
 */
namespace Belsavel.Core
{
    public interface IRecyclable
    {
        void OnReuse();

        void OnStore();
    }
}
