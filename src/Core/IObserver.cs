/*
 * Receives values of type T, plus a completion signal and an error signal.
 */
namespace Belsavel.Core
{
    public interface IObserver<in T>
    {
        void OnCompleted();
        void OnError(System.Exception exception);
        void OnNext(T value);
    }
}
