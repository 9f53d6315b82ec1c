/*
 * Adds paging commands to a horizontal ScrollViewer inside a ListView. Attach subscribes to size
 * changes, to item changes of the parent list and to pointer enter and exit on that list. It then
 * builds MoveLeft and MoveRight commands that step a locally tracked offset by a page of whole
 * items. Only ScrollList and AdjustOffset change that offset, and each change refreshes both
 * commands' CanExecute. AreButtonsVisible follows whether the pointer is over the list.
 */
using System;
using System.Collections.Specialized;
using System.Linq;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Windows.Input;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Logging;
using velneNex.Umbrella.Presentation;
using velneNex.Umbrella.Views.Behaviors;
using velneNex.Umbrella.Views.Extensions;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Input;

namespace ApplicationFramework.Behaviors
{
    public class ScrollWithButtonsScrollViewerBehavior : BehaviorBase<ScrollViewer>
    {
        public static readonly DependencyProperty AreButtonsVisibleProperty = DependencyProperty.Register("AreButtonsVisible", typeof(bool), typeof(ScrollWithButtonsScrollViewerBehavior), new PropertyMetadata(false));
        public static readonly DependencyProperty MoveRightProperty = DependencyProperty.Register("MoveRight", typeof(ICommand), typeof(ScrollWithButtonsScrollViewerBehavior), new PropertyMetadata(null));
        public static readonly DependencyProperty MoveLeftProperty = DependencyProperty.Register("MoveLeft", typeof(ICommand), typeof(ScrollWithButtonsScrollViewerBehavior), new PropertyMetadata(null));
        public static readonly DependencyProperty ItemWidthProperty = DependencyProperty.Register("ItemWidth", typeof(double), typeof(ScrollWithButtonsScrollViewerBehavior), new PropertyMetadata(0.0));
        public static readonly DependencyProperty ItemMarginProperty = DependencyProperty.Register("ItemMargin", typeof(Thickness), typeof(ScrollWithButtonsScrollViewerBehavior), new PropertyMetadata(new Thickness()));

        /// <summary>
        /// Horizontal target offset held by this behavior and clamped to ScrollableWidth; offsets
        /// reached by scrolling directly are not read back into it.
        /// </summary>
        private Double _offset;

        public Boolean AreButtonsVisible
        {
            get { return (Boolean)GetValue(AreButtonsVisibleProperty); }
            set { SetValue(AreButtonsVisibleProperty, value); }
        }

        public ICommand MoveRight
        {
            get { return (ICommand)GetValue(MoveRightProperty); }
            set { SetValue(MoveRightProperty, value); }
        }

        public ICommand MoveLeft
        {
            get { return (ICommand)GetValue(MoveLeftProperty); }
            set { SetValue(MoveLeftProperty, value); }
        }

        public Double ItemWidth
        {
            get { return (Double)GetValue(ItemWidthProperty); }
            set { SetValue(ItemWidthProperty, value); }
        }

        public Thickness ItemMargin
        {
            get { return (Thickness)GetValue(ItemMarginProperty); }
            set { SetValue(ItemMarginProperty, value); }
        }

        protected override IDisposable Attach()
        {
            // Parent is null when the ScrollViewer has no ListView ancestor; the collection and
            // pointer helpers then return empty subscriptions, while size tracking and the
            // commands still work.
            var parent = AssociatedObject.FindFirstParent<ListView>();

            var disposables = new CompositeDisposable
            {
                SubscribeToSizeChanged(),
                SubscribeToCollectionChanged(parent),
                SubscribeToButtonsVisiblityChange(parent)
            };

            // Commands are built after the subscriptions, so a refresh that runs earlier finds no
            // DelegateCommand and does nothing. The item width is captured once here, so later
            // changes to ItemWidth or ItemMargin do not alter the step.
            Initialize(parent);

            return disposables;
        }

        private IDisposable SubscribeToCollectionChanged(ListView parent)
        {
            // Only an ItemsSource that raises collection events is watched; any other source gets
            // no offset correction on item changes.
            var source = (parent?.ItemsSource) as INotifyCollectionChanged;

            if (source != null)
            {
                return source
                    .ObserveCollection()
                    .Subscribe(
                        _ => AdjustOffset(),
                        e => this.Log().ErrorIfEnabled(() => "An error occurred in ScrollWithButtons observe parent items behavior subscription.", e));
            }

            return Disposable.Empty;
        }

