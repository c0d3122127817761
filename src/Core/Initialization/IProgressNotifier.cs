/*
 * Raises progress updates with a float value, and a completion event; both carry the notifier
 * itself.
 */
using System;

namespace Belsavel.Core.Initialization
{
	public interface IProgressNotifier
	{
		event Action<IProgressNotifier, float> ProgressUpdatedEvent;

		event Action<IProgressNotifier> ProgressCompleteEvent;
	}
}
