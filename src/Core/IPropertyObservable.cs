namespace Belsavel.Core
{
    // Typed after the example in 
    // http://www.introtorx.com/Content/v1.0.10621.0/02_KeyTypes.html#IObservable
    public interface IPropertyObservable<out T> // out specifier allows for generic variance
    {
        /// <summary>
        /// Same shape as IObservable, but subscribers are property observers.
        /// </summary>
        System.IDisposable Subscribe(IPropertyObserver<T> observer); // Notice that there is only a single method now
    }
}
