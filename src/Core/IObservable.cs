namespace Belsavel.Core
{
    // Typed after the example in 
    // http://www.introtorx.com/Content/v1.0.10621.0/02_KeyTypes.html#IObservable
    public interface IObservable<out T> // out specifier allows for generic variance
    {
        /// <summary>
        /// This shares its name with System.IObservable; inside Belsavel.Core, this one is the one
        /// chosen.
        /// </summary>
        System.IDisposable Subscribe(IObserver<T> observer); // Notice that there is only a single method now
    }
}
