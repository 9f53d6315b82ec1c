// Part of the stand-in for the Windows Runtime.
using System;
using Windows.Foundation;

namespace Windows.Web.Http.Filters
{
	/// <summary>A stage of the HTTP pipeline that sends a request and gives the response.</summary>
	public interface IHttpFilter : IDisposable
	{
		IAsyncOperationWithProgress<HttpResponseMessage, HttpProgress> SendRequestAsync(HttpRequestMessage request);
	}
}
