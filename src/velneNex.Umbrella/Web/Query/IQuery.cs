using System;
using System.Collections.Generic;

namespace velneNex.Umbrella.Web.Query
{
	/// <summary>
	/// Represents an awaitable, cachable query
	/// </summary>
	public interface IQuery : IAsyncValue<QueryResponse>, IServiceLocatorProvider
	{
		Uri Uri { get; }

		/// <summary>
		/// Headers sent with the request; repeated names are allowed.
		/// </summary>
		IEnumerable<KeyValuePair<string, string>> Headers { get; }
	}
}
