// Part of the stand-in for the Windows Runtime.
using System;
using Windows.Web.Http.Headers;

namespace Windows.Web.Http
{
	/// <summary>A received response: status, reason, headers and body.</summary>
	public sealed class HttpResponseMessage : IDisposable
	{
		public HttpResponseMessage()
			: this(HttpStatusCode.Ok)
		{
		}

		public HttpResponseMessage(HttpStatusCode statusCode)
		{
			StatusCode = statusCode;
		}

		public HttpStatusCode StatusCode { get; set; }

		public string ReasonPhrase { get; set; }

		public IHttpContent Content { get; set; }

		public HttpResponseHeaderCollection Headers { get; } = new HttpResponseHeaderCollection();

		public HttpRequestMessage RequestMessage { get; set; }

		/// <summary>
		/// The Windows Runtime class also has EnsureSuccessStatusCode, which this stub lacks.
		/// </summary>
		public bool IsSuccessStatusCode => (int)StatusCode >= 200 && (int)StatusCode <= 299;

		public void Dispose() => Content?.Dispose();

		public override string ToString() => (int)StatusCode + " " + ReasonPhrase;
	}
}