        private IDisposable SubscribeToSizeChanged()
        {
            return AssociatedObject.ObserveSizeChanged(FrameworkElementExtensions.UiEventSubscriptionsOptions.ImmediateSubscribe)
                .Subscribe(_ => AdjustOffset(),
                    e => this.Log().ErrorIfEnabled(() => "An error occurred in ScrollWithButtons size changed behavior subscription.", e));
        }

        private IDisposable SubscribeToButtonsVisiblityChange(ListView parent)
        {
            if (parent == null)
            {
                return Disposable.Empty;
            }

            // Enter emits true and exit emits false; after the merge, the latest pointer event
            // sets AreButtonsVisible.
            return ObservePointerEntered(parent)
                .Merge(ObservePointerExited(parent))
                .Subscribe(areVisible => AreButtonsVisible = areVisible,
                    e => this.Log().Error("An error occurred in ScrollWithButtons on size changed subscription.", e));
        }

        private IObservable<Boolean> ObservePointerEntered(ListView parent)
        {
            // The handler is added and removed through DispatcherScheduler.
            return Observable.FromEventPattern<PointerEventHandler, PointerRoutedEventArgs>(
                    h => parent.PointerEntered += h,
                    h => parent.PointerEntered -= h,
                    DispatcherScheduler)
                .Select(_ => true);
        }

        private IObservable<Boolean> ObservePointerExited(ListView parent)
        {
            return Observable.FromEventPattern<PointerEventHandler, PointerRoutedEventArgs>(
                    h => parent.PointerExited += h,
                    h => parent.PointerExited -= h,
                    DispatcherScheduler)
                .Select(_ => false);
        }

        private void Initialize(ListView parent)
        {
            var firstItem = parent?.ContainerFromIndex(0) as ListViewItem;

            // One item step is ItemWidth plus both ItemMargin sides, plus the first container's
            // margins when that container is realized. Example: ItemWidth 100, ItemMargin 5 and 5,
            // container margin 2 and 2 give 114.
            var itemWidth = ItemMargin.Left + ItemMargin.Right + ItemWidth;
            if (firstItem != null)
            {
                itemWidth += firstItem.Margin.Left + firstItem.Margin.Right;
            }

            // MoveLeft is enabled while the offset is off the start, and MoveRight until the
            // offset reaches ScrollableWidth.
            MoveLeft = new DelegateCommand(() => ScrollList(itemWidth, true), () => _offset != 0);
            MoveRight = new DelegateCommand(() => ScrollList(itemWidth, false), () => _offset < AssociatedObject.ScrollableWidth);
        }

        private void ScrollList(Double itemWidth, Boolean isLeft)
        {
            // Both directions clamp, so the offset stays between 0 and ScrollableWidth; ChangeView
            // is then called with animation enabled.
            if (isLeft)
            {
                _offset = Math.Max(0, _offset - GetPageWidth(itemWidth));
            }
            else
            {
                _offset = Math.Min(AssociatedObject.ScrollableWidth, _offset + GetPageWidth(itemWidth));
            }

            AssociatedObject.ChangeView(_offset, null, null, false);
            RefreshCanExecute();
        }

        private Double GetPageWidth(Double itemWidth)
        {
            // With an item width of 0, a page is the full viewport width.
            if (itemWidth == 0)
            {
                return AssociatedObject.ActualWidth;
            }

            // Truncation keeps the step to whole items: a width of 500 with items of 114 gives 4
            // items, or 456 pixels. An item wider than the viewport gives 0.
            var pageSize = (Int32)(AssociatedObject.ActualWidth / itemWidth);
            return pageSize * itemWidth;
        }

        private void AdjustOffset()
        {
            // When the content shrinks, for example after items are removed, the offset is pulled
            // back to the new ScrollableWidth; it is never raised here.
            _offset = Math.Min(_offset, AssociatedObject.ScrollableWidth);
            RefreshCanExecute();
        }

        private void RefreshCanExecute()
        {
            (MoveLeft as DelegateCommand)?.RaiseCanExecuteChanged();
            (MoveRight as DelegateCommand)?.RaiseCanExecuteChanged();
        }
    }
}
