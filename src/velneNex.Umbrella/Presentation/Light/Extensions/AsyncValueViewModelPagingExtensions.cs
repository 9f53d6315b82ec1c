using System;
using System.Reactive;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using velneNex.Umbrella.Presentation.Light.Extensions.AVVM.Paging;

namespace velneNex.Umbrella.Presentation.Light.Extensions
{
    public static partial class AsyncValueViewModelPagingExtensions
    {
        /// <summary>
        /// Static subject shared by the whole app with no replay; only paged view models registered
        /// after subscription are received.
        /// </summary>
        private static Subject<IAsyncPagingCollectionView> _registeredPagedViewModels = new Subject<IAsyncPagingCollectionView>();

        /// <summary>
        /// Return an observable that get all the AVVM PagedCollection that are registered.
        /// This observable DOES NOT yet all of the past registered AVVM.
        /// If some AVVM are registered before calling this property, new subscribers
        /// will not receive them
        /// </summary>
        public static IObservable<IAsyncPagingCollectionView> NewPagedViewModels { get { return _registeredPagedViewModels; } }
    }
}
