/*
 * Wraps another query so that every response it emits passes through a selector, while headers,
 * service locator and URI are read straight from the wrapped query.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CommonServiceLocator;
using velneNex.Umbrella;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Web.Query;
using System.Reactive.Linq;

namespace ApplicationFramework.Services.Web
{
	[System.Diagnostics.CodeAnalysis.SuppressMessage("velnenex.Usage", "NV0025:DoNotImplementIObservable", Justification = "Yes, that's really what we want to do.")]
	public class InterceptableQuery : IQuery
	{
		private readonly IQuery _innerQuery;
		private readonly Func<QueryResponse, QueryResponse> _responseSelector;

		public InterceptableQuery(IQuery innerQuery, Func<QueryResponse, QueryResponse> responseSelector)
		{
			_innerQuery = innerQuery.Validation().NotNull("innerQuery");
			_responseSelector = responseSelector.Validation().NotNull("responseSelector");
		}

		public IEnumerable<KeyValuePair<string, string>> Headers
		{
			get { return _innerQuery.Headers; }
		}

		public IServiceLocator ServiceLocator
		{
			get { return _innerQuery.ServiceLocator; }
		}

		public Uri Uri
		{
			get { return _innerQuery.Uri; }
		}

		public IDisposable Subscribe(IObserver<QueryResponse> observer)
		{
			// Each subscription subscribes to the inner query afresh, so the selector runs once
			// per response per subscriber, and an exception from the selector ends that
			// subscriber's sequence with an error.
			return _innerQuery
				.Select(_responseSelector)
				.Subscribe(observer);
		}
	}
}
