// Part of the stand-in for the Windows Runtime.
using System;
using System.Text;
using Windows.Foundation;
using Windows.Storage.Streams;
using Windows.Web.Http.Headers;

namespace Windows.Web.Http
{
	/// <summary>A text body, sent as UTF-8 with "text/plain; charset=UTF-8".</summary>
	public sealed class HttpStringContent : IHttpContent, IHttpContentSource
	{
		private readonly HttpContentBody _body;

		/// <summary>
		/// The Windows Runtime class also takes an encoding and a media type; this stub has only
		/// this constructor.
		/// </summary>
		public HttpStringContent(string content)
		{
			if (content == null) throw new ArgumentNullException(nameof(content));
			_body = new HttpContentBody(Encoding.UTF8.GetBytes(content));
			_body.Headers.ContentType = new HttpMediaTypeHeaderValue("text/plain") { CharSet = "UTF-8" };
		}

		HttpContentBody IHttpContentSource.Body => _body;

		public HttpContentHeaderCollection Headers => _body.Headers;
		public IAsyncOperationWithProgress<IInputStream, ulong> ReadAsInputStreamAsync() => _body.ReadAsInputStreamAsync();
		public IAsyncOperationWithProgress<string, ulong> ReadAsStringAsync() => _body.ReadAsStringAsync();
		public IAsyncOperationWithProgress<IBuffer, ulong> ReadAsBufferAsync() => _body.ReadAsBufferAsync();
		public void Dispose() => _body.Dispose();
	}
}
