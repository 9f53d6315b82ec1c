// Part of the stand-in for the Windows Runtime.
using System;
using Windows.Foundation;
using Windows.Web.Http.Filters;

namespace Windows.Web.Http
{
	/// <summary>Sends requests through a filter pipeline (by default an <see cref="HttpBaseProtocolFilter"/>).</summary>
	public sealed class HttpClient : IDisposable
	{
		private readonly IHttpFilter _filter;

		public HttpClient()
			: this(new HttpBaseProtocolFilter())
		{
		}

		public HttpClient(IHttpFilter filter)
		{
			_filter = filter ?? throw new ArgumentNullException(nameof(filter));
		}

		public IAsyncOperationWithProgress<HttpResponseMessage, HttpProgress> SendRequestAsync(HttpRequestMessage request, HttpCompletionOption completionOption)
		{
			if (request == null) throw new ArgumentNullException(nameof(request));
			request.CompletionOption = completionOption;
			return _filter.SendRequestAsync(request);
		}

		public void Dispose() => _filter.Dispose();
	}
}
