/*
 * Pairs an observable result with the query that produced it.
 */
using System;
using CommonServiceLocator;

namespace velneNex.Umbrella.Web.Query
{
	public static class QueryEntityExtensions
	{
		public static IQueryEntity<T> AsQueryEntity<T>( this IObservable<T> source, IQuery query )
		{
			return new QueryEntity<T>( query, source );
		}

		private class QueryEntity<T> : IQueryEntity<T>
		{
			private readonly IObservable<T> _source;

			public QueryEntity( IQuery query, IObservable<T> source )
			{
				Query = query;
				_source = source;
			}

			public IQuery Query
			{
				get;
				private set;
			}

			/// <summary>
			/// Forwards directly, so each subscriber subscribes to the underlying source.
			/// </summary>
			IDisposable IObservable<T>.Subscribe( IObserver<T> observer )
			{
				return _source.Subscribe( observer );
			}
		}
	}
}
