/*
 * Coordinates queries by doing nothing: each Observe call ignores the query, invokes the source
 * factory and returns its observable unchanged.
 */
using System;

namespace velneNex.Umbrella.Web.Query.Cache
{
    public class PassThroughQueryCoordinator : IQueryCoordinator
    {
        public PassThroughQueryCoordinator()
        {
        }

        IObservable<T> IQueryCoordinator.Observe<T>(IQuery sourceQuery, Func<IObservable<T>> source)
        {
            return source.Invoke();
        }
    }
}
