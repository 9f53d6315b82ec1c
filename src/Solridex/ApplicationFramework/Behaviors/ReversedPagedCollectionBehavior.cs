/*
 * Shows a paged collection upside down in a ListViewBase and keeps the view at the bottom unless
 * the user has scrolled away. Attach wraps Source in ReversedPagedCollection and sets it as
 * ItemsSource. When a ScrollViewer is found, Attach merges scroll, manipulation and collection
 * events into one flag stream, and each false value scrolls to the end. Nearing the top requests
 * another page from the source. The wrapper and the subscription are released together through the
 * returned CompositeDisposable.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using System.Linq;
using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using ApplicationFramework.Extensions;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Presentation.Light.Extensions.AVVM.VirtualSource.LinearPaging;
using velneNex.Umbrella.Views.Behaviors;
using velneNex.Umbrella.Views.Extensions;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Data;

namespace ApplicationFramework.Behaviors
{
    public class ReversedPagedCollectionBehavior : AutoDisposableLoadBehaviorBase<ListViewBase>
    {
        public static readonly DependencyProperty SourceProperty = DependencyProperty.Register("Source", typeof(object), typeof(ReversedPagedCollectionBehavior), new PropertyMetadata(null, ReAttachOnValueChanged));

        private ScrollViewer _scrollViewer;

        public object Source
        {
            get { return GetValue(SourceProperty); }
            set { SetValue(SourceProperty, value); }
        }

        protected override IDisposable Attach()
        {
            // Any Source that is not an IPagedCollection makes Attach do nothing.
            var source = Source as IPagedCollection;
            if (source == null)
            {
                return Disposable.Empty;
            }

            // The flag is cleared before wrapping; in this behavior new pages are requested by the
            // FetchNewPage call when the view nears the top.
            source.IsAutoFetchingOnIndexReadOverLimit = false;

            var reversedPagedCollection = new ReversedPagedCollection(source);
            // The wrapper becomes ItemsSource before the ScrollViewer lookup, so items show
            // reversed even when no ScrollViewer is found and auto-scrolling is skipped.
            AssociatedObject.ItemsSource = reversedPagedCollection;

            _scrollViewer = AssociatedObject.FindFirstChild<ScrollViewer>();

            if (_scrollViewer == null)
            {
                return Disposable.Empty;
            }

            // The stream carries the "scrolled away" flag; WhereFalse keeps only false values, and
            // each one scrolls to the end on the dispatcher.
            var shouldScroll = ObserveShouldScroll(_scrollViewer, reversedPagedCollection, source)
                .WhereFalse()
                .ObserveOnEventLoop(DispatcherScheduler)
                .Subscribe(_ => ScrollToEnd(), ex => this.Log().Error("", ex));

            return new CompositeDisposable(reversedPagedCollection, shouldScroll);
        }

        private IObservable<bool> ObserveShouldScroll(ScrollViewer scrollViewer, ReversedPagedCollection reversedPagedCollection, IPagedCollection source)
        {
            return Observable.Create<bool>(observer =>
            {
                // Shared by all handlers of this one subscription; true holds back auto-scrolling.
                var isManipulated = false;

                var viewChange = scrollViewer.ObserveViewChanged(Extensions.ControlOptions.Events.None)
                    .Throttle(ManipulationDelay)
                    .ObserveOnEventLoop(DispatcherScheduler)
                    .Subscribe(_ =>
                    {
                        // A 30-pixel tolerance counts near-bottom as bottom: with ScrollableHeight
                        // 1000, offset 975 clears the flag and the view snaps to the end.
                        var isBottom = scrollViewer.VerticalOffset >= scrollViewer.ScrollableHeight - 30d;
                        isManipulated = !isBottom;

                        observer.OnNext(isManipulated);

                        // Within one viewport of the top, the next page is fetched.
                        if (scrollViewer.VerticalOffset < scrollViewer.ViewportHeight)
                        {
                            source.FetchNewPage();
                        }
                    });

                var manipulationStart = scrollViewer.ObserveManipulationStarting()
                    .Subscribe(_ =>
                    {
                        // Starting a new manipulation sets the flag, so the view is not
                        // scrolled to the end while the user scrolls.
                        isManipulated = true;
                        observer.OnNext(isManipulated);
                    });

                var appendingItems = reversedPagedCollection.ObserveCollection()
                    .Subscribe(args =>
                    {
                        // An Add counts as arriving at the bottom when it lands in the last two
                        // slots. Example: 10 items, an inner insert at index 0 maps to wrapper
                        // index 10; 10 - 1 = 9 >= 11 - 2, so the flag resets and the view follows
                        // the new item.
                        if (args.Action == NotifyCollectionChangedAction.Add &&
                            args.NewStartingIndex - args.NewItems.Count >= reversedPagedCollection.Count - 2)
                        {
                            isManipulated = false;
                        }

                        observer.OnNext(isManipulated);
                    });
                // Every change, of any action, re-emits the current flag, so while at the bottom
                // each change repeats the scroll to the end.
                var otherCollectionChanged = reversedPagedCollection.ObserveCollection()
                    .Subscribe(_ => observer.OnNext(isManipulated));

                // Clears the flag without emitting; the next event decides whether to scroll.
                var visibleItemsChanged = source.ObserveProperty(_ => source.IsAutoFetchingOnIndexReadOverLimit)
                    .Subscribe(_ => isManipulated = false);

                return new CompositeDisposable(viewChange, manipulationStart, appendingItems, otherCollectionChanged, visibleItemsChanged);
            });
        }

        private void ScrollToEnd()
        {
            _scrollViewer.ChangeView(null, _scrollViewer.ExtentHeight - _scrollViewer.ViewportHeight, null);
        }

        /// <summary>
        /// Throttle window for view changes, so the bottom check and page fetch run once scrolling
        /// pauses.
        /// </summary>
        public TimeSpan ManipulationDelay { get; set; } = TimeSpan.FromMilliseconds(90d);

        [Bindable]
        public class ReversedPagedCollection : IList, INotifyCollectionChanged, IDisposable
        {
            public event NotifyCollectionChangedEventHandler CollectionChanged;

            private readonly IList _inner;

            /// <summary>
            /// Loaded on the first read of Count, then kept in step by Add and Reset events.
            /// </summary>
            private Int32? _count;

            public ReversedPagedCollection(IList inner)
            {
                _inner = inner;
                ((INotifyCollectionChanged)inner).CollectionChanged += OnInnerCollectionChanged;
            }

            private void OnInnerCollectionChanged(object snd, NotifyCollectionChangedEventArgs args)
            {
                NotifyCollectionChangedEventArgs newArgs;
                switch (args.Action)
                {
                    case NotifyCollectionChangedAction.Add:
                        // Uses the count before the add: inner items i to i+n-1 land at wrapper
                        // positions Count-i onward in reverse order, hence the reversed NewItems.
                        // With Count 10, an insert at inner index 10 shows at wrapper index 0, the
                        // top.
                        var index = Count - args.NewStartingIndex;
                        newArgs = new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, args.NewItems.OfType<object>().Reverse().ToList(), index);
                        _count = _count + args.NewItems.Count;
                        break;
                    case NotifyCollectionChangedAction.Reset:
                        newArgs = args;
                        _count = _inner.Count;
                        break;
                    // Remove, Replace and Move raise no event and leave the cached count as it is.
                    default:
                        return;
                }
                CollectionChanged?.Invoke(this, newArgs);
            }

            public Int32 Count => _count ?? (_count = _inner.Count).Value;

            public bool IsSynchronized => _inner.IsSynchronized;

            public Object SyncRoot => _inner.SyncRoot;

            public bool Contains(Object value) => _inner.Contains(value);

            public Int32 IndexOf(Object value)
            {
                var innerIndex = _inner.IndexOf(value);
                // A negative "not found" result passes through unchanged; otherwise, with Count 5,
                // inner index 0 becomes wrapper index 4.
                if (innerIndex < 0)
                {
                    return innerIndex;
                }
                return Count - innerIndex - 1;
            }

            public bool IsFixedSize => _inner.IsFixedSize;
            public bool IsReadOnly => true;

            public Object this[Int32 index]
            {
                get
                {
                    var innerIndex = Count - index - 1;
                    return _inner[innerIndex];
                }
                set { throw new NotSupportedException(); }
            }

            public IEnumerator GetEnumerator() => throw new NotSupportedException();

            public void CopyTo(Array array, Int32 index) => throw new NotSupportedException();

            public Int32 Add(Object value) => throw new NotSupportedException();
            public void Clear() => throw new NotSupportedException();

            public void Insert(Int32 index, Object value) => throw new NotSupportedException();
            public void Remove(Object value) => throw new NotSupportedException();
            public void RemoveAt(Int32 index) => throw new NotSupportedException();

            /// <summary>
            /// Detaches from the inner collection's events; runs through the CompositeDisposable
            /// returned by Attach.
            /// </summary>
            public void Dispose()
            {
                ((INotifyCollectionChanged)_inner).CollectionChanged -= OnInnerCollectionChanged;
            }
        }
    }
}
