// Part of the stand-in for the Windows Runtime.
using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using Windows.Foundation;
using Windows.Storage.Streams;
using Windows.Web.Http.Headers;

namespace Windows.Web.Http
{
	/// <summary>The body of a received response: bytes already read, or the response stream.</summary>
	internal sealed class ReceivedHttpContent : IHttpContent, IHttpContentSource
	{
		private readonly HttpContentBody _body;
		private readonly IDisposable _owner;

		public ReceivedHttpContent(byte[] bytes, IDisposable owner)
		{
			_body = new HttpContentBody(bytes);
			_owner = owner;
		}

		public ReceivedHttpContent(Func<CancellationToken, Task<Stream>> open, IDisposable owner)
		{
			_body = new HttpContentBody(open);
			_owner = owner;
		}

		HttpContentBody IHttpContentSource.Body => _body;

		public HttpContentHeaderCollection Headers => _body.Headers;
		public IAsyncOperationWithProgress<IInputStream, ulong> ReadAsInputStreamAsync() => _body.ReadAsInputStreamAsync();
		public IAsyncOperationWithProgress<string, ulong> ReadAsStringAsync() => _body.ReadAsStringAsync();
		public IAsyncOperationWithProgress<IBuffer, ulong> ReadAsBufferAsync() => _body.ReadAsBufferAsync();

		public void Dispose()
		{
			_body.Dispose();
			_owner?.Dispose();
		}
	}
}
