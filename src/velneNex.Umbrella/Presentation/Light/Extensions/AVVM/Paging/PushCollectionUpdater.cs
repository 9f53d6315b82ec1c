/*
 * Applies pushed values to a paged collection. Each value from Source waits for the collection
 * async value, then runs Operation on the pair.
 */
using System;
using System.Collections.ObjectModel;
using System.Reactive.Linq;
using velneNex.Umbrella.Extensions;

namespace velneNex.Umbrella.Presentation.Light.Extensions.AVVM.Paging
{
    class PushCollectionUpdater<TObservable> : IPushCollectionUpdater
    {
        public IObservable<TObservable> Source { get; set; }
        public Action<TObservable, ObservableCollection<object>> Operation { get; set; }

        public IDisposable Subscribe(IAsyncValue<ObservableCollection<object>> innerCollection)
        {
            // Errors are logged and end the subscription; disposing the returned handle stops
            // further updates.
            return this.Source
                       .SelectMany(
                           data =>
                           innerCollection.Do(
                               collection => Operation(data, collection)))
                       .Subscribe(
                           _ => {},
                           ex => this.Log().Error(ex)
                       );
        }
    }
}
