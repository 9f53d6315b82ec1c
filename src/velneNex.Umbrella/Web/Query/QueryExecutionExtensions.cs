/*
 * Chooses which executor turns an IQueryBuilder into an IQuery, based on process-wide static
 * switches. When UseNewHttpStack is set, QueryExecutionNewStack runs the request on
 * Windows.Web.Http with a protocol filter factory. Otherwise QueryExecution runs it on
 * System.Net.Http with an optional handler factory. The overloads that take explicit factories
 * refuse mixtures of the two stacks.
 */
using System;
using System.Net.Http;
using CommonServiceLocator;
using Windows.Security.Cryptography.Certificates;
using Windows.Web.Http.Filters;
using velneNex.Umbrella.Extensions;

namespace velneNex.Umbrella.Web.Query
{
	public static class QueryExecutionExtensions
	{
		public static bool AllowDuplicateParameters { get; set; }

		public static Func<HttpMessageHandler> DefaultWebRequestProvider = null;

		public static Func<HttpBaseProtocolFilter> DefaultProtocolFilter = null;

		/// <summary>
		/// The switch is read at each ToQuery call, so changing it affects only queries created
		/// afterwards.
		/// </summary>
		public static bool UseNewHttpStack = false;

		/// <summary>
		/// With the new stack on, a set DefaultWebRequestProvider is only logged, not thrown. A
		/// null DefaultProtocolFilter makes each request use a plain HttpBaseProtocolFilter.
		/// </summary>
		public static IQuery ToQuery(this IQueryBuilder query)
		{
			if (UseNewHttpStack)
			{
				if (DefaultWebRequestProvider != null)
					query.Log().Error("Mixing System.Net.Http and Windows.Web.Http. Using UseNewHttpStack with DefaultWebRequestProvider doesn't make sense.");

				return new QueryExecutionNewStack(query, DefaultProtocolFilter);
			}

			return new QueryExecution(query, DefaultWebRequestProvider, null);
		}

		/// <summary>
		/// A call with no arguments binds to the overload above, because C# prefers a candidate
		/// that omits no optional parameters. This overload throws only for a handler factory under
		/// UseNewHttpStack; otherwise it builds QueryExecution.
		/// </summary>
		public static IQuery ToQuery(this IQueryBuilder query,
            Func<HttpMessageHandler> clientHandlerFactory = null,
            Func<System.Net.Http.HttpClient> clientFactory = null)
		{
			if (UseNewHttpStack && clientHandlerFactory != null)
				throw new NotSupportedException("Mixing System.Net.Http and Windows.Web.Http. Using UseNewHttpStack with DefaultWebRequestProvider doesn't make sense.");

			return new QueryExecution(query, clientHandlerFactory, clientFactory);
		}

		/// <summary>
		/// The filter factory converts to the constructor's Func&lt;IHttpFilter&gt; through
		/// delegate covariance. A null factory, or UseNewHttpStack being off, throws.
		/// </summary>
		public static IQuery ToQuery(this IQueryBuilder queryBuilder, Func<HttpBaseProtocolFilter> filterFactory)
		{
			filterFactory.Validation().NotNull("filterFactory");

			if (!UseNewHttpStack)
				throw new NotSupportedException("You must set UseNewHttpStack to true in order to use an HttpBaseProtocolFilter.");

			return new QueryExecutionNewStack(queryBuilder, filterFactory);
		}
	}
}
