/*
 * Wraps a typed search query so it can be used wherever an object query is expected, forwarding
 * each call to the wrapped query.
 */
using System;
using System.Reactive;
using System.Threading;
using System.Threading.Tasks;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Presentation.Light;

namespace velneNex.Umbrella.Components.Search.Presentation
{
    public class ObjectSearchQuery<T> : ISearchQuery<object>
    {
        private readonly ISearchQuery<T> _inner;

        public ObjectSearchQuery(ISearchQuery<T> inner)
        {
            _inner = inner;
        }

        public async Task<object[]> Execute(CancellationToken ct, string searchTerm, SearchMode searchMode)
        {
            // The inner query is awaited first, and only then are its typed results turned into
            // the object array this method returns.
            return (await _inner.Execute(ct, searchTerm, searchMode)).ToObjectArray();
        }

        public IObservable<Unit> ObserveResultsChanged()
        {
            return _inner.ObserveResultsChanged();
        }
    }
}
