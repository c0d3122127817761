using System;
using System.IO;
using System.Net;

namespace Belsavel.Core.API
{
	/// <summary>
	/// An HTTP POST over .NET's HttpWebRequest. Start sends the body and reads the whole answer,
	/// so the request is done when Start returns.
	/// </summary>
	public class HttpRequest : IHttpRequest
	{
		private const int kTimeoutMilliseconds = 10000;

		private readonly string _url;
		private readonly byte[] _body;
		private bool _waited;

		public HttpRequest(string url, byte[] body)
		{
			_url = url;
			_body = body;
		}

		public MemoryStream ByteStream { get; private set; }
		public byte[] Bytes { get { return ByteStream == null ? null : ByteStream.ToArray(); } }
		public string ErrorMessage { get; private set; }
		public int StatusCode { get; private set; }
		public bool HasError { get { return ErrorMessage != null; } }
		public float Progress { get; private set; }
		public object Current { get { return null; } }

		public void Start()
		{
#pragma warning disable SYSLIB0014
			var request = (HttpWebRequest)WebRequest.Create(_url);
#pragma warning restore SYSLIB0014
			request.Method = "POST";
			request.ContentType = "application/octet-stream";
			request.Timeout = kTimeoutMilliseconds;
			// A fresh connection each time: a kept one may outlive the server that it went to.
			request.KeepAlive = false;
			try
			{
				using (var stream = request.GetRequestStream())
				{
					stream.Write(_body, 0, _body.Length);
				}
				using (var response = (HttpWebResponse)request.GetResponse())
				{
					Read(response);
				}
			}
			catch (WebException e)
			{
				ErrorMessage = e.Message;
				var response = e.Response as HttpWebResponse;
				if (response != null)
				{
					Read(response);
				}
			}
			Progress = 1f;
		}

		private void Read(HttpWebResponse response)
		{
			StatusCode = (int)response.StatusCode;
			ByteStream = new MemoryStream();
			using (var stream = response.GetResponseStream())
			{
				stream.CopyTo(ByteStream);
			}
		}

		/// <summary>
		/// A coroutine that yields the request goes on at the next frame, as after a network's
		/// delay, though Start has finished it.
		/// </summary>
		public bool MoveNext()
		{
			_waited = !_waited;
			return _waited;
		}

		public void Reset()
		{
			throw new NotSupportedException();
		}

		public void Dispose()
		{
			if (ByteStream != null)
			{
				ByteStream.Dispose();
			}
		}
	}
}
