/*
 * Holds one HTTP response as a status code, a header dictionary and a body stream, plus an
 * optional action run on disposal. CreationTime reads a custom header back as a timestamp.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using velneNex.Umbrella.Extensions;

namespace velneNex.Umbrella.Web.Query
{
	public class QueryResponse : IDisposable
	{
		private readonly Action _dispose;

		private QueryResponse(HttpStatusCode statusCode, 
			Stream stream, 
			Action dispose)
		{
			StatusCode = statusCode;
			Stream = stream;
			_dispose = dispose;
		}

		public QueryResponse(HttpStatusCode statusCode,
			IDictionary<string, IEnumerable<string>> headers,
			Stream stream,
			Action dispose = null)
			: this(statusCode, stream, dispose)
		{
			Headers = headers;
		}


		public IDictionary<string, IEnumerable<string>> Headers { get; private set; }

		public Stream Stream { get; private set; }

		public HttpStatusCode StatusCode { get; private set; }

		public DateTimeOffset? CreationTime
		{
			get
			{
				IEnumerable<string> creationTimeValues;
				// Only the first value counts. The key must match exactly unless the dictionary
				// has its own comparer, and a missing key or empty value yields null.
				string creationTime = Headers.TryGetValue("X-Umbrella-CreationTime", out creationTimeValues)
					? creationTimeValues.Safe().FirstOrDefault()
					: null;

				return creationTime.IsNullOrEmpty()
					? null
					: DateTimeOffset.ParseExact(creationTime, "o", CultureInfo.InvariantCulture) as DateTimeOffset?;
			}
		}

		/// <summary>
		/// Dispose runs only the supplied action and does not close Stream. Without an action it
		/// does nothing, and each call runs the action again.
		/// </summary>
		public void Dispose()
		{
			if (_dispose != null)
			{
				_dispose();
			}
		}
	}
}
