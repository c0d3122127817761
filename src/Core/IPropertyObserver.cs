/*
 * Like IObserver, but OnNext also receives a property value, and the observer names the property
 * it observes.
 */
namespace Belsavel.Core
{
    public interface IPropertyObserver<in T>
    {
        void OnCompleted();
        void OnError(System.Exception exception);
        void OnNext(T value, object propertyValue);
        string GetObservedProperty();
    }
}
