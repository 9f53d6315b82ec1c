/*
 * Maps a query and a source factory to an observable of T.
 */
using System;
using System.Reactive.Concurrency;

namespace velneNex.Umbrella.Web.Query.Cache
{
	public interface IQueryCoordinator
	{
		IObservable<T> Observe<T>(IQuery sourceQuery, Func<IObservable<T>> source);
	}
}
