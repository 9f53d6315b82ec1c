// Part of the stand-in for the Windows Runtime.
using System;
using Windows.Web.Http.Headers;

namespace Windows.Web.Http
{
	/// <summary>A request to send: method, URI, headers and body (GET with no body by default).</summary>
	public sealed class HttpRequestMessage : IDisposable
	{
		public HttpRequestMessage()
			: this(HttpMethod.Get, null)
		{
		}

		public HttpRequestMessage(HttpMethod method, Uri uri)
		{
			Method = method ?? throw new ArgumentNullException(nameof(method));
			RequestUri = uri;
		}

		public HttpMethod Method { get; set; }

		public Uri RequestUri { get; set; }

		public IHttpContent Content { get; set; }

		public HttpRequestHeaderCollection Headers { get; } = new HttpRequestHeaderCollection();

		/// <summary>Whether the sender waits for the whole response body (set by <see cref="HttpClient"/>).</summary>
		internal HttpCompletionOption CompletionOption { get; set; }

		public void Dispose() => Content?.Dispose();

		public override string ToString() => Method + " " + RequestUri;
	}
}
