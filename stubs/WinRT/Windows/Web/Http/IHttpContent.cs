// Part of the stand-in for the Windows Runtime.
using System;
using Windows.Foundation;
using Windows.Storage.Streams;
using Windows.Web.Http.Headers;

namespace Windows.Web.Http
{
	/// <summary>The body of a request or response, with its headers.</summary>
	public interface IHttpContent : IDisposable
	{
		HttpContentHeaderCollection Headers { get; }
		IAsyncOperationWithProgress<IInputStream, ulong> ReadAsInputStreamAsync();
		IAsyncOperationWithProgress<string, ulong> ReadAsStringAsync();
		IAsyncOperationWithProgress<IBuffer, ulong> ReadAsBufferAsync();
	}
}
