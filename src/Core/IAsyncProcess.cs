/*
 * A process begun with Start that reports through its OnComplete event.
 */
namespace Belsavel.Core
{
	public interface IAsyncProcess
	{
		event AsyncProcessor.OnCompleteAction OnComplete;
		void Start();
	}
}
