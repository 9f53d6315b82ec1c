/*
 * Stands in for a real search query: every execution returns an empty array without searching, and
 * the change stream completes at once on the default scheduler without emitting anything.
 */
using System;
using System.Reactive;
using System.Reactive.Linq;
using System.Threading;
using System.Threading.Tasks;
using velneNex.Umbrella.Concurrency;

namespace velneNex.Umbrella.Components.Search.Presentation
{
    public class NullSearchQuery<T> : ISearchQuery<T>
    {
        public async Task<T[]> Execute(CancellationToken ct, string searchTerm, SearchMode searchMode)
        {
            return new T[0];
        }

        public IObservable<Unit> ObserveResultsChanged()
        {
            return Observable.Empty<Unit>(Schedulers.Default);
        }
    }
}
