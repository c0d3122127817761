/*
 * Read-only error text, finished flag and progress of an asynchronous request.
 */
using System;

namespace Belsavel.Core
{
	public interface IAsyncRequest
	{
		string Error { get; }
		bool IsFinished { get; }
		float Progress { get; }
	}
}
