/*
 * A query that also takes ignored parameter names, key selectors, cache metadata pairs and an
 * optional maximum time to live.
 */
using System;
using System.Reactive.Concurrency;

namespace velneNex.Umbrella.Web.Query
{
	public interface ICachedQuery : IQuery, IServiceLocatorProvider
	{
		void AddIgnoredParameter(string parameterName);

		void AddCustomKeySelector(Func<IQuery, string, string> selector);

		void AddCacheMetadata(string key, string value);

		TimeSpan? MaximumTimeToLive { get; }
	}
}
