// Part of the stand-in for the Windows Runtime.
using System;
using System.IO;
using System.Threading.Tasks;
using Windows.Foundation;
using Windows.Storage.Streams;
using Windows.Web.Http.Headers;

namespace Windows.Web.Http
{
	/// <summary>A body read from a stream (once).</summary>
	public sealed class HttpStreamContent : IHttpContent, IHttpContentSource
	{
		private readonly HttpContentBody _body;
		private readonly IInputStream _content;

		public HttpStreamContent(IInputStream content)
		{
			_content = content ?? throw new ArgumentNullException(nameof(content));
			_body = new HttpContentBody(ct => Task.FromResult(content.AsStreamForRead()));
		}

		HttpContentBody IHttpContentSource.Body => _body;

		public HttpContentHeaderCollection Headers => _body.Headers;
		public IAsyncOperationWithProgress<IInputStream, ulong> ReadAsInputStreamAsync() => _body.ReadAsInputStreamAsync();
		public IAsyncOperationWithProgress<string, ulong> ReadAsStringAsync() => _body.ReadAsStringAsync();
		/// <summary>
		/// The Windows Runtime class also offers BufferAllAsync, TryComputeLength and
		/// WriteToStreamAsync, which this stub leaves out.
		/// </summary>
		public IAsyncOperationWithProgress<IBuffer, ulong> ReadAsBufferAsync() => _body.ReadAsBufferAsync();

		public void Dispose()
		{
			_body.Dispose();
			_content.Dispose();
		}
	}
}
