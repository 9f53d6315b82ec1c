using System;
using System.Collections.Generic;
using System.Net;

namespace velneNex.Umbrella.Services.Diagnostics
{
	/// <summary>
	/// An HTTP request answered with an error status; it keeps what the server answered, so that
	/// a caller can still read an error entity from the body.
	/// </summary>
	public class WebExceptionWithResponse : WebException
	{
		public WebExceptionWithResponse(string message, HttpStatusCode statusCode, Exception innerException, string responsePayload, IDictionary<string, IEnumerable<string>> responseHeaders)
			: base(message, innerException)
		{
			StatusCode = statusCode;
			ResponsePayload = responsePayload;
			ResponseHeaders = responseHeaders ?? new Dictionary<string, IEnumerable<string>>();
		}

		public HttpStatusCode StatusCode { get; private set; }

		/// <summary>
		/// The body of the response, as text.
		/// </summary>
		public string ResponsePayload { get; private set; }

		public IDictionary<string, IEnumerable<string>> ResponseHeaders { get; private set; }

		public override string Message
		{
			get { return string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0} ({1} {2})", base.Message, (int)StatusCode, StatusCode); }
		}
	}
}
