/*
 * Attaches automatic paging to a Selector: setting RemainingItems builds a reactive pipeline that
 * pairs the selector's current ItemsSource, when it is an IAsyncPagingCollectionView, with its
 * SelectedIndex, and on each new pair asks the collection for its next or previous page once the
 * selection comes near either loaded edge. Both streams start with their current values on a
 * scheduler tied to the selector's dispatcher, so CombineLatest has a first pair without waiting
 * for a change. The pipeline is stored in the attached Subscription property, and each later
 * RemainingItems change disposes it before building a new one.
 */
using System;
using velneNex.Umbrella.Concurrency;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Logging;
using velneNex.Umbrella.Presentation.Light.Extensions.AVVM.Paging;
using velneNex.Umbrella.Views.Extensions;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Controls.Primitives;
using System.Reactive.Concurrency;
using System.Reactive.Disposables;
using System.Reactive.Linq;

namespace velneNex.Umbrella.Views.Controls
{
	public class SelectorAutoLoadMoreBehavior
	{
		private static readonly ILog _log = LogManager.GetLogger("SelectorAutoLoadMoreBehavior");

		#region RemainingItems attached property

		/// <summary>
		/// Represents the backed storage for the RemainingItems dependency property.
		/// </summary>
		public static readonly DependencyProperty RemainingItemsProperty =
			DependencyProperty.RegisterAttached("RemainingItems", typeof(int), typeof(SelectorAutoLoadMoreBehavior), new PropertyMetadata(0, OnRemainingItemsChanged));

		public static int GetRemainingItems(Selector selector)
		{
			return (int)selector.GetValue(RemainingItemsProperty);
		}

		public static void SetRemainingItems(Selector selector, int value)
		{
			selector.SetValue(RemainingItemsProperty, value);
		}

		private static void OnRemainingItemsChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			var selector = (Selector)d;
			var remainingItems = (int)e.NewValue;

			(selector.GetValue(SubscriptionProperty) as IDisposable).SafeDispose();

			IDisposableScheduler scheduler = new CoreDispatcherScheduler(selector.Dispatcher).AsSafe();

			// A new ItemsSource that is not a paging collection maps to null, which pauses paging
			// until a suitable source is set.
			var collectionChanged = DependencyPropertyObserver<Selector, object>.Observe(selector, "ItemsSource")
				.Select(args => args.NewValue as IAsyncPagingCollectionView)
				.StartWith(() => selector.ItemsSource as IAsyncPagingCollectionView, scheduler);

			var selectionChanged = selector.ObserveSelectionChanged()
				.Select(_ => selector.SelectedIndex)
				.StartWith(() => selector.SelectedIndex, scheduler);

			// The remainingItems captured here is fixed for this pipeline; a new threshold only
			// takes effect through the rebuild triggered by another change.
			var subscription = collectionChanged
				.CombineLatest(selectionChanged, (collection, index) => new { collection, index })
				.Do(x =>
				{
					if (x.collection != null)
					{
						LoadPageIfNeeded(x.index, selector.Items.Count, remainingItems, x.collection);
					}
				})
				.SubscribeToElement(selector, _ => { }, err => _log.Error("Auto load more subscription failed", err), () => { });

			// Kept on the selector so the next RemainingItems change can find and dispose this
			// pipeline.
			selector.SetValue(SubscriptionProperty, subscription);
		}

		private static void LoadPageIfNeeded(int currentIndex, int currentItemsCount, int remainingItems, IAsyncPagingCollectionView collection)
		{
			// Example: 50 items, SelectedIndex 45, remainingItems 5 gives 5 <= 5, so the next page
			// is requested. With no selection (-1) the difference is the item count plus one, so
			// an empty list asks for a page whenever remainingItems is at least 1.
			if (currentItemsCount - currentIndex <= remainingItems)
			{
				_log.Debug("Reached of selector ItemsSource end");
				collection.GetNextPage();
				return;
			}

			// Only reached when the end check failed, so each pair requests at most one page.
			// Example: first loaded index 100, selection 103, remainingItems 5 gives 3 <= 5, so
			// the previous page is requested; no selection (-1) never pages backwards.
			if (collection.FirstLoadedItemIndex > 0 && currentIndex >= 0 && currentIndex - collection.FirstLoadedItemIndex <= remainingItems)
			{
				_log.Debug("Reached of selector ItemsSource start");
				collection.GetPreviousPage();
			}
		}

		#endregion

		public static readonly DependencyProperty SubscriptionProperty =
			DependencyProperty.RegisterAttached("Subscription", typeof(IDisposable), typeof(SelectorAutoLoadMoreBehavior), new PropertyMetadata(default(IDisposable)));
	}
}
