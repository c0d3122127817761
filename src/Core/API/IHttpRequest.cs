/*
 * An HTTP request that is started with Start, stepped as an IEnumerator and disposed, and read for
 * bytes, status code, error and progress.
 */
using System;
using System.IO;
using System.Collections;

namespace Belsavel.Core.API
{
	public interface IHttpRequest : IDisposable, IEnumerator
	{
		MemoryStream ByteStream { get; }
		byte[] Bytes { get; }
		string ErrorMessage { get; }
		int StatusCode { get; }
		bool HasError { get; }
		float Progress { get; }

		void Start();
	}
}
