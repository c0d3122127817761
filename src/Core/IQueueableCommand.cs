/*
 * Processes the command with a callback passed in for moving on to the next process.
 */
using System;

namespace Belsavel.Core
{
	public interface IQueueableCommand
	{
		void Process(Action doNextProcessCallback);
	}
}
