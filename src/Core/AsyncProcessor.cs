namespace Belsavel.Core
{
	/// <summary>
	/// Runs an IAsyncProcess, which reports its end through OnCompleteAction.
	/// </summary>
	public class AsyncProcessor
	{
		public delegate void OnCompleteAction();
	}
}
